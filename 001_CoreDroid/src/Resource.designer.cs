// Stand-in for Core.Droid's generated Resource designer: the IDs its renderers use, with the app's values where it has them.
#pragma warning disable 1591

namespace Core.Droid {
    
    
    public partial class Resource {
        
        public partial class Drawable {
            
            // aapt resource value: 0x7f08007d
            public const int eye_regular_14_14 = 2131230845;
            
            // aapt resource value: 0x7f08007e
            public const int eye_slash_regular_14_14 = 2131230846;
            
            // aapt resource value: 0x7f0800a2
            public const int layout_button_disable = 2131230882;
            
            // aapt resource value: 0x7f0800a3
            public const int layout_button_enable = 2131230883;
            
            private Drawable() {
            }
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7f0c0002
            public const int extendedview = 2131492866;
            
            private Layout() {
            }
        }
    }
}
#pragma warning restore 1591

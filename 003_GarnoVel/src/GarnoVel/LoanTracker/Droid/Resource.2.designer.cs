#pragma warning disable 1591

namespace GarnoVel.LoanTracker.Droid {
 
 
    public partial class Resource {
        
        public partial class Attribute {
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public partial class Boolean {
            
            // aapt resource value: 0x7f050000
            public const int abc_action_bar_embed_tabs = 2131034112;
            
            // aapt resource value: 0x7f050001
            public const int abc_config_actionMenuItemAllCaps = 2131034113;
            
            // aapt resource value: 0x7f050002
            public const int config_materialPreferenceIconSpaceReserved = 2131034114;
            
            // aapt resource value: 0x7f050003
            public const int m3_sys_typescale_body_large_text_all_caps = 2131034115;
            
            // aapt resource value: 0x7f050004
            public const int m3_sys_typescale_body_medium_text_all_caps = 2131034116;
            
            // aapt resource value: 0x7f050005
            public const int m3_sys_typescale_body_small_text_all_caps = 2131034117;
            
            // aapt resource value: 0x7f050006
            public const int m3_sys_typescale_display_large_text_all_caps = 2131034118;
            
            // aapt resource value: 0x7f050007
            public const int m3_sys_typescale_display_medium_text_all_caps = 2131034119;
            
            // aapt resource value: 0x7f050008
            public const int m3_sys_typescale_display_small_text_all_caps = 2131034120;
            
            // aapt resource value: 0x7f050009
            public const int m3_sys_typescale_headline_large_text_all_caps = 2131034121;
            
            // aapt resource value: 0x7f05000a
            public const int m3_sys_typescale_headline_medium_text_all_caps = 2131034122;
            
            // aapt resource value: 0x7f05000b
            public const int m3_sys_typescale_headline_small_text_all_caps = 2131034123;
            
            // aapt resource value: 0x7f05000c
            public const int m3_sys_typescale_label_large_text_all_caps = 2131034124;
            
            // aapt resource value: 0x7f05000d
            public const int m3_sys_typescale_label_medium_text_all_caps = 2131034125;
            
            // aapt resource value: 0x7f05000e
            public const int m3_sys_typescale_label_small_text_all_caps = 2131034126;
            
            // aapt resource value: 0x7f05000f
            public const int m3_sys_typescale_title_large_text_all_caps = 2131034127;
            
            // aapt resource value: 0x7f050010
            public const int m3_sys_typescale_title_medium_text_all_caps = 2131034128;
            
            // aapt resource value: 0x7f050011
            public const int m3_sys_typescale_title_small_text_all_caps = 2131034129;
            
            // aapt resource value: 0x7f050012
            public const int mtrl_btn_textappearance_all_caps = 2131034130;
            
            static Boolean() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Boolean() {
            }
        }
    }
}
#pragma warning restore 1591

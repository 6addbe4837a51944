/*
 * Holds the app's shared Xamarin.Forms palette as static fields that views read by name. Several
 * entries share a hex value or reuse another entry.
 */
using Xamarin.Forms;
namespace GarnoVel
{
    public static class Colors
    {
        public static Color LinkBlue = Color.FromHex("#009ce2");
        public static Color TextColor = Color.Black;
        public static Color RedTextColor = Color.Red;
        public static Color DarkGreenTextColor = Color.FromHex("#008795");
        public static Color GrayBackgroundColor = Color.FromHex("#CFD1D5");
        public static Color GrayTextColor = Color.FromHex("#767676");
        public static Color ButtonTextColor = Color.White;
        public static Color DarkGreenBackgroundColor = Color.FromHex("#008795");
        public static Color LightGreenBackgroundColor = Color.FromHex("#009FA2");
        public static Color LightGrayBackgroundColor = Color.FromHex("#F6F6F6");
        public static Color GoldBackgroundColor = Color.FromHex("#F4C407");
        public static Color LightGrayBorderColor = Color.FromHex("#E0E0E0");
        /// <summary>
        /// Static initializers run in textual order, so this reads the light green value already
        /// set above. Color is a struct, so this copies the value, and reassigning
        /// LightGreenBackgroundColor later would not change the menu color.
        /// </summary>
        public static Color MenuBackgroundColor = LightGreenBackgroundColor;
        public static Color WhiteBackgroundColor = Color.White;
        public static Color BlueTextColor = Color.FromHex("#264577");
        public static Color TopBarColor = DarkGreenBackgroundColor;
        /// <summary>
        /// MultiplyAlpha scales the alpha of the opaque #333333 from 1 to 0.7, giving a dark
        /// overlay that is 70% opaque.
        /// </summary>
        public static Color OpaqueBackgroundColor = Color.FromHex("#333333").MultiplyAlpha(0.7);
        public static Color TransparentBackGroundColor = Color.FromHex("#C0808080");

    }
}

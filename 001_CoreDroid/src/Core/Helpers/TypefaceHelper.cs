using Android.Graphics;

namespace Core.Helpers
{
    public static class TypefaceHelper
    {
        /// <summary>
        /// A Forms font family such as "Lato-Bold.ttf#Lato" names the asset file before the '#'.
        /// </summary>
        public static Typeface GetTypeface(this string fontFamily)
        {
            return Typeface.CreateFromAsset(Android.App.Application.Context.Assets, fontFamily.Split('#')[0]);
        }
    }
}

/*
 * Converts dp to pixels using the screen density captured by Initialize; before Initialize runs,
 * density is 1 and values pass through unchanged.
 */
using Android.Content.Res;
using System;

namespace Core.Droid.Helpers
{
    public static class DisplayHelper
    {
        private static Android.Content.Res.Resources res;

        public static float Density { get; private set; }

        static DisplayHelper()
        {
            Density = 1;
        }

        public static void Initialize(Android.Content.Res.Resources resources)
        {
            res = resources;
            Density = res.DisplayMetrics.Density;
        }

        /// <summary>
        /// Example: density 2.625 turns 16 dp into Math.Round(42.0) = 42 px; a density below 1
        /// returns the dp value as is.
        /// </summary>
        public static int ConvertToPixels(int dpValue)
        {
            if (Density >= 1)
            {
                return (int)Math.Round(dpValue * Density);
            }

            return dpValue;
        }
    }
}

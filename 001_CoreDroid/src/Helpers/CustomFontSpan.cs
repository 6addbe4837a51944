/*
 * A text span that measures and draws text in a typeface loaded from the app's assets, reusing
 * loaded typefaces through one cache shared by all instances.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using System;

namespace Core.Droid.Helpers
{
    public class CustomFontSpan : MetricAffectingSpan
    {
        /// <summary>
        /// Holds at most five typefaces keyed by asset name; loading a sixth distinct name evicts
        /// the least recently used one.
        /// </summary>
        static Android.Util.LruCache typefaceCache = new Android.Util.LruCache(5);
        Typeface typeface;

        public CustomFontSpan(string typefaceName)
        {
            typeface = (Typeface)typefaceCache.Get(typefaceName);
            if (typeface == null)
            {
                typeface = Typeface.CreateFromAsset(Android.App.Application.Context.ApplicationContext.Assets, typefaceName);
                typefaceCache.Put(typefaceName, typeface);
            }
        }

        /// <summary>
        /// Measure and draw states get the same typeface and subpixel flag so measured widths match
        /// the drawn text.
        /// </summary>
        public override void UpdateMeasureState(TextPaint p)
        {
            p.SetTypeface(typeface);
            p.Flags = p.Flags | PaintFlags.SubpixelText;
        }

        public override void UpdateDrawState(TextPaint tp)
        {
            tp.SetTypeface(typeface);
            tp.Flags = tp.Flags | PaintFlags.SubpixelText;
        }
    }
}

/*
 * Image renderer that, on each child draw, rescales the current bitmap to the control's exact
 * width and height, so the picture fills the view whatever its aspect ratio.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Core.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AImage = Xamarin.Forms.Image;
using Exception = System.Exception;

[assembly: ExportRenderer(typeof(AImage), typeof(ExtendedImageRenderer))]

namespace Core.Droid.Renderers
{
    public class ExtendedImageRenderer : ImageRenderer
    {
        public ExtendedImageRenderer(Context context) : base(context)
        {
        }

        protected override bool DrawChild(Canvas canvas, Android.Views.View child, long drawingTime)
        {
            try
            {
                // A missing drawable or one that is not a bitmap falls through to the normal draw.
                Bitmap bitmap = (Control.Drawable as BitmapDrawable)?.Bitmap;
                if (bitmap == null)
                {
                    return base.DrawChild(canvas, child, drawingTime);
                }

                // Filtering is off, so scaling uses nearest-neighbour sampling.
                Bitmap scaled = Bitmap.CreateScaledBitmap(bitmap, Control.Width, Control.Height, false);
                Control.SetImageDrawable(new BitmapDrawable(Resources, scaled));

                return base.DrawChild(canvas, child, drawingTime);
            }
            catch (Exception)
            {
                // Any failure, such as a control of zero width or height, skips drawing this child
                // instead of crashing.
                return false;
            }
        }
    }
}

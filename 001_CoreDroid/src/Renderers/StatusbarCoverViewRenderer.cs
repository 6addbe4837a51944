/*
 * Extends ExtendedViewRenderer so that the element's height request becomes the device status bar
 * height in dp, read from the platform's status_bar_height dimension.
 */
using Android.Content;
using Android.OS;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics.Drawable;
using Core.Droid.Helpers;
using Core.Droid.Renderers;
using Core.Views;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;

[assembly: Xamarin.Forms.ExportRenderer(typeof(StatusbarCoverView), typeof(StatusbarCoverViewRenderer))]
namespace Core.Droid.Renderers
{
    public class StatusbarCoverViewRenderer : ExtendedViewRenderer
    {
        public StatusbarCoverViewRenderer() : base()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ExtendedView> e)
        {
            base.OnElementChanged(e);
            if ((int)Build.VERSION.SdkInt > 4.1)
            {
                e.NewElement.HeightRequest = GetStatusBarHeight();
            }
        }

        private int GetStatusBarHeight()
        {
            float result = 0;
            // A resource id of 0 means the dimension is absent, and the height then stays 0.
            int resId = Resources.GetIdentifier("status_bar_height", "dimen", "android");

            if (resId > 0)
            {
                result = Resources.GetDimensionPixelSize(resId);
            }

            return ConvertPixelsToDp(result);
        }

        private int ConvertPixelsToDp(float pixelValue)
        {
            // Example: 63 px at density 2.625 gives 24 dp; any fraction is truncated, not rounded.
            return (int)((pixelValue) / Resources.DisplayMetrics.Density);
        }
    }
}

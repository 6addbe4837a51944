/*
 * Renders an ExtendedView as a view inflated from the extendedview layout, with a background built
 * from the element's properties. When no tiled image is named, the background is a rounded
 * rectangle with border and fill colors; otherwise a drawable resource of that name is tiled in
 * both directions. The background is built once, when the element first attaches; this renderer
 * does not handle later changes to these properties.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Core.Droid.Helpers;
using Core.Droid.Renderers;
using Core.Views;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XView = Xamarin.Forms.View;

[assembly: ExportRenderer(typeof(ExtendedView), typeof(ExtendedViewRenderer))]
namespace Core.Droid.Renderers
{
    public class ExtendedViewRenderer : ViewRenderer<ExtendedView, Android.Views.View>
    {
        private Android.Views.View mainView;

        public ExtendedViewRenderer() : base(Android.App.Application.Context)
        {
            // You must have an empty constructor
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ExtendedView> e)
        {
            base.OnElementChanged(e);

            // Only the first attach builds the view; a renderer moved to another element keeps its
            // old view.
            if (e.NewElement != null && e.OldElement == null)
            {
                var element = e.NewElement;     //The Core element for which this renderer is being provided

                // The project (Core.Android) containing 'this' was added to Plugin.CurrentActivity plugin
                mainView = CrossCurrentActivity.Current.Activity.LayoutInflater.Inflate(Resource.Layout.extendedview, null);

                // CornerRadius is taken as dp; at density 3, a radius of 8 becomes 24 px.
                int cornerRadius = DisplayHelper.ConvertToPixels(element.CornerRadius); // Convert to pixels

                if (string.IsNullOrWhiteSpace(element.TiledBackgroundImage))
                {
                    // Set background config (radius, border and fill color) for this renderer element
                    GradientDrawable drawableBackground = new GradientDrawable();
                    drawableBackground.SetCornerRadius(cornerRadius);
                    // The border thickness goes to SetStroke as given, which Android reads as
                    // pixels.
                    drawableBackground.SetStroke(element.BorderThickness, element.BorderColor.ToAndroid());
                    drawableBackground.SetColor((int)element.FillColor.ToAndroid());

                    mainView.Background = drawableBackground;
                }
                else
                {
                    // Tile pattern
                    string imgResource = System.IO.Path.GetFileNameWithoutExtension(element.TiledBackgroundImage);

                    // GetIdentifier returns 0 when no drawable has that name.
                    int resID = Resources.GetIdentifier(imgResource, "drawable", Android.App.Application.Context.PackageName);
                    Bitmap backgroundImg = BitmapFactory.DecodeResource(Resources, resID);
                    var bmpDrawable = new BitmapDrawable(Resources, backgroundImg);
                    bmpDrawable.SetTileModeXY(Shader.TileMode.Repeat, Shader.TileMode.Repeat);
                    mainView.SetBackground(bmpDrawable);
                }

                // Makes the inflated view the native control, so it is laid out and drawn for the
                // element.
                SetNativeControl(mainView);
            }

        }

        protected override void UpdateBackgroundColor()
        {
            base.UpdateBackgroundColor();
        }
    }
}

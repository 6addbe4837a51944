/*
 * Replaces the renderer for every Xamarin.Forms Button: it removes native padding and automatic
 * upper-casing and applies the element's font family as a typeface. A DisabledButton also swaps
 * text color and background drawable between an enabled and a disabled look. The disabled look is
 * applied when the element attaches, and either look is reapplied whenever IsEnabled changes.
 */
using Android.Content;
using Android.Graphics;
using Core.Droid.Renderers;
using Core.Helpers;
using Core.Views;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AButton = Android.Widget.Button;
using RButton = Core.Droid.Resource.Drawable;

[assembly: ExportRenderer(typeof(Button), typeof(ExtendedButtonRenderer))]

namespace Core.Droid.Renderers
{
    public class ExtendedButtonRenderer : ButtonRenderer
    {
        public ExtendedButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                // Clears Android's default button padding so the text sits where the element's own
                // layout puts it.
                Control.SetPadding(0, 0, 0, 0);
                AButton nativeButton = Control;
                nativeButton.SetAllCaps(false); // Disable Native upper case button behavior

                // Only set when a font family is given, so buttons without one keep the platform
                // typeface.
                if (Element.FontFamily.HasValue())
                {
                    nativeButton.Typeface = Element.FontFamily.GetTypeface();
                }

                // At attach time only the disabled look is set; an enabled DisabledButton keeps
                // the default background until IsEnabled changes.
                if (Element is DisabledButton && !Control.Enabled)
                {
                    Control.SetTextColor(Android.Graphics.Color.ParseColor("#495057"));
                    Control.SetBackgroundResource(RButton.layout_button_disable);
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Other property changes are left entirely to the base renderer.
            if (e.PropertyName == VisualElement.IsEnabledProperty.PropertyName)
            {
                if (Element is DisabledButton)
                {
                    if (Element.IsEnabled)
                    {
                        Control.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                        Control.SetBackgroundResource(RButton.layout_button_enable);
                    }
                    else
                    {
                        Control.SetTextColor(Android.Graphics.Color.ParseColor("#495057"));
                        Control.SetBackgroundResource(RButton.layout_button_disable);
                    }

                }
            }
        }
    }
}

/*
 * A styled switch that starts hidden and, when HiddenWhenNotBound is true, hides itself again
 * whenever its binding context becomes null.
 */
using Xamarin.Forms;

namespace Core.Views
{
    public class SwitchEx : Switch
    {
        public static readonly BindableProperty HiddenWhenNotBoundProperty =
            ExtendedContentPage.PropD<bool?, SwitchEx>(false, nameof(HiddenWhenNotBoundProperty));

        public bool HiddenWhenNotBound
        {
            get { return (bool)GetValue(HiddenWhenNotBoundProperty); }
            set { SetValue(HiddenWhenNotBoundProperty, value); }
        }

        public SwitchEx()
        {
            // Nothing here makes it visible, so visibility must be set elsewhere, such as by a
            // binding.
            IsVisible = false;
            ThumbColor = Color.White;
            OnColor = Color.LightGreen;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext == null && HiddenWhenNotBound)
                IsVisible = false;
        }
    }
}

/*
 * A Xamarin.Forms button whose nullable selection flag sets its look: each change to the bindable
 * property runs a callback that restyles the button green when selected and gray otherwise.
 */
namespace GarnoVel.LoanTracker.Views
{
    using Core.Views;
    using Xamarin.Forms;

    public class ToggleButton : Button
    {
        public static readonly BindableProperty IsSelectedProperty = ExtendedContentPage.Prop<bool?, AccordianView>(
            IsSelectedChanged,
            nameof(IsSelectedProperty));

        public ToggleButton()
        {
        }

        public bool? IsSelected
        {
            get => (bool?)GetValue(IsSelectedProperty);

            set => SetValue(IsSelectedProperty, value);
        }

        /// <summary>
        /// Runs on each change of the property; objects that are not a ToggleButton are left
        /// untouched.
        /// </summary>
        private static void IsSelectedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ToggleButton toggleButton)
            {
                toggleButton.SetState();
            }
        }

        private void SetState()
        {
            // Null counts as unselected, so a button whose value is null shows the gray style.
            if (this.IsSelected.GetValueOrDefault())
            {
                this.Style = Styles.GreenButtonStyle;
            }
            else
            {
                this.Style = Styles.GrayButtonStyle;
            }
        }
    }
}

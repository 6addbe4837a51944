/*
 * Drives a bound CoreViewModel through the page's lifecycle and gives subclasses helpers to
 * declare bindable properties. The view model is read from BindingContext at each event, so a page
 * bound to anything else gets no hooks.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Core.Views
{
    /// <summary>
    /// Page that drives its CoreViewModel: Init and InitPage on the first appearance, Refresh on later
    /// ones, HandleClose when it goes away, and hardware back through HandleBackPressed.
    /// </summary>
    public class ExtendedContentPage : ContentPage
    {
        /// <summary>
        /// This belongs to the page, not the view model, so a new page bound to an already
        /// initialised view model calls Init again.
        /// </summary>
        bool initialized;

        public bool HasBackButton
        {
            get => NavigationPage.GetHasBackButton(this);
            set => NavigationPage.SetHasBackButton(this, value);
        }

        /// <summary>A bindable property named after the field, without its "Property" suffix.</summary>
        public static BindableProperty Prop<T, TOwner>(BindableProperty.BindingPropertyChangedDelegate changed = null, [CallerMemberName] string name = null)
            => BindableProperty.Create(PropertyName(name), typeof(T), typeof(TOwner), default(T), propertyChanged: changed);

        public static BindableProperty PropD<T, TOwner>(T defaultValue, [CallerMemberName] string name = null)
            => BindableProperty.Create(PropertyName(name), typeof(T), typeof(TOwner), defaultValue);

        /// <summary>
        /// For example, "ColorProperty" becomes "Color"; a name without the suffix is kept as it
        /// is.
        /// </summary>
        static string PropertyName(string name) => name.EndsWith("Property") ? name.Substring(0, name.Length - "Property".Length) : name;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!(BindingContext is CoreViewModel vm))
                return;
            if (initialized)
                vm.Refresh();
            else
            {
                // This is set before Init, so if Init throws, later appearances call Refresh
                // instead of retrying Init.
                initialized = true;
                vm.Init();
                vm.InitPage();
            }
            // The screen is reported on every appearance, not only the first.
            if (vm.AnalyticsScreenName != null)
                vm.Analytics?.SetCurrentScreen(vm.AnalyticsScreenName, GetType().Name);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as CoreViewModel)?.HandleClose();
        }

        /// <summary>
        /// The "== true" check treats a missing view model as unhandled, leaving the decision to
        /// the base page.
        /// </summary>
        protected override bool OnBackButtonPressed()
            => (BindingContext as CoreViewModel)?.HandleBackPressed(this) == true || base.OnBackButtonPressed();
    }
}

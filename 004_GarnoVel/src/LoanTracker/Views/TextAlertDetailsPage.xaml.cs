/*
 * Page whose layout comes from compiled XAML and which passes each appearing event on to its view
 * model.
 */
using GarnoVel.LoanTracker.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarnoVel.LoanTracker.i18n;
using Core.Views;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextAlertDetailsPage : Core.Views.ExtendedContentPage
    {
        public TextAlertDetailsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// BindingContext must already hold a TextAlertDetailsViewModel, or the cast throws; base
        /// handling runs first, then the view model's.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            ((TextAlertDetailsViewModel)BindingContext).OnAppearing();
        }
    }
}

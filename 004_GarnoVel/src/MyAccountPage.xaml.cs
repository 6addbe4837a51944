using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Core.Logging;
using Core.Views;
using GarnoVel.ViewModels;
using GarnoVel.Helpers;
using Core.Helpers;
using GarnoVel.i18n;
using GarnoVel.Models;

namespace GarnoVel
{
    [XamlFilePath("Views/MyAccountPage.xaml")]
    public partial class MyAccountPage : ExtendedContentPage
    {
        public MyAccountPage()
        {
            InitializeComponent();
            // Animates the renewal-offer label back to its resting position over six seconds; it
            // starts as soon as the page is built.
            lbl_RenewalOffer.TranslateTo(0, 0, 6000);

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Throws InvalidCastException if the page is bound to anything other than
            // MyAccountViewModel, and NullReferenceException if unbound.
            var vm = (MyAccountViewModel)BindingContext;
            vm.RefreshOnAppearing();

        }


	}
}

/*
 * Loads the page's XAML and sets "Back" as the back-button title shown on pages pushed on top of
 * this one.
 */
using Core;
using Core.Helpers;
using Core.Logging;
using Core.Services;
using Core.Views;

using GarnoVel.Models;
using GarnoVel.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.Views
{
    [XamlFilePath("Views/RegisterLoanPage.xaml")]
    public partial class RegisterLoanPage : ExtendedContentPage
    {
        public RegisterLoanPage()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "Back");
        }
    }
}

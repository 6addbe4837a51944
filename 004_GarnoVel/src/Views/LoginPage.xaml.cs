/*
 * Code-behind for the login page. It only loads its XAML and reports the default status bar style
 * through IStatusBarPage.
 */
using Core.Helpers;
using Core.Logging;

using GarnoVel.Models;
using GarnoVel.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.Views
{
    [XamlFilePath("Views/LoginPage.xaml")]
    public partial class LoginPage : ContentPage, IStatusBarPage
    {
        public LoginPage()
        {
            InitializeComponent();

        }
        public StatusBarStyle StatusBarStyle
        {
            get
            {
                return StatusBarStyle.Default;
            }
        }
    }
}

/*
 * Shows the splash image stretched to fill the whole page with the navigation bar hidden; the page
 * is built in code and has no bindings or logic of its own.
 */
using System.Linq.Expressions;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Core.Services;
using Core.Views;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class LoadingPage : ExtendedContentPage
    {
        public LoadingPage()
        {
            InitializeComponent();
        }

        #region Content

        void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            Content = new Image
            {
                Source = "Splash.png",
                Aspect = Aspect.Fill
            };
        }

        #endregion
    }
}

using Core.Helpers;
using GarnoVel.LoanTracker.ViewModels;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.Views
{
    /// <summary>
    /// Login Page with the company logo and Biometric Controls
    /// </summary>
    public partial class LoginPage : ContentPage, IStatusBarPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoginPage"/> class.
        /// </summary>
        public LoginPage()
        {
            InitializeComponent();
        }

        #region Protected Override Methods
        /// <summary>
        /// When Appearing Overriden Method
        /// </summary>
        protected override void OnAppearing()
        {
            // Calls the base first, then forwards to the view model; the cast throws if
            // BindingContext is not a LoginViewModel, and a null BindingContext fails on the call.
            base.OnAppearing();
            ((LoginViewModel)BindingContext).InitPage();
            ((LoginViewModel)BindingContext).OnAppearing();
        }
        #endregion

        #region IStatusBarPage
        /// <summary>
        /// Fixed status bar style for this page; it never changes at runtime.
        /// </summary>
        public StatusBarStyle StatusBarStyle { get => StatusBarStyle.Default; }
        #endregion
    }
}

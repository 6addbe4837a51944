using Acr.UserDialogs;
using Core;
using GarnoVel.LoanTracker.i18n;

namespace GarnoVel.LoanTracker.ViewModels
{
    /// <summary>
    /// Shows a loading spinner while the web view navigates and hides it once the page finishes
    /// loading.
    /// </summary>
    public class DocusignWebViewViewModel : CoreViewModel
    {
        IProgressDialog _spinner;

        /// <summary>
        /// Gets or Sets SourceUrl
        /// </summary>
        public string SourceUrl { get; set; }

        /// <summary>
        /// Initializes an instance of DocusignWebViewViewModel
        /// </summary>
        public DocusignWebViewViewModel()
        {
            // The dialog is created once here and reused, so every PageLoading call must be paired
            // with PageLoadComplete to hide it.
            _spinner = UserDialogs.Instance.Loading(string.Empty);
        }

        /// <summary>
        /// This method will be called on PageLoading
        /// </summary>
        public void PageLoading()
        {
            _spinner.Show();
        }

        /// <summary>
        /// This method will be called on PageLoadComplete
        /// </summary>
        public void PageLoadComplete()
        {
            _spinner.Hide();
        }
    }
}

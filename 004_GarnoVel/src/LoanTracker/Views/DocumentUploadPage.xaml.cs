/*
 * Code-behind for a XAML page that builds its UI, hides the back button on older iOS, and passes
 * checkbox changes to its view model.
 */
using Core.Views;
using GarnoVel.LoanTracker.ViewModels;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.Views
{
    public partial class DocumentUploadPage : ExtendedContentPage
    {
        public DocumentUploadPage()
        {
            InitializeComponent();

            // Applies only on iOS with a major version below 14: 13.x hides the button, 14.0 keeps
            // it.
            if (Device.RuntimePlatform == "iOS" && Xamarin.Essentials.DeviceInfo.Version.Major < 14)
            {
                NavigationPage.SetHasBackButton(this, false);
            }
        }

        /// <summary>
        /// The cast throws if BindingContext is not a DocumentUploadViewModel.
        /// </summary>
        void chkDocumentType_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            ((DocumentUploadViewModel)BindingContext).OnDocTypeSelectionChanged();
        }
    }
}

/*
 * Shows the taxes web page through the shared browser view model, with one loading dialog shown
 * and hidden around page loads.
 */
using Acr.UserDialogs;
using Core;
using Core.Logging;
using Core.Services;
using Core.Views;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class TaxesViewModel : BrowserBaseViewModel
    {
        
        IProgressDialog _spinner;
 
        public TaxesViewModel()
        {
            
            // SourceUrl is set only when the taxes feature exists and its URL is non-empty.
            if (App.Instance.AppFeatures.TaxesFeature != null && !string.IsNullOrEmpty(App.Instance.AppFeatures.TaxesFeature.MarketingTaxesUrl))
            {
                this.SourceUrl = App.Instance.AppFeatures.TaxesFeature.MarketingTaxesUrl;
            }

            base.Title = LabelResources.Taxes; 
             // One dialog is created here and reused by every PageLoading and PageLoadComplete
             // pair.
             _spinner = UserDialogs.Instance.Loading(string.Empty);
        }
  
        public void PageLoading()
        {
            _spinner.Show();
        }

        public void PageLoadComplete()
        {
            _spinner.Hide();
        }
    }
}

/*
 * Presents the user's terms as a popup and records the answer in ResultObject. The result is true
 * after the accepted term ids are saved and false on cancel. The terms are read from
 * App.Instance.UserTermsResponse when the view model is built, and Agree starts disabled until
 * ToggleAgreeBtn enables it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Core;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class TermsOfUseViewModel : PopupViewModel
    {
        public ICommand AgreeCommand => GetCommand(() => EnsureSingle(AgreeAndUpdate));
        public ICommand CancelCommand => GetCommand(Cancel);

        public TermsResponse UserTerms
        {
            get => GetProp<TermsResponse>();
            set => SetProp(value);
        }

        public string UserTermsHtml
        {
            get => GetProp<string>();
            set => SetProp(value);
        }

        public bool IsAgreeEnabled
        {
            get => GetProp<bool>();
            set => SetProp(value);
        }

        public bool ShowAccept => true;
        public bool ShowClose => false;

        public TermsOfUseViewModel()
        {
            // With background dismissal off, the popup closes only through Agree or Cancel.
            BackgroundDismiss = false;
            Initalize();
        }

        public void ToggleAgreeBtn(bool enabled)
        {
            IsAgreeEnabled = enabled;
        }

        public void SetUserTerms()
        {
            UserTerms = App.Instance.UserTermsResponse;
            UserTermsHtml = UserTerms.TermsHtml;
        }

        private async Task AgreeAndUpdate()
        {
            List<UserAcceptedTermsRequest> saveRequest = new List<UserAcceptedTermsRequest>();
            // One request is built per term id, so ids 3 and 7 become two requests with TermId 3
            // and TermId 7.
            UserTerms.TermIds.ForEach(i => saveRequest.Add(new UserAcceptedTermsRequest() { TermId = i }));
            // If saving throws, ResultObject and Close are not reached and the popup stays open.
            await new TermsOfUseApi().SaveTerms(saveRequest);
            ResultObject = true;
            Close();
        }

        private void Cancel()
        {
            ResultObject = false;
            Close();
        }

        private void Initalize()
        {
            Title = TitleResources.TermsOfUseTitle;
            IsAgreeEnabled = false;
            SetUserTerms();
        }
    }
}

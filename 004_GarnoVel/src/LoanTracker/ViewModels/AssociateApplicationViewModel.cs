/*
 * Checks that a person's identity details match a loan application and, on a match, opens document
 * upload. OnSubmit validates the fields, asks the API whether uploads are allowed for the branch,
 * then fetches the application anonymously. A found application is stored on App.Instance with the
 * UserWithApplication user type, and the document types are loaded if not yet cached. Any failure
 * shows an alert and leaves the page in place.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Core;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using System;
using System.Linq;
using System.Windows.Input;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class AssociateApplicationViewModel : CoreViewModel
    {
        public string BranchId { get => GetProperty<string>(); set => SetProperty<string>(value); }

        public string ApplicationId { get => GetProperty<string>(); set => SetProperty<string>(value); }

        public string Last4Ssn { get => GetProperty<string>(); set => SetProperty<string>(value); }

        public DateTime? DateOfBirth { get => GetProperty<DateTime?>(); set => SetProperty<DateTime?>(value); }

        public AssociateApplicationViewModel()
        {
            Title = i18n.TitleResources.AssociateApplication;
            // Clearing the shared application here means App.Instance.LoanApplication is only set
            // again by a successful submit on this page.
            App.Instance.LoanApplication = null;
        }

        public ICommand SubmitCommand => GetCommand(() => EnsureSingle(OnSubmit));

        private async Task OnSubmit()
        {
            // Last4Ssn is tested for null or whitespace before its Length is read. For example,
            // "123" and "12345" both fail, and the user gets the missing-data alert even though
            // something was typed.
            bool allFilled = !string.IsNullOrWhiteSpace(ApplicationId) && !string.IsNullOrWhiteSpace(BranchId) && !string.IsNullOrWhiteSpace(Last4Ssn) && Last4Ssn.Length == 4 && DateOfBirth.HasValue;
            // Both parses run up front, but their results only matter once allFilled holds. "A12",
            // or a number above int.MaxValue such as "99999999999", fills the field yet fails
            // here.
            bool success = int.TryParse(ApplicationId, out int applicationId);
            bool success2 = int.TryParse(BranchId, out int branchId);

            // Checks run in a fixed order, so only the first problem is reported: missing data,
            // then the application number, then the branch id.
            if (!allFilled)
            {
                await DisplayAlert(i18n.ErrorResources.Error, i18n.ErrorResources.MissingEntryData);
                return;
            }
            else if (!success)
            {
                await DisplayAlert(i18n.ErrorResources.Error, i18n.ErrorResources.InvalidApplicationNumber);
                return;
            }
            else if (!success2)
            {
                await DisplayAlert(i18n.ErrorResources.Error, i18n.ErrorResources.InvalidBranchIdApplication);
                return;
            }

            ApiResponse<LoanApplicationModel> application;
            // The loading dialog is disposed when the using block ends, including the early return
            // after the eligibility alert.
            using (UserDialogs.Instance.Loading())
            {
                ApiResponse<bool> bothEngagedRes = await SecurityAPI.Instance.CheckDocumentUploadEligibility(branchId);
                // A null response and a false Data value are both treated as uploads being
                // unavailable for this branch.
                if (bothEngagedRes == null || !bothEngagedRes.Data)
                {
                    await DisplayAlert(i18n.LabelResources.NotAvailable, i18n.MessageResources.UploadUnAvailable);
                    return;
                }

                application = await LoanApplicationAnonymousService.Instance.GetLoanApplication(new LoanApplicationRequest
                {
                    ApplicationId = applicationId,
                    BranchId = branchId,
                    Last4Ssn = Last4Ssn,
                    DateOfBirth = DateOfBirth.Value
                });
            }

            // A failed lookup shows only the verification alert. Nothing is written to
            // App.Instance in that case.
            if (application.Success)
            {
                LoanApplicationModel model = application.Data;
                using (UserDialogs.Instance.Loading())
                {
                    App.Instance.UserType = UserType.UserWithApplication;
                    App.Instance.LoanApplication = model;
                    // Document types are fetched only when the cache is null or empty. A failed
                    // fetch stores an empty list, so the next successful submit tries again.
                    if (App.Instance.DocumentTypes == null || !App.Instance.DocumentTypes.Any())
                    {
                        ApiResponse<System.Collections.Generic.List<DocumentTypeResponse>> response = await SecurityAPI.Instance.GetDocumentTypes();
                        App.Instance.DocumentTypes = response.Success ? response.Data : new System.Collections.Generic.List<DocumentTypeResponse>();
                    }
                    // The page is pushed while the loading dialog is still shown; the dialog
                    // closes once the push completes.
                    await Navigation.PushAsync<DocumentUploadViewModel>(new DocumentUploadViewModel { });
                }
            }
            else
            {
                await DisplayAlert(i18n.ErrorResources.VerificationFailedHeader, i18n.ErrorResources.ApplicationNotFound);
            }
        }
    }
}

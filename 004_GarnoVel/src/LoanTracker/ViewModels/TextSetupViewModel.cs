/*
 * Edits a loan's text alert consent: a phone number, plus a yes/no choice for account messages and
 * another for marketing messages. Load fills the form from the cached options, or leaves both
 * choices unset when no phone number is stored or the disclaimer was never accepted. Agreeing
 * validates the form, sends the options through Update and reloads them with Prepare. It then
 * replaces this page with the details page on a first setup, or pops back on an edit. The static
 * Prepare is also called before either alert page is opened, and both Prepare and Update keep
 * App.Instance.UserInformation.TextAlertOptions as the shared cache.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;

namespace GarnoVel.LoanTracker.ViewModels
{
    using Core.Helpers;

    public class TextSetupViewModel : BaseBranchSummaryViewModel
    {
        private readonly LoanViewModel _loanViewModel;
        private readonly BranchModel _branchModel;

        public TextSetupViewModel(LoanViewModel loan)
            : base(loan)
        {
            _loanViewModel = loan;
            // The branch lookup falls back to App.Instance.MyBranch when the loan's branch is not
            // among MyBranches or that list is null.
            _branchModel = App.Instance?.MyBranches?.FirstOrDefault(x => x.BranchId == loan.BranchId);

            if (_branchModel == null)
            {
                _branchModel = App.Instance?.MyBranch;
            }

            Title = TitleResources.AlertSetup;
        }

        public override void Init()
        {
            base.Init();
            Load();
        }

        public override void InitPage()
        {
            base.InitPage();
            // The value ends false. Setting it true first makes the final assignment a change
            // rather than a repeat of the same value.
            IsAccepted = true;
            IsAccepted = false;
        }

        /// <summary>
        /// Each text replaces the {BranchName} token with the branch title.
        /// </summary>
        public string AccountMessagesText => ResourceStrings.TextAlertConsentAccount
            .Replace("{BranchName}", _branchModel.BranchTitle);

        public string MarketingMessagesText => ResourceStrings.TextAlertConsentMarketing
            .Replace("{BranchName}", _branchModel.BranchTitle);

        public string BodyText => ResourceStrings.TextAlertConsentBody
            .Replace("{BranchName}", _branchModel.BranchTitle);

        public ICommand AccountYesCommand => GetCommand(setAccountYes);
        public ICommand AccountNoCommand => GetCommand(setAccountNo);
        public ICommand MarketingYesCommand => GetCommand(setMarketingYes);
        public ICommand MarketingNoCommand => GetCommand(setMarketingNo);
        public ICommand AgreeCommand => GetCommand(agreeAndUpdate);
        public ICommand CancelCommand => GetCommand(cancel);

        public bool IsAccountYes { get => GetProp<bool>(); set => SetProp(value); }
        public bool IsAccountNo { get => GetProp<bool>(); set => SetProp(value); }
        public bool IsMarketingYes { get => GetProp<bool>(); set => SetProp(value); }
        public bool IsMarketingNo { get => GetProp<bool>(); set => SetProp(value); }
        public bool IsAccepted { get => GetProp<bool>(); set => SetProp(value); }
        public string PhoneNumber {
            get => GetProp<string>();
            set => SetProp(value); }

        public string AccountHolderName { 
            get => GetProp<string>();
            set => SetProp(value); }

        public bool AgreeEnabled { get => GetProp<bool>(); set => SetProp(value); }

        void Load()
        {
            // We must load the latest.
            var userInfo = App.Instance.UserInformation;

            // Without user information, both Yes flags are cleared and nothing else is loaded.
            if (userInfo == null)
            {
                IsAccountYes = false;
                IsMarketingYes = false;
                return;
            }

            AccountHolderName = $"{userInfo.FirstName} {userInfo.LastName}";
            var options = App.Instance.UserInformation.TextAlertOptions;
            PhoneNumber = options.PhoneNumber;

            // No stored number or an unaccepted disclaimer means a fresh setup. All four choices
            // are cleared, FormInOnBase is reset on the cached options, and the number offered
            // comes from UserInformationMobile.
            if (StringExtensions.IsEmpty(options.PhoneNumber) || !options.DisclaimerAccepted)
            {
                IsAccountYes = false;
                IsMarketingYes = false;
                IsAccountNo = false;
                IsMarketingNo = false;
                options.FormInOnBase = false;
                PhoneNumber = App.Instance.UserInformationMobile.PhoneNumber;
            }
            else
            {
                // Otherwise each No is set to the opposite of its Yes, so exactly one of each pair
                // is set.
                IsAccountYes = options.AccountAlertsEnabled;
                IsMarketingYes = options.MarketingAlertsEnabled;
                IsMarketingNo = !IsMarketingYes;
                IsAccountNo = !IsAccountYes;
            }
        }

        /// <summary>
        /// If the phone number is different than the on-file number, reset Y/N checkboxes to unselected/neutral.
        /// This is a requirement.
        /// </summary>
        public void PhoneNumberUnfocused()
        {
            // A match restores the stored choices, so returning to the on-file number undoes the
            // reset. The typed text goes through GetNumbers before the comparison.
            var options = App.Instance.UserInformation.TextAlertOptions;

            if (PhoneNumber.GetNumbers() == options.PhoneNumber)
            {
                IsAccountYes = options.AccountAlertsEnabled;
                IsAccountNo = !options.AccountAlertsEnabled;
                IsMarketingYes = options.MarketingAlertsEnabled;
                IsMarketingNo = !options.MarketingAlertsEnabled;
            }
            else
            {
                IsAccountYes = false;
                IsAccountNo = false;
                IsMarketingYes = false;
                IsMarketingNo = false;
            }
        }

        /// <summary>
        /// Each of these setters keeps its pair exclusive: choosing one side clears the other.
        /// </summary>
        private void setAccountYes()
        {
            IsAccountYes = true;
            IsAccountNo = false;
        }

        private void setAccountNo()
        {
            IsAccountNo = true;
            IsAccountYes = false;
        }

        private void setMarketingYes()
        {
            IsMarketingYes = true;
            IsMarketingNo = false;
        }

        private void setMarketingNo()
        {
            IsMarketingNo = true;
            IsMarketingYes = false;
        }

        private async Task<bool> validate()
        {
            // && binds tighter than ||, so this check fails when either pair has neither side
            // chosen. For example, account Yes with no marketing choice shows NotSelected.
            if (!IsAccountNo && !IsAccountYes || !IsMarketingNo && !IsMarketingYes)
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.NotSelected, "alertOK", false);
                return false;
            }

            // The checks run in order and stop at the first failure: empty digits, then a leading
            // 0, then a leading 1, then the phone format check.
            if (string.IsNullOrWhiteSpace(PhoneNumber.GetNumbers()))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.MissingEntryData, "alertOK", false);
                return false;
            }

            if (PhoneNumber.GetNumbers().Trim().StartsWith("0"))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.PhoneNumberZero, "alertOK", false);
                return false;
            }

            if (PhoneNumber.GetNumbers().Trim().StartsWith("1"))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.PhoneNumberOne, "alertOK", false);
                return false;
            }

            if (!RegexHelper.IsValidPhoneFormat(PhoneNumber.GetNumbers()))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidPhoneFormat, "alertOK", false);
                return false;
            }

            return true;
        }

        // Agree and update
        private async void agreeAndUpdate()
        {
            // Any validation failure has already shown its alert.
            if (!await validate())
            {
                return;
            }

            // Are we doing a new setup, or just an update?
            var newSetup = !App.Instance.UserInformation.TextAlertOptions.DisclaimerAccepted;

            // updating
            var options = App.Instance.UserInformation.TextAlertOptions.Copy();
            // Update later sets both ids again from _loanViewModel, so those are the ids that get
            // sent.
            options.AccountId = App.Instance.CurrentLoan.AccountId;
            options.BranchId = App.Instance.CurrentLoan.BranchId;
            options.DisclaimerAccepted = true;
            options.AccountAlertsEnabled = IsAccountYes;
            options.MarketingAlertsEnabled = IsMarketingYes;
            options.PhoneNumber = PhoneNumber.GetNumbers();

            // Update shows its own alert on failure, so this method just stops.
            var ok = await Update(options, _loanViewModel);

            if (!ok)
            {
                return;
            }

            // Reloads the options from the server after a successful save; if that fails, the saved
            // options stay cached.
            if (!await Prepare(_loanViewModel))
            {
                // Prepare set the cache to null before fetching, so without this line a failed
                // reload would leave no options cached.
                App.Instance.UserInformation.TextAlertOptions = options;
            }

            if (newSetup)
            {
                // The current page is captured before the push and removed after it, so going back
                // from the details page skips the finished setup page.
                var currentPage = Navigation.CurrentPage();
                await Navigation.PushAsync<TextAlertDetailsViewModel>(new TextAlertDetailsViewModel(_loanViewModel));
                Navigation.RemovePage(currentPage);
            }
            else
            {
                await Navigation.PopAsync();
            }
        }

        private async void cancel()
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// The cache is cleared first, so after a failed fetch TextAlertOptions stays null. The
        /// loading dialog is disposed when the using block ends, before any error alert is shown.
        /// </summary>
        public static async Task<bool> Prepare(LoanViewModel loan)
        {
            App.Instance.UserInformation.TextAlertOptions = null;
            string error;

            using (UserDialogs.Instance.Loading())
            {
                error = await PrepareAsync(loan);
            }

            if (error.HasValue())
            {
                await DisplayAlert(
                    L(ErrorResources.Error),
                    error,
                    "alertOK",
                    false);
            }

            // Returns true only when PrepareAsync produced no error text.
            return error.IsEmpty();
        }

        public static async Task<string> PrepareAsync(LoanViewModel loan)
        {
            string error = null;

            // Yield returns control to the caller before the parsing and the request below run.
            await Task.Yield();

            // The ids are stored as strings. int.Parse throws for any non-numeric value, and that
            // exception leaves this method.
            var accountId = int.Parse(loan.AccountId);
            var branchId = int.Parse(loan.BranchId);

            // Get existing preferences.
            var response = await SecurityAPI.Instance.GetTextAlertOptions(branchId, accountId);

            if (response.Success)
            {
                // Store the options where we can get to it for the settings menu item.
                App.Instance.UserInformation.TextAlertOptions = response.Data;
            }
            else
            {
                // The first server error message is used, or ApiFailed when the error list is null
                // or empty.
                error = response.Errors?.FirstOrDefault() ?? ErrorResources.ApiFailed;
            }

            return error;
        }

        public static async Task<bool> Update(TextAlertOptions options, LoanViewModel loanViewModel)
        {
            string error = null;

            // The ids always come from the given loan view model, overwriting any the caller set.
            options.BranchId = loanViewModel.BranchId;
            options.AccountId = loanViewModel.AccountId;

            using (var spinnerContext = UserDialogs.Instance.Loading())
            {
                await Task.Yield();

                var response = await SecurityAPI.Instance.UpdateTextAlertOptions(options);

                if (response.Success)
                {
                    // Only after a successful save is FormInOnBase set and the options object
                    // itself stored as the cache.
                    options.FormInOnBase = true;
                    App.Instance.UserInformation.TextAlertOptions = options;
                }
                else
                {
                    error = response.Errors?.FirstOrDefault() ?? ErrorResources.ApiFailed;
                }
            }

            // The alert is shown after the loading dialog has been disposed.
            if (error.HasValue())
            {
                await DisplayAlert(
                    L(ErrorResources.Error),
                    error,
                    "alertOK",
                    false);
            }

            return error.IsEmpty();
        }
    }
}

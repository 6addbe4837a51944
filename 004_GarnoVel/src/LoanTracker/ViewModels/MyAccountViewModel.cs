/*
 * Turns the app's current loan into bindable text and flags for the account summary page, and runs
 * the page's commands: payment, calls, loan switching, messages and banners. The constructor takes
 * App.Instance.CurrentLoan and calls RefreshLoanInformation. That method works out the masked loan
 * number, status flags, amounts, button visibility, message list, banner and eLoan offer banner.
 * OnSwitchLoan replaces CurrentLoan and runs the same refresh with isSwitchLoan true, which limits
 * messages to the chosen account and branch. InitPage posts device details, and RefreshOnAppearing
 * shows the card popup and recomputes the payoff text. Shared state lives on App.Instance, which
 * this class reads and also writes (banner message, message display counts, settings menu item,
 * card popup flag).
 */
using Acr.UserDialogs;
using Core;
using Core.ApiModels;
using Core.Logging;
using Core.Services;
using Plugin.Connectivity;
using Plugin.Media.Abstractions;
using Newtonsoft.Json;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Interfaces;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using static GarnoVel.LoanTracker.Services.RepayAPI;
using PayNow = GarnoVel.LoanTracker.Enums.PayNow;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using System;
using GarnoVel.Helpers;
using static System.FormattableString;

namespace GarnoVel.LoanTracker.ViewModels
{
    /// <summary>
    /// Many setters also raise change notifications for derived properties that read the same
    /// backing field or CurrentLoan, so a setter that changes a field must keep those extra
    /// notifications or bound labels go stale.
    /// </summary>
    public class MyAccountViewModel : CoreViewModel, IAccountSummaryViewModel
    {
        /**
         * This field stores how many digits of the loan number or account number (if available) to show publicly on this page.
         * This flag also controls the hide all but the last n function.
         * 
         * 0 = Always show the entire account number, regardless of what it is.
         * 6 = Show the last 6 digits of the loan/account number, or the whole thing if it's no longer than 9 digits.
         * 4 = Show the last 4 digits of the loan/account number, or the whole thing if it's no longer than 7 digits.
         * 
         * Specific requests will need to be made for this value to change.
         */
        static int DisplayLastN = 6;

        /// <summary>
        /// Most displayed values are read from here. It is set before RefreshLoanInformation runs
        /// in the constructor and is replaced on a loan switch, and IsPastDue and IsPayNowValid
        /// read it directly, so it must not be null when bindings evaluate.
        /// </summary>
        public LoanSummaryModel CurrentLoan;

        /// <summary>
        /// The lambda reads CurrentLoan only when the command runs, so after a loan switch it opens
        /// the detail page for the newly selected loan.
        /// </summary>
        public ICommand AccountDetailCommand
        {
            get
            {
                return GetCommand(() =>
                {
                    EnsureSingle(OnAccountDetail);
                });
            }
        }

        /// <summary>
        /// This command and CallToBranchCommand both go through callToBranch; only the analytics
        /// label passed in differs ("Payment" or "Other").
        /// </summary>
        public ICommand CallToPayCommand
        {
            get
            {
                return GetCommand(() =>
                {
                    callToBranch("Payment");
                });
            }
        }

        /// <summary>
        /// Assigned in RefreshLoanInformation from the PayNow feature value; the CallToPay case
        /// leaves it unassigned. Setting it raises no change notification.
        /// </summary>
        public ICommand PayNowCommand { get; set; }

        public ICommand CallToBranchCommand
        {
            get
            {
                return GetCommand(() =>
                {
                    callToBranch("Other");
                });
            }
        }

        /// <summary>
        /// Dials a fixed office number rather than the branch number that callToBranch looks up.
        /// </summary>
        public ICommand CallOfficeCommand
        {
            get
            {
                return GetCommand(() =>
                {
                    EnsureSingle(OnCallOffice);
                });
            }
        }

        public ICommand SwitchLoanCommand
        {
            get
            {
                return GetCommand(OnSwitchLoan);
            }
        }
        public ICommand BannerOfferCommand
        {
            get
            {
                return GetCommand(CallDetailBannerOffer);
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return GetCommand(CloseMessage);
            }
        }
        public ICommand StCardYesCommand
        {
            get
            {
                return GetCommand(StCardYesButton);
            }
        }

        public ICommand StCardNoCommand
        {
            get
            {
                return GetCommand(StCardNoButton);
            }
        }

        public ICommand ELoanOfferCommand
        {
            get
            {
                return GetCommand(ELoanOfferTapCommand);
            }
        }

        /// <summary>
        /// Set once in the constructor and raises no notification, so later changes to the user's
        /// name are not shown.
        /// </summary>
        public string WelcomeMessage
        {
            get;
            set;
        }

        private string loanNumber;
        public string LoanNumber
        {
            get {
                return loanNumber;
            }
            set
            {
                loanNumber = value;
                raisePropertyChanged(nameof(LoanNumber));
            }
        }

        private string nextDueDate;
        /// <summary>
        /// Holds either a formatted date description or a label text (DueNow, or CallOffice for
        /// bankrupt accounts), which is why it is a string.
        /// </summary>
        public string NextDueDate
        {
            get {
                return nextDueDate;
            }
            set
            {
                nextDueDate = value;
                raisePropertyChanged(nameof(NextDueDate));
            }
        }

        private decimal remainingLoanBalance;
        public decimal RemainingLoanBalance
        {
            get {
                return remainingLoanBalance;
            }
            set
            {
                remainingLoanBalance = value;
                raisePropertyChanged(nameof(RemainingLoanBalance));
            }
        }

        private string currentPayoffAmount;

        /// <summary>
        /// A string because it holds either a currency amount or the CallBranch or CallOffice label
        /// instead of a number.
        /// </summary>
        public string CurrentPayoffAmount
        {
            get {
                return currentPayoffAmount;
            }
            set
            {
                currentPayoffAmount = value;
                raisePropertyChanged(nameof(CurrentPayoffAmount));
            }
        }

        private decimal lastPaymentAmount;
        /// <summary>
        /// Also notifies LastPaymentAmountDescription, whose text is computed from this field.
        /// </summary>
        public decimal LastPaymentAmount
        {
            get {
                return lastPaymentAmount;
            }
            set
            {
                lastPaymentAmount = value;
                raisePropertyChanged(nameof(LastPaymentAmount));
                raisePropertyChanged(nameof(LastPaymentAmountDescription));
            }
        }

        private string pastDueAmount;
        /// <summary>
        /// Also notifies IsPastDue, although IsPastDue reads CurrentLoan rather than this text.
        /// </summary>
        public string PastDueAmount
        {
            get {
                return pastDueAmount;
            }
            set
            {
                pastDueAmount = value;
                raisePropertyChanged(nameof(PastDueAmount));
                raisePropertyChanged(nameof(IsPastDue));
            }
        }

        /// <summary>
        /// A null PastDueAmount counts as zero, so a loan with no past-due value reports false.
        /// </summary>
        public bool IsPastDue
        {
            get
            {
                return CurrentLoan.PastDueAmount.GetValueOrDefault() > 0.0m;
            }
        }

        /// <summary>
        /// A zero amount shows the NotAvailable text, for example 0m gives NotAvailable and 42.5m
        /// gives the currency string. The setter stores nothing and only re-raises the
        /// notification.
        /// </summary>
        public string LastPaymentAmountDescription
        {
            get
            {
                return this.lastPaymentAmount != default(decimal) ? this.lastPaymentAmount.ToString("C") : L("NotAvailable");
            }
            set
            {
                raisePropertyChanged(nameof(LastPaymentAmountDescription));
            }
        }

        private DateTime lastPaymentDate;
        public DateTime LastPaymentDate
        {
            get {
                return lastPaymentDate;
            }
            set
            {
                lastPaymentDate = value;
                raisePropertyChanged(nameof(LastPaymentDate));
                raisePropertyChanged(nameof(LastPaymentDateDescription));
            }
        }

        /// <summary>
        /// An unset DateTime has year 1, so any date in or before 1900 is shown as NotAvailable
        /// instead of a date.
        /// </summary>
        public string LastPaymentDateDescription
        {
            get
            {
                return this.lastPaymentDate.Year > 1900 ? this.lastPaymentDate.ToString("d") : L("NotAvailable");
            }
        }

        private string renewalAmount;
        public string RenewalAmount
        {
            get { return renewalAmount; }
            set
            {
                renewalAmount = value;
                raisePropertyChanged(nameof(RenewalAmount));
            }
        }

        private string accountStatusDescription;
        public string AccountStatusDescription
        {
            get {
                return accountStatusDescription;
            }
            set
            {
                accountStatusDescription = value;
                raisePropertyChanged(nameof(AccountStatusDescription));
            }
        }

        private bool isPayNowVisible;
        public bool IsPayNowVisible
        {
            get {
                return isPayNowVisible;
            }
            set
            {
                isPayNowVisible = value;
                raisePropertyChanged(nameof(IsPayNowVisible));
            }
        }

        private bool isCallToPayVisbile;
        public bool IsCallToPayVisible
        {
            get {
                return isCallToPayVisbile;
            }
            set
            {
                isCallToPayVisbile = value;
                raisePropertyChanged(nameof(IsCallToPayVisible));
            }
        }

        /// <summary>
        /// Uses the base class's property storage, unlike the neighbouring properties.
        /// RefreshLoanInformation sets it true only when the status is neither Active nor Bankrupt.
        /// </summary>
        public bool IsNotActiveOrNotBankruptAccount
        {
            get { return GetProp<bool>(); }
            set { SetProp(value); }
        }

        private bool isActiveAccount;
        /// <summary>
        /// Also notifies the two properties that depend on account state, so bindings on
        /// IsNotActiveOrNotBankruptAccount and IsPayNowValid refresh with it.
        /// </summary>
        public bool IsActiveAccount
        {
            get {
                return isActiveAccount;
            }
            set
            {
                isActiveAccount = value;
                raisePropertyChanged(nameof(IsActiveAccount));
                raisePropertyChanged(nameof(IsNotActiveOrNotBankruptAccount));
                raisePropertyChanged(nameof(IsPayNowValid));
            }
        }

        private bool _isBankruptAccount;
        public bool IsBankruptAccount
        {
            get
            {
                return _isBankruptAccount;
            }
            set
            {
                _isBankruptAccount = value;
                raisePropertyChanged(nameof(IsBankruptAccount));
            }
        }

        private bool hasRenewalAmt;
        public bool HasRenewalAmt
        {
            get { return hasRenewalAmt; }
            set { hasRenewalAmt = value; raisePropertyChanged(nameof(HasRenewalAmt)); }
        }

        private bool isBannerAvailable;
        /// <summary>
        /// Also notifies ShowDividerImage, which is hidden whenever a banner is shown.
        /// </summary>
        public bool IsBannerAvailable
        {
            get
            {
                return isBannerAvailable;
            }
            set
            {
                isBannerAvailable = value;
                raisePropertyChanged(nameof(IsBannerAvailable));
                raisePropertyChanged(nameof(ShowDividerImage));
            }
        }

        private bool isMessagesAvailable;
        public bool IsMessagesAvailable
        {
            get
            {
                return isMessagesAvailable;
            }
            set
            {
                isMessagesAvailable = value;
                raisePropertyChanged(nameof(IsMessagesAvailable));
            }
        }

        /// <summary>
        /// True when the loan has a positive maximum payment and is not locked. It is computed from
        /// CurrentLoan on each read.
        /// </summary>
        public bool IsPayNowValid
        {
            get
            {
                return this.CurrentLoan.MaxPaymentAmount > 0 && !CurrentLoan.IsAccountLocked;
            }
        }

        private List<MessageDetailViewModel> messages;
        /// <summary>
        /// Gets or sets the messages shown on the page.
        /// </summary>
        /// <value>The messages.</value>
        public List<MessageDetailViewModel> Messages
        {
            get
            {
                return this.messages;
            }
            set
            {
                this.messages = value;

                if (this.messages == null)
                {
                    this.messages = new List<MessageDetailViewModel>();
                }
                raisePropertyChanged(nameof(Messages));
                OnPropertyChanged(nameof(ListHeight));
            }
        }

        /// <summary>
        /// Gives 60 units per message, capped at three rows. For example, 2 messages give 120 and 5
        /// messages give 180.
        /// </summary>
        public int ListHeight
        {
            get
            {
                var count = this.messages.Count();
                if (count >= 3)
                {
                    return 180;
                }
                return 60 * count;
            }
        }

        public bool ShowStCardPopup
        {
            get { return GetProperty<bool>(); }
            set { SetProperty(value); }
        }

        /// <summary>
        /// Resolved once when the object is created and used by InitPage for the OS version and
        /// device name.
        /// </summary>
        private readonly IDeviceInformation deviceInformation = DependencyService.Get<IDeviceInformation>();

        /// <summary>
        /// Order matters: the two banner flags start false, and CurrentLoan is set before
        /// RefreshLoanInformation, which dereferences it at once. With no user information the null
        /// FirstName formats as empty text.
        /// </summary>
        public MyAccountViewModel()
        {
            this.ShowStCardPopup = false;
            this.ShowELoanOfferBanner = false;
   
            Title = GarnoVel.LoanTracker.i18n.TitleResources.MyAccount;
            WelcomeMessage = string.Format(GarnoVel.LoanTracker.i18n.LabelResources.WelcomeMessageFormat, App.Instance.UserInformation?.FirstName);
            CurrentLoan = App.Instance.CurrentLoan;

            RefreshLoanInformation();
        }

        /// <summary>
        /// The base initialisation runs first, then the device and app details are sent to the
        /// server. The page does not wait for that call to finish.
        /// </summary>
        public async override void InitPage()
        {
            base.InitPage();
            
            var request = new UserDeviceInfo()
            {
                DeviceType = Device.Idiom.ToString(),
                DeviceOs = Device.RuntimePlatform,
                AppVersion = AppVersion.GetVersion(),
                OsVersion = this.deviceInformation.GetOsVersion(),
                DeviceName = this.deviceInformation.GetDeviceName(),
                PushNotificationsEnabled = this.PushNotificationsEnabled()
            };

            // The popup check runs in RefreshOnAppearing, which follows this on every appearing.
            await SecurityAPI.Instance.PostAfterLoginUpdateClientInfoAsync(request);
        }

        /// <summary>
        /// After the server call, both the page flag and the shared feature flag are cleared, so
        /// the next ShowStCardPopUp, which copies the shared flag, does not show the popup again.
        /// </summary>
        private async void StCardYesButton()
        {
            if (App.Instance.UserLoanFeatures.AlreBexCardFeature != null)
            {
                App.Instance.Analytics.SendEvent("AlreBexCard", "AlreBex Card Marked As Default", "Message", "AlreBex Card Marked As Default");

                await SecurityAPI.Instance.MarkStCardAsDefaultType();

                this.ShowStCardPopup = App.Instance.UserLoanFeatures.AlreBexCardFeature.ShowStCardPopup = false;
            }
        }

        /// <summary>
        /// Same as the Yes path but without the server call; clearing the shared flag still keeps
        /// the popup from reappearing.
        /// </summary>
        private void StCardNoButton()
        {
            if (App.Instance.UserLoanFeatures.AlreBexCardFeature != null)
            {
                App.Instance.Analytics.SendEvent("AlreBexCard", "AlreBex Card Not Marked As Default", "Message", "AlreBex Card Not Marked As Default");
                this.ShowStCardPopup = App.Instance.UserLoanFeatures.AlreBexCardFeature.ShowStCardPopup = false;
            }
        }

        /// <summary>
        /// The page flag mirrors the shared feature flag. The server display count is raised and an
        /// event logged only when that flag is true, so each appearing while it stays set counts as
        /// one more display.
        /// </summary>
        private async Task ShowStCardPopUp()
        {
            if (App.Instance.UserLoanFeatures.AlreBexCardFeature != null)
            {
                this.ShowStCardPopup = App.Instance.UserLoanFeatures.AlreBexCardFeature.ShowStCardPopup;

                if (!this.ShowStCardPopup)
                {
                    return;
                }

                await SecurityAPI.Instance.IncrementStCardDisplayCount();

                App.Instance.Analytics.SendEvent("AlreBexCard", "AlreBex Card Message Shown", "Message", "AlreBex Card Message Shown");
            }
        }

        /// <summary>
        /// Rebuilds every displayed value from CurrentLoan and App.Instance. Called from the
        /// constructor, and with isSwitchLoan true from OnSwitchLoan, which changes how messages
        /// and the banner are filtered.
        /// </summary>
        private void RefreshLoanInformation(bool isSwitchLoan = false)
        {
            int acctLen = CurrentLoan.LoanNumber.Length;
            string acctNum = CurrentLoan.LoanNumber; // default to displaying the whole number if we can't hide parts of it
            // The loan number is shortened only when it is more than three digits longer than
            // DisplayLastN. With 6, the 10-digit "1234567890" shows "567890", while a 9-digit
            // number stays whole because 9 - 3 is not greater than 6.
            if (acctLen - 3 > DisplayLastN && DisplayLastN != 0)
            {
                acctNum = CurrentLoan.LoanNumber.Substring(acctLen - DisplayLastN);
            }
            this.LoanNumber = String.Format(GarnoVel.LoanTracker.i18n.LabelResources.LoanNumberFormat, acctNum);
            this.AccountStatusDescription = GetStatusDescription(CurrentLoan.Status);

            // Status flags are set before the visibility flags below, which read them.
            this.IsActiveAccount = CurrentLoan.Status == AccountStatus.Active;
            this.IsBankruptAccount = CurrentLoan.Status == AccountStatus.Bankrupt;
            this.IsNotActiveOrNotBankruptAccount = !IsActiveAccount && !IsBankruptAccount;

            this.IsPayNowVisible = IsActiveAccount;
            // Derived from IsPayNowVisible before the bankrupt override, which hides both; the
            // CallToPay case below shows call-to-pay wherever Pay Now would have shown.
            this.IsCallToPayVisible = !IsPayNowVisible;
            // Bankrupt accounts hide both payment buttons, show the CallOffice text in place of
            // the past-due, due date and payoff values, and hide the settings menu item.
            if (IsBankruptAccount)
            {
                IsPayNowVisible = false;
                IsCallToPayVisible = false;
                this.PastDueAmount = GarnoVel.LoanTracker.i18n.ButtonResources.CallOffice;
                this.NextDueDate = GarnoVel.LoanTracker.i18n.ButtonResources.CallOffice;
                this.CurrentPayoffAmount = GarnoVel.LoanTracker.i18n.ButtonResources.CallOffice;
                App.Instance.Menu.ShowSettingsItem = false;
            }
            else
            {
                // A null past-due amount shows as a zero currency value.
                this.PastDueAmount = CurrentLoan.PastDueAmount.GetValueOrDefault().ToString("C");
                // Shows the payoff only when the maximum payment is positive and no payment is
                // pending. For example, a maximum of 250 with one pending payment shows the
                // CallBranch text.
                this.CurrentPayoffAmount = (CurrentLoan.MaxPaymentAmount > 0 && App.Instance.PendingPaymentCount(CurrentLoan.LoanNumber) == 0) ? CurrentLoan.MaxPaymentAmount.ToString("C") : GarnoVel.LoanTracker.i18n.LabelResources.CallBranch;
                // Uses IsPastDue, which reads CurrentLoan, so a positive past-due amount replaces
                // the next due date with DueNow.
                this.NextDueDate = IsPastDue ? GarnoVel.LoanTracker.i18n.LabelResources.DueNow : DateTimeFormatHelper.GetDesc(CurrentLoan.NextPaymentDate);
                // The settings item appears only when that feature exists and is available; a
                // missing feature object hides it.
                App.Instance.Menu.ShowSettingsItem = App.Instance.UserLoanFeatures?.SettingsMenuFeature?.IsAvailable ?? false;
            }
            // These setters also notify the description properties, so the "NotAvailable" texts
            // update with them.
            this.RemainingLoanBalance = CurrentLoan.Balance;
            this.LastPaymentAmount = CurrentLoan.LastPaymentAmount;
            this.LastPaymentDate = CurrentLoan.LastPaymentDate;

            // Hpg and all other values set PayNowCommand to start payNow with the matching type;
            // CallToPay changes visibility only.
            switch (App.Instance.UserLoanFeatures.PayNow)
            {
                case PayNow.Hpg:
                    PayNowCommand = GetCommand(() => payNow(PayNow.Hpg));
                    break;
                case PayNow.CallToPay:
                    // Traces: an active account goes from PayNow true and CallToPay false to
                    // CallToPay true and PayNow false. A non-active account keeps CallToPay true,
                    // and a bankrupt one keeps both false.
                    this.IsCallToPayVisible |= this.IsPayNowVisible;
                    this.IsPayNowVisible = false;
                    break;
                default:
                    PayNowCommand = GetCommand(() => payNow(PayNow.Default));
                    break;
            }
            // Messages are kept only if they are shown after login and have a display count that
            // is positive or null, where null counts as 1. A switched loan also needs the
            // message's AccountId, as a string, and its BranchId to match CurrentLoan.
            if (! isSwitchLoan )
            {
                this.Messages = App.Instance.Messages?.Where(s => s.DisplayAfterLogin && (s.DisplayCount ?? 1) > 0).Select(n => new MessageDetailViewModel(n, this.OnMessageTapped)).ToList();
                // The chosen banner message is stored on App.Instance, and CallDetailBannerOffer
                // reads it from there when tapped.
                App.Instance.BannerMessage = App.Instance.Messages?.Where(s => s.DisplayinBanner).FirstOrDefault();
            }
            else
            {
                this.Messages = App.Instance.Messages?.Where(s => s.DisplayAfterLogin && Convert.ToString(s.AccountId) == this.CurrentLoan.AccountId && s.BranchId == this.CurrentLoan.BranchId && (s.DisplayCount ?? 1) > 0).Select(n => new MessageDetailViewModel(n, this.OnMessageTapped)).ToList();
                App.Instance.BannerMessage = App.Instance.Messages?.Where(s => s.DisplayinBanner && Convert.ToString(s.AccountId) == this.CurrentLoan.AccountId && s.BranchId == this.CurrentLoan.BranchId).FirstOrDefault();
            }

            this.IsMessagesAvailable = (this.Messages?.Count() ?? 0) > 0;

            this.IsBannerAvailable = App.Instance.BannerMessage != null;

            // The display counts are updated without waiting, so the page finishes refreshing
            // while those server calls run.
            if (this.IsMessagesAvailable)
            {
                UpdateMessageDisplayCount();
            }

            // Reset first so that switching to a loan with no matching offer hides a banner left
            // over from the previous loan.
            this.ShowELoanOfferBanner = false;
            if (App.Instance.AppFeatures?.ELoansFeature?.IsAvailable == true && App.Instance.ELoanOffer != null)
            {
                // A message banner takes precedence over the eLoan offer; when both exist only a
                // trace line is logged.
                if (this.IsBannerAvailable)
                {
                    Logger.Trace(string.Format("Renewal and eLoan found for same account. Id={0}", App.Instance.Id), nameof(RefreshLoanInformation));
                }
                else
                {
                    // Status names from the feature settings are parsed into OfferStatus values.
                    // Enum.Parse throws if a name matches no OfferStatus member.
                    var appActiveStatuses = App.Instance.AppFeatures.ELoansFeature.ActiveStatuses.Select(astat => Enum.Parse(typeof(OfferStatus), astat)).ToList();
                    var appSignedStatuses = App.Instance.AppFeatures.ELoansFeature.SignedStatuses.Select(astat => Enum.Parse(typeof(OfferStatus), astat)).ToList();

                    if (App.Instance.ELoanOffer != null && (appActiveStatuses.Contains(App.Instance.ELoanOffer.OfferStatusId) || appSignedStatuses.Contains(App.Instance.ELoanOffer.OfferStatusId))) // active or signed status
                    {
                        this.ShowELoanOfferBanner = true;
                        // The "{amount}" placeholder becomes the financed amount in currency
                        // format; a null amount removes the placeholder.
                        this.ELoanOfferText = GarnoVel.LoanTracker.i18n.LabelResources.ELoanOfferBanner.Replace("{amount}", App.Instance.ELoanOffer.AmountFinanced?.ToString("C2"));

                    }
                }
            }
        }

        /// <summary>
        /// Runs each time the page appears. After the popup check, it repeats the payoff rule from
        /// RefreshLoanInformation so a changed pending payment count is shown.
        /// </summary>
        public async Task RefreshOnAppearing()
        {
            await this.ShowStCardPopUp();

            this.CurrentPayoffAmount = (CurrentLoan.MaxPaymentAmount > 0 && App.Instance.PendingPaymentCount(CurrentLoan.LoanNumber) == 0) ? CurrentLoan.MaxPaymentAmount.ToString("C") : GarnoVel.LoanTracker.i18n.LabelResources.CallBranch;
        }

        /// <summary>
        /// Only messages with DisplayTypeId 1 are counted down. Each new count is sent to the
        /// server and stored on the matching App.Instance message, so a count of 1 becomes 0 and
        /// the message is filtered out on the next refresh.
        /// </summary>
        private async void UpdateMessageDisplayCount()
        {
            var displayactionMessages = this.Messages.Where(a => a.Model.DisplayTypeId == 1).ToList();

            foreach (var pm in displayactionMessages)
            {
                // Convert.ToInt32 turns a null count into 0, so a null count is sent as -1. A
                // count of 3 becomes 2.
                int displayCount = Convert.ToInt32(pm.Model.DisplayCount) - 1;
                await SecurityAPI.Instance.UpdateMessageDisplayCount(pm.Model.MessageUserId, displayCount);
                App.Instance.Messages.Where(p => p.MessageId == pm.Model.MessageId).FirstOrDefault().DisplayCount = displayCount;
            }
        }

        /// <summary>
        /// Returns null when the notifications service cannot be resolved or throws; the exception
        /// is logged, not rethrown.
        /// </summary>
        private bool? PushNotificationsEnabled()
        {
            bool? pushNotificationRegistration = null;
            try
            {
                pushNotificationRegistration = Xamarin.Forms.DependencyService.Get<INotificationsInterface>().registeredForNotifications();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, null);
            }
            return pushNotificationRegistration;
        }

        /// <summary>
        /// Any status without its own case, including unknown values, gets the Active text.
        /// </summary>
        private string GetStatusDescription(AccountStatus status)
        {
            switch (status)
            {
                case AccountStatus.Active:
                    return GarnoVel.LoanTracker.i18n.LabelResources.ActiveStatus;
                case AccountStatus.ChargedOff:
                    return GarnoVel.LoanTracker.i18n.LabelResources.ChargedOffStatus;
                case AccountStatus.Hardship:
                    return GarnoVel.LoanTracker.i18n.LabelResources.HardshipStatus;
                case AccountStatus.PaidOut:
                    return GarnoVel.LoanTracker.i18n.LabelResources.PaidOutStatus;
                case AccountStatus.Bankrupt:
                    return GarnoVel.LoanTracker.i18n.LabelResources.Bankrupt;
                default:
                    return GarnoVel.LoanTracker.i18n.LabelResources.ActiveStatus;
            }
        }

        /// <summary>
        /// On the root page, back opens or closes the menu and is consumed; on other pages the base
        /// handling applies.
        /// </summary>
        public override bool HandleBackPressed(Page page)
        {
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }
            return base.HandleBackPressed(page);
        }

        private async void OnSwitchLoan()
        {
            // Loan numbers are sorted as strings in descending order, not by numeric value.
            var loanOptions = App.Instance.LoanSummary.Select(x => x.LoanNumber).OrderByDescending(x => x).ToList();

            var acct = await DisplayActions("accounts","cancel",null,loanOptions.ToArray());
            // Cancelling, or any choice that matches no loan number, leaves the current loan
            // unchanged.
            var loanSummary = App.Instance.LoanSummary.FirstOrDefault(x => x.LoanNumber == acct);

            if (loanSummary != null)
            {
                // The new current loan and branch are set, then the branch details are fetched,
                // then the page is refreshed in switch mode so messages are filtered for this
                // loan.
                CurrentLoan = App.Instance.GetOrSetCurrentLoanAndMyBranch(loanSummary);
                await LoanInfoService.Instance.GetBranchInformation();
                this.RefreshLoanInformation(true);
            }
        }

        private async Task OnAccountDetail()
        {
            await Navigation.PushAsync(new AccountDetailViewModel(CurrentLoan), true);
        }

        /// <summary>
        /// Checks the payable amount and pending payments, then either pushes the hosted form-post
        /// page (Hpg) or runs the card flow: fetch saved card info, offer the saved card or a new
        /// card, get a form id, create a sale, and open the returned URL.
        /// </summary>
        private async void payNow(PayNow payNowType = PayNow.Default)
        {
            // Built from App.Instance.CurrentLoan; the pending payment checks below use the page's
            // CurrentLoan number.
            LoanViewModel loanView = LoanViewModel.SetCurrent(App.Instance.CurrentLoan);

            // A maximum payable amount of zero or less stops here with the
            // unable-to-accept-payment alert.
            if (loanView.AmountMaxDecimal <= 0)
            {
                await DisplayAlert(GarnoVel.LoanTracker.i18n.MessageResources.PaymentPendingError, GarnoVel.LoanTracker.i18n.MessageResources.UnableToAcceptPayment, GarnoVel.LoanTracker.i18n.ButtonResources.Ok, true);
                return;
            }

            if (App.Instance.PendingPaymentCount(CurrentLoan.LoanNumber) > 0)
            {
                // The "#.00#" format gives 12.5 as "12.50" and 0.5 as ".50", with no leading zero.
                string message = "You have total pending payment(s) of $" + App.Instance.PendingPaymentAmount(CurrentLoan.LoanNumber).ToString("#.00#") + ". Processing another payment at this time may cause overpayment. Do you want to continue?";
                var shouldContinue = await DisplayAlertPrompt("Warning: Payment Pending", message, GarnoVel.LoanTracker.i18n.ButtonResources.Continue, GarnoVel.LoanTracker.i18n.ButtonResources.Cancel);
                if (!shouldContinue)
                    return;
            }

            // The loading dialog is disposed when the block exits, including on every early return
            // below.
            using (UserDialogs.Instance.Loading(string.Empty, null, null, true))
            {
                // HPG payment process
                if (payNowType == PayNow.Hpg)
                {
                    // push nav directly to the form post
                    await Navigation.PushAsync(new FormPostViewModel(FormPostTargets.PayNow) { LoanSummaryModel = CurrentLoan }, true);
                }
                else // IPN payment process
                {
                    var response = await SecurityAPI.Instance.GetUserCardInfo();
                    UserCardInfoModel cardInfoModel;
                    // Without card info the flow cannot choose a payment method, so it alerts and
                    // stops.
                    if (response.Success)
                    {
                        cardInfoModel = response.Data;
                    }
                    else
                    {
                        await DisplayAlert(GarnoVel.LoanTracker.i18n.MessageResources.PayNow, GarnoVel.LoanTracker.i18n.MessageResources.PayNowNotAvailable, GarnoVel.LoanTracker.i18n.ButtonResources.Ok, true);
                        return;
                    }

                    string urlOut = string.Empty;
                    bool payTokenOption = false;

                    // If a card token exists, check if the user wants to use it or enter a new card
                    bool cardTokenExists = !string.IsNullOrEmpty(cardInfoModel.CardToken);
                    // With a saved card token the user chooses between that card and a new card.
                    // The card option's text is compared back to find which was picked.
                    if (cardTokenExists)
                    {
                        var actions = new List<string>();
                        var cardInfo = cardInfoModel.CardBrand + " ending in " + cardInfoModel.CardLast4;
                        actions.Add(cardInfo);
                        actions.Add("New Card");
                        var resultAction = await DisplayActions("Pay Now Options", "cancel", null, actions.ToArray());
                        // Cancel ends the flow. A null or empty result does not, and leads to the
                        // new-card path because payTokenOption stays false.
                        if (!string.IsNullOrEmpty(resultAction) && resultAction.Equals("cancel"))
                        {
                            return;
                        }

                        payTokenOption = !string.IsNullOrEmpty(resultAction) && resultAction.Equals(cardInfo);
                    }

                    // 1. Retrieve FormId from the checkout endpoint
                    var requestCheckOut = new CheckOutModel()
                    {
                        PaymentMethod = cardTokenExists && payTokenOption ? "card_token" : "card"
                    };
                    // The payment method sent here must match the sale call below: "card_token"
                    // goes with CardTokenSale and "card" with CardSale.
                    var responseCheckOut = await RepayAPI.Instance.GetFormId(requestCheckOut);
                    // If checkout fails no sale is made, urlOut stays empty, and control falls
                    // through to the unavailable alert.
                    if (responseCheckOut.Success)
                    {
                        // 2. Make sale 
                        if (cardTokenExists && payTokenOption)
                        {
                            var requestCardTokenSale = new CardTokenSaleModel()
                            {
                                LoanNumber = loanView.LoanNumber,
                                AccountId = loanView.AccountId,
                                Amount = loanView.Amount,
                                CustomerId = loanView.CustomerId,
                                CustomerName = loanView.CustomerName,
                                AmountMax = loanView.AmountMax,
                                AmountMin = loanView.AmountMin,
                                BranchId = loanView.BranchId,
                                FormId = responseCheckOut.Data.FormId,
                                CardToken = cardInfoModel.CardToken,
                                CardBrand = cardInfoModel.CardBrand,
                                CardLastFour = cardInfoModel.CardLast4,
                                Description = loanView.Description
                            };
                            var resultCardTokenSale = await RepayAPI.Instance.CardTokenSale(requestCardTokenSale);
                            urlOut = resultCardTokenSale.Data.Url;
                        }
                        else
                        {
                            var requestCardSale = new CardSaleModel()
                            {
                                LoanNumber = loanView.LoanNumber,
                                AccountId = loanView.AccountId,
                                Amount = loanView.Amount,
                                CustomerId = loanView.CustomerId,
                                CustomerName = loanView.CustomerName,
                                AmountMax = loanView.AmountMax,
                                AmountMin = loanView.AmountMin,
                                BranchId = loanView.BranchId,
                                FormId = responseCheckOut.Data.FormId,
                                Description = loanView.Description
                            };
                            var resultCardSale = await RepayAPI.Instance.CardSale(requestCardSale);
                            urlOut = resultCardSale.Data.Url;
                        }
                    }

                    // 3. Push nav to the web browser with the payment form URL.
                    if (!string.IsNullOrEmpty(urlOut))
                    {
                        await Navigation.PushAsync(new WebBrowserViewModel() { SourceUrl = urlOut, Title = GarnoVel.LoanTracker.i18n.LabelResources.PayNow, LoanSummaryModel = CurrentLoan }, true);
                    }
                    else
                    {
                        await DisplayAlert(GarnoVel.LoanTracker.i18n.MessageResources.PayNow, GarnoVel.LoanTracker.i18n.MessageResources.PayNowNotAvailable, GarnoVel.LoanTracker.i18n.ButtonResources.Ok, true);
                        await Navigation.PopAsync(true);
                    }
                }
            }
        }

        /// <summary>
        /// The phone number falls back from the branch in MyBranch, to the branch location, to a
        /// fixed number. The number is also sent as the analytics value.
        /// </summary>
        public static async void callToBranch(string forWhat)
        {
            var phoneNumber = App.Instance.MyBranch?.PhoneNumber ?? App.Instance.BranchLocation?.Phone ?? "555-555-0100"; // default branch number
            
            App.Instance.Analytics.SendEvent("CallToBranch", forWhat, "Message", phoneNumber);
            await PhoneDialerHelper.CallPhone(phoneNumber);
        }

        /// <summary>
        /// Always dials the same fixed number, whatever branch or loan is selected.
        /// </summary>
        private static async Task OnCallOffice()
        {
            await PhoneDialerHelper.CallPhone("555-555-0199");
        }

        #region Alert Banner and Messages

        /// <summary>
        /// Opens the banner message stored on App.Instance by RefreshLoanInformation, after logging
        /// a view event.
        /// </summary>
        private async void CallDetailBannerOffer()
        {
            Analytics.SendEvent("Message", "MessageBanner", "Message", "Viewed");

            await this.Navigation.PushAsync(new MessageDetailViewModel(App.Instance.BannerMessage, false), true);
        }

        /// <summary>
        /// Switches the app's menu page to the eLoan offer page instead of pushing onto this page's
        /// navigation stack.
        /// </summary>
        private void ELoanOfferTapCommand()
        {
            App.Instance.SetMenuPage(Pages.ELoanOffer);
        }

        /// <summary>
        /// Hides the message panel only until RefreshLoanInformation runs again and recomputes
        /// IsMessagesAvailable.
        /// </summary>
        private void CloseMessage()
        {
            this.IsMessagesAvailable = false;
        }

        /// <summary>
        /// Handler passed to every message view model built in RefreshLoanInformation. The tapped
        /// view model itself is pushed as the detail page, and any other sender is ignored.
        /// </summary>
        private async void OnMessageTapped(object sender, EventArgs args)
        {
            if (!(sender is MessageDetailViewModel viewModel))
            {
                return;
            }

            Analytics.SendEvent("Message", "MessagePopUp", "Message", "Viewed");

            await this.Navigation.PushAsync(viewModel, true);
        }

        /// <summary>
        /// True only when neither the message banner nor the eLoan banner is shown. The setter only
        /// raises a notification, and both banner setters notify it.
        /// </summary>
        public bool ShowDividerImage
        {
            get => !(isBannerAvailable || showELoanOfferBanner);
            set => raisePropertyChanged(nameof(ShowDividerImage));
        }

        #endregion

        #region eLoan Offer banner

        private bool showELoanOfferBanner;
        /// <summary>
        /// Also notifies ShowDividerImage, which depends on this field.
        /// </summary>
        public bool ShowELoanOfferBanner
        {
            get => showELoanOfferBanner;
            set
            {
                showELoanOfferBanner = value;
                raisePropertyChanged(nameof(ShowELoanOfferBanner));
                raisePropertyChanged(nameof(ShowDividerImage));
            }
        }

        public string ELoanOfferText
        {
            get { return GetProperty<string>(); }
            set
            {
                SetProperty(value);
                raisePropertyChanged(nameof(ELoanOfferText));
            }
        }
        #endregion
    }
}

/*
 * Backs the account summary screen for one loan taken from App.Instance.LoanSummary. The
 * constructor picks the last viewed loan if it can still be found, or else the first one. It then
 * calls RefreshLoanInformation, which copies the loan into bindable properties, filters the app's
 * messages and banner, and lowers message display counts. Commands switch loans (refreshing with
 * account-filtered messages and saving the choice), run the pay-now flow, dial the branch, or open
 * detail pages. CurrentLoan is shared state: IsPastDue, IsPayNowValid and most handlers read it
 * directly.
 */
using System;
using Core;
using GarnoVel.i18n;
using GarnoVel.Models;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using GarnoVel.Helpers;

namespace GarnoVel.ViewModels
{
	public class MyAccountViewModel: CoreViewModel
	{
		/// <summary>
		/// A public field with no change notification. Computed properties and commands read it
		/// directly, so it must be assigned before RefreshLoanInformation runs or any binding reads
		/// them.
		/// </summary>
		public LoanSummaryModel CurrentLoan;
		string loanNumber;
		decimal nextPaymentAmount;
		string nextDueDate;
		decimal remainingLoanBalance;
		string currentPayoffAmount;
		decimal lastPaymentAmount;
	    decimal pastDueAmount;
		DateTime lastPaymentDate;
		string renewalAmount;
		string accountStatusDescription;
		bool isPayNowVisible;
		bool isCallToPayVisbile;
		bool isActiveAccount;
		bool hasRenewalAmt;
		bool isBannerAvailable;
		bool isMessagesAvailable;
		List<MessageDetailViewModel> messages;
		/// <summary>
		/// How many trailing characters of the loan number are shown; 0 turns the shortening off in
		/// RefreshLoanInformation.
		/// </summary>
		private static int DisplayLastN = 6;

		public string LoanNumber { 
			get {
				return loanNumber;
			} 
			set {
				loanNumber = value;
				raisePropertyChanged ("LoanNumber");
			}
		}

		public decimal NextPaymentAmount { 
			get { 
				return nextPaymentAmount; 
			} 
			set {
				nextPaymentAmount = value;
				raisePropertyChanged ("NextPaymentAmount");
			} 
		}

		public string NextDueDate { 
			get {
				return nextDueDate; 
			} 
			set {
				nextDueDate = value;
				raisePropertyChanged ("NextDueDate");
			}
		}

		public decimal RemainingLoanBalance { 
			get { 
				return remainingLoanBalance; 
			} 
			set {
				remainingLoanBalance = value;
				raisePropertyChanged ("RemainingLoanBalance");
			}
		}

		public string CurrentPayoffAmount { 
			get {
				return currentPayoffAmount; 
			} 
			set {
				currentPayoffAmount = value;
				raisePropertyChanged ("CurrentPayoffAmount");
			}
		}

		/// <summary>
		/// Also raises LastPaymentAmountDescription, because that text is derived from this value.
		/// </summary>
		public decimal LastPaymentAmount { 
			get { 
				return lastPaymentAmount; 
			} 
			set {
				lastPaymentAmount = value;
				raisePropertyChanged ("LastPaymentAmount");
				raisePropertyChanged ("LastPaymentAmountDescription");
			}
		}

	    public decimal PastDueAmount
	    {
	        get { return pastDueAmount; }
	        set
	        {
                pastDueAmount = value;
                raisePropertyChanged("PastDueAmount");
                raisePropertyChanged("IsPastDue");
            }
	    }

	    /// <summary>
	    /// Computed from CurrentLoan, not from the pastDueAmount field. A null past-due amount
	    /// counts as 0, so it gives false.
	    /// </summary>
	    public bool IsPastDue
	    {
	        get { return CurrentLoan.PastDueAmount.GetValueOrDefault() > 0; }
    }

		/// <summary>
		/// A zero amount shows the localized NotAvailable text. Any other amount is formatted as
		/// currency for the current culture, for example 125.5 as $125.50 under en-US.
		/// </summary>
		public string LastPaymentAmountDescription { 
			get { 
				return lastPaymentAmount == 0 ? L ("NotAvailable") : lastPaymentAmount.ToString ("C"); 
			} 
			set {
				raisePropertyChanged ("LastPaymentAmountDescription");
			}
		}

		public DateTime LastPaymentDate { 
			get { 
				return lastPaymentDate; 
			} 
			set {
				lastPaymentDate = value;
				raisePropertyChanged ("LastPaymentDate");
				raisePropertyChanged ("LastPaymentDateDescription");
			}
		}

		/// <summary>
		/// Dates before 1901, including the default DateTime of year 1, are treated as no payment
		/// recorded. Other dates use the culture's short date pattern.
		/// </summary>
		public string LastPaymentDateDescription { 
			get { 
				return lastPaymentDate.Year < 1901 ? L ("NotAvailable") : lastPaymentDate.ToString ("d"); 
			} 
		}

		public string RenewalAmount { 
			get {
				return renewalAmount; 
			} 
			set {
				renewalAmount = value;
				raisePropertyChanged ("RenewalAmount");
			}
		}

		public string AccountStatusDescription { 
			get {
				return accountStatusDescription; 
			} 
			set {
				accountStatusDescription = value;
				raisePropertyChanged ("AccountStatusDescription");
			}
		}

		public bool IsPayNowVisible {
			get {
				return isPayNowVisible;
			}
			set {
				isPayNowVisible = value;
				raisePropertyChanged ("IsPayNowVisible");
			}
		}

		public bool IsCallToPayVisible {
			get {
				return isCallToPayVisbile;
			}
			set {
				isCallToPayVisbile = value;
				raisePropertyChanged ("IsCallToPayVisible");
			}
		}

		/// <summary>
		/// The inverse of IsActiveAccount; the IsActiveAccount setter raises its change.
		/// </summary>
		public bool IsNotActiveAccount { 
			get { 
				return !IsActiveAccount; 
			} 
		}

		public bool IsActiveAccount { 
			get {
				return isActiveAccount; 
			} 
			set {
				isActiveAccount = value;
				raisePropertyChanged ("IsActiveAccount");
				raisePropertyChanged ("IsNotActiveAccount");
				raisePropertyChanged ("IsPayNowValid");
			}
		}

		public bool HasRenewalAmt { 
			get {
				return hasRenewalAmt; 
			} 
			set {
				hasRenewalAmt = value; 
				raisePropertyChanged ("HasRenewalAmt");
			}
		}

		public bool IsBannerAvailable { 
			get {
				return isBannerAvailable; 
			} 
			set {
				isBannerAvailable = value; 
				raisePropertyChanged ("IsBannerAvailable");
			}
		}

		public bool IsMessagesAvailable { 
			get {
				return isMessagesAvailable; 
			} 
			set {
				isMessagesAvailable = value; 
				raisePropertyChanged ("IsMessagesAvailable");
			}
		}

	    /// <summary>
	    /// Read from CurrentLoan: true only when a positive payment is allowed and the account is
	    /// not locked. Its change is raised by the IsActiveAccount setter, which
	    /// RefreshLoanInformation runs for each loan.
	    /// </summary>
	    public bool IsPayNowValid
	    {
	        get { return CurrentLoan.MaxPaymentAmount > 0 && !CurrentLoan.IsAccountLocked; }
	    }

	    public List<MessageDetailViewModel> Messages
		{
			get
			{
				return messages;
			}
			set
			{
				messages = value;
				// A null assignment becomes an empty list, so ListHeight and the Count calls after
				// a refresh never see null.
				if (messages == null)
					messages = new List<MessageDetailViewModel> ();
				raisePropertyChanged ("Messages");
				OnPropertyChanged ("ListHeight");
			}
		}

		/// <summary>
		/// Gives 60 units per message, capped at 180 from three messages on: 2 messages give 120, 5
		/// give 180. It depends on Messages having been set, which the constructor does through
		/// RefreshLoanInformation.
		/// </summary>
		public int ListHeight { 
			get { 
				var count = messages.Count();
				if (count >= 3)
				{
					return 180;
				}
				else
				{
					return count * 60;
				}
			} 
		}

		public string WelcomeMessage {
			get;
			set;
		}

		public ICommand AccountDetailCommand
		{
			get
			{
				return GetCommand (OnAccountDetail);
			}
		}

		/// <summary>
		/// The call-to-pay and call-to-branch commands differ only in the label that callToBranch
		/// sends with its analytics event.
		/// </summary>
		public ICommand CallToPayCommand
		{
			get
			{
				return GetCommand (() => callToBranch ("Payment"));
			}
		}

		public ICommand PayNowCommand
		{
			get
			{
				return GetCommand (payNow);
			}
		}

		public ICommand CallToBranchCommand
		{
			get
			{
				return GetCommand(() => callToBranch("Other"));
			}
		}

		public ICommand SwitchLoanCommand {
			get {
				return GetCommand (switchLoan);
			}
		}

		public ICommand BannerOfferCommand {
			get {
				return GetCommand (CallDetailBannerOffer);
			}
		}

		public ICommand CloseCommand {
			get {
				return GetCommand (CloseMessage);
			}
		}
		/// <summary>
		/// Starts with the first loan, then prefers the loan number saved under LastViewedAccount
		/// by switchLoan if that loan is still in LoanSummary. LoanSummary must hold at least one
		/// loan, because First throws when it is empty.
		/// </summary>
		public MyAccountViewModel ()
		{
			Title = TitleResources.MyAccount;
			WelcomeMessage = string.Format (LabelResources.WelcomeMessageFormat, App.Instance.UserInformation.FirstName);
			CurrentLoan = App.Instance.LoanSummary.First ();
			var lastAccount = App.Instance.PropertyStore.GetString ("LastViewedAccount");
			if (!string.IsNullOrWhiteSpace (lastAccount)) {
				LoanSummaryModel temp = App.Instance.LoanSummary.FirstOrDefault (x => x.LoanNumber == lastAccount);
				if (temp != null) {				
					CurrentLoan = temp;
				}
			}

			// isSwitchLoan is left false here, so messages and the banner are not filtered by
			// account on first load.
			RefreshLoanInformation ();


		}

		/// <summary>
		/// Copies CurrentLoan into the bindable properties and rebuilds the message list and
		/// banner. With isSwitchLoan false, every after-login message with a display count left is
		/// kept. With true, only messages whose account id (compared as text) and branch id match
		/// the current loan are kept.
		/// </summary>
		void RefreshLoanInformation(bool isSwitchLoan = false)

		{
			var l = CurrentLoan.LoanNumber.Length;
			var loanNumber = CurrentLoan.LoanNumber;
			// Shortens only when the number is more than three characters longer than
			// DisplayLastN. A 12-character number (12 - 3 = 9 > 6) shows its last 6; a 9-character
			// one (9 - 3 = 6, not greater than 6) is shown whole.
			if (l-3 > DisplayLastN && DisplayLastN != 0)
			{
				loanNumber = CurrentLoan.LoanNumber.Substring (l - DisplayLastN);
			}
		    LoanNumber = string.Format(LabelResources.LoanNumberFormat, loanNumber);
		    PastDueAmount = CurrentLoan.PastDueAmount.GetValueOrDefault();
			NextPaymentAmount = CurrentLoan.NextPaymentAmount;
		    // A past-due loan shows the DueNow label in place of its next payment date.
		    NextDueDate = IsPastDue ? LabelResources.DueNow : DateTimeFormatHelper.GetDesc(CurrentLoan.NextPaymentDate);
			RemainingLoanBalance = CurrentLoan.Balance;
            // Shows the call-branch text when the loan allows no positive payment or when any
            // payment is pending for it. Otherwise it shows the maximum payment amount as
            // currency. RefreshOnAppearing repeats the same rule.
            CurrentPayoffAmount = CurrentLoan.MaxPaymentAmount <= 0 ||
                                  !App.Instance.PendingPaymentCount(CurrentLoan.LoanNumber).Equals(0)
                                      ? LabelResources.CallBranch
                                      : CurrentLoan.MaxPaymentAmount.ToString("C");
			LastPaymentAmount = CurrentLoan.LastPaymentAmount;
			LastPaymentDate = CurrentLoan.LastPaymentDate;
			AccountStatusDescription = GetStatusDescription (CurrentLoan.Status);
			IsActiveAccount = CurrentLoan.Status == AccountStatus.Active;
			// Pay Now appears only for an active loan at a branch whose MobilePmtYn flag is
			// exactly "Y". Call-to-pay is shown in every other case.
			IsPayNowVisible = IsActiveAccount && App.Instance.MyBranch.MobilePmtYn == "Y";
			IsCallToPayVisible = !IsPayNowVisible;

			if (!isSwitchLoan) {
				// A null DisplayCount counts as 1, so such messages are shown; a count of 0 or
				// below hides them. If App.Instance.Messages is null, the query yields null and
				// the Messages setter puts an empty list in its place.
				Messages = App.Instance.Messages?
				.Where (s => s.DisplayAfterLogin == true && (s.DisplayCount ?? 1) > 0)
				.Select (n => new MessageDetailViewModel (n, OnMessageTapped)).ToList ();

				// The first banner message, or null. It is stored on App.Instance so that
				// CallDetailBannerOffer can open it later.
				App.Instance.BannerMessage = App.Instance.Messages?.Where (s => s.DisplayinBanner == true)
				.FirstOrDefault ();
			} else {
				Messages = App.Instance.Messages?
				.Where (s => s.DisplayAfterLogin == true && Convert.ToString (s.AccountId) == CurrentLoan.AccountId && s.BranchId == CurrentLoan.BranchId && (s.DisplayCount ?? 1) > 0)
				.Select (n => new MessageDetailViewModel (n, OnMessageTapped)).ToList ();

				App.Instance.BannerMessage = App.Instance.Messages?.Where (s => s.DisplayinBanner == true && Convert.ToString (s.AccountId) == CurrentLoan.AccountId && s.BranchId == CurrentLoan.BranchId)
				.FirstOrDefault ();
			}

			IsMessagesAvailable = (Messages?.Count () > 0) ? true : false;

			IsBannerAvailable = (App.Instance.BannerMessage == null) ? false : true;

			// Counts are lowered only when messages are shown. UpdateMessageDisplayCount is async
			// void and is not awaited, so the refresh returns before its server calls finish.
			if (IsMessagesAvailable)
				UpdateMessageDisplayCount ();
		}

		/// <summary>
		/// Recomputes only the payoff text, with the same rule as RefreshLoanInformation, so it
		/// picks up pending payments counted since the last refresh.
		/// </summary>
		public void RefreshOnAppearing()
		{
            CurrentPayoffAmount = CurrentLoan.MaxPaymentAmount <= 0 ||
                                  !App.Instance.PendingPaymentCount(CurrentLoan.LoanNumber).Equals(0)
                                      ? LabelResources.CallBranch
                                      : CurrentLoan.MaxPaymentAmount.ToString("C");
		}

		/// <summary>
		/// For each shown message with DisplayTypeId 1, sends one less than its current count to
		/// the server and writes that count back to the matching App.Instance message. A count of 1
		/// becomes 0, so the message is filtered out on the next refresh. A null count converts to
		/// 0 and is sent as -1.
		/// </summary>
		async void UpdateMessageDisplayCount()
		{
			var alertMessages = Messages.Where (a => a.Model.DisplayTypeId == 1).ToList ();
			foreach (var message in alertMessages) {
				var count = Convert.ToInt32 (message.Model.DisplayCount) - 1;	
				// Each update is awaited in turn, so the server calls run one after another.
				await SecurityAPI.Instance.UpdateMessageDisplayCount (message.Model.MessageUserId, count);
				App.Instance.Messages.Where (p => p.MessageId == message.Model.MessageId).FirstOrDefault ().DisplayCount = count;
			}
		}

		/// <summary>
		/// Maps the four named statuses to their labels; any other value falls back to the active
		/// label.
		/// </summary>
		string GetStatusDescription(AccountStatus status)
		{
			switch (status) {
			case AccountStatus.Active:
				return LabelResources.ActiveStatus;
			case AccountStatus.ChargedOff:
				return LabelResources.ChargedOffStatus;
			case AccountStatus.Hardship:
				return LabelResources.HardshipStatus;
			case AccountStatus.PaidOut:
				return LabelResources.PaidOutStatus;
			default:
				return LabelResources.ActiveStatus;
			}
		}

		public override bool HandleBackPressed (Page page)
		{
			// On the root page, back toggles the menu and reports the press as handled. Elsewhere
			// the base handling applies.
			if (IsRoot) {
				App.Instance.ToggleMenu ();
				return true;
			}

			return base.HandleBackPressed (page);
		}

		/// <summary>
		/// Lists every loan number in descending text order (so "9" sorts before "10"), with the
		/// current one relabelled with a localized "current" suffix. Picking that relabelled entry,
		/// cancel, or nothing matches no loan and changes nothing. Picking another loan refreshes
		/// with account-filtered messages and saves it for the next construction.
		/// </summary>
		async void switchLoan()
		{
			var current = $"{CurrentLoan.LoanNumber} ({L ("current")})";
			var options = App.Instance.LoanSummary
				.Select (x => x.LoanNumber)
				.OrderByDescending (x => x)
				.ToList ();
			var index = options.IndexOf (CurrentLoan.LoanNumber);
			options [index] = current;
			var acct = await DisplayActions ("accounts", "cancel", null, options.ToArray ());
		
			var item =  App.Instance.LoanSummary.FirstOrDefault (x => x.LoanNumber == acct);
			if (item != null) {
				CurrentLoan = item;
				RefreshLoanInformation (true);
				App.Instance.PropertyStore.Save ("LastViewedAccount", CurrentLoan.LoanNumber);
			}
		}

		async void OnAccountDetail () {
			await Navigation.PushAsync<AccountDetailViewModel> (new AccountDetailViewModel (CurrentLoan));
		}

		/// <summary>
		/// Warns when payments are pending and lets the user back out. It then fetches saved card
		/// info, offers the saved card or a new card, gets a form id for the chosen method, creates
		/// a sale, and opens its URL in a web page. A missing form id or URL shows a not-available
		/// alert and pops the page.
		/// </summary>
		async void payNow() {
			if (App.Instance.PendingPaymentCount (CurrentLoan.LoanNumber) > 0) {
				// The "#.00#" format always gives at least two decimals and drops a leading zero:
				// 50 becomes 50.00 and 0.5 becomes .50.
				var message = string.Format ("You have total pending payment(s) of ${0}. Processing another payment at this time may cause overpayment. Do you want to continue?", App.Instance.PendingPaymentAmount(CurrentLoan.LoanNumber).ToString("#.00#"));
				var result = await DisplayAlertPrompt ("Warning: Payment Pending", message, ButtonResources.Continue, ButtonResources.Cancel);

				if (!result) 
					return;
			}
		
			// The loading dialog stays up until the using block ends, including on the early
			// returns below.
			using (UserDialogs.Instance.Loading (MessageResources.LoadingInformation, null, null, true)) 
            {
                var userCardInformationResponse = await SecurityAPI.Instance.GetUserCardInfo();
                UserCardInfoModel userCardInfoModel = null;
                // A failed card lookup leaves the model null, which is then treated as having no
                // saved card.
                if (userCardInformationResponse.Success)
                {
                   userCardInfoModel = userCardInformationResponse.Data;
                }

                var url = string.Empty;
			    var payTokenOption = false;
                var cardTokenExists = !string.IsNullOrEmpty(userCardInfoModel?.CardToken);
                if (cardTokenExists)
                {
                    //Construct options
			        var choices = new List<string>();
		            var cardInfo = userCardInfoModel.CardBrand + " ending in " +userCardInfoModel.CardLast4;
                    choices.Add(cardInfo);
                    choices.Add("New Card");
                    var option = await DisplayActions("Pay Now Options", "cancel", null, choices.ToArray());
                    // Cancel ends the flow. An empty result falls through with payTokenOption
                    // false, which means a new-card payment.
                    if (!string.IsNullOrEmpty(option) && option.Equals("cancel"))
                        return;
                    payTokenOption = !string.IsNullOrEmpty(option) && option.Equals(cardInfo);
                }
			
                var defaultRepayAmount = string.Empty;
			    // Pre-fills the amount with the past-due amount when there is one, otherwise with
			    // the next scheduled payment.
			    if(CurrentLoan.PastDueAmount != null && CurrentLoan.PastDueAmount > 0)
		            defaultRepayAmount = CurrentLoan.PastDueAmount.Value.ToString("#.00#");
			    else
			        defaultRepayAmount = CurrentLoan.NextPaymentAmount.ToString("#.00#");
			
		        // card_token is requested only when a saved card exists and the user picked it.
		        var model = new RepayAPI.CheckOutModel {
                PaymentMethod = cardTokenExists && payTokenOption ? "card_token" : "card"
                };
                var formResponse = await RepayAPI.Instance.GetFormId(model);
                if (formResponse.Data == null)
                {
                    await DisplayAlert(MessageResources.PayNow, MessageResources.PayNowNotAvailable, ButtonResources.Ok);
                    await Navigation.PopAsync ();
                    return;
                }
			
                // Pending payments lower the allowed maximum: a 500 maximum with 120 pending gives
                // AmountMax 380.00, while the minimum stays fixed at 0.01.
                var pendingAmount = App.Instance.PendingPaymentAmount(CurrentLoan.LoanNumber);
                if (cardTokenExists && payTokenOption)
                {
                    var cardTokenSaleModel = new RepayAPI.CardTokenSaleModel
                    {
                        LoanNumber = CurrentLoan.LoanNumber,
                        AccountId = CurrentLoan.AccountId,
                        Amount = defaultRepayAmount,
                        CustomerId = App.Instance.UserInformation.PersonId,
                        CustomerName = string.Format("{0} {1}", App.Instance.UserInformation.FirstName, App.Instance.UserInformation.LastName),
                        AmountMax = (CurrentLoan.MaxPaymentAmount - pendingAmount).ToString("#.00#"),
                        AmountMin = "0.01",
                        BranchId = CurrentLoan.BranchId,
                        FormId = formResponse.Data.FormId,
                        CardToken = userCardInfoModel.CardToken,
                        CardBrand = userCardInfoModel.CardBrand,
                        CardLastFour = userCardInfoModel.CardLast4,
                        Description = string.Format("SELRINIA-{0}-{1}-LOAN-{1}{2}", App.Instance.MyBranch?.State, CurrentLoan.BranchId, CurrentLoan.LoanNumber)
                    };
                    url = (await RepayAPI.Instance.CardTokenSale(cardTokenSaleModel)).Data.Url;
                }
                else
                {
                    var cardSaleModel = new RepayAPI.CardSaleModel
                    {
                        LoanNumber = CurrentLoan.LoanNumber,
                        AccountId = CurrentLoan.AccountId,
                        Amount = defaultRepayAmount,
                        CustomerId = App.Instance.UserInformation.PersonId,
                        CustomerName = string.Format("{0} {1}", App.Instance.UserInformation.FirstName, App.Instance.UserInformation.LastName),
                        AmountMax = (CurrentLoan.MaxPaymentAmount - pendingAmount).ToString("#.00#"),
                        AmountMin = "0.01",
                        BranchId = CurrentLoan.BranchId,
                        FormId = formResponse.Data.FormId,
                        Description = string.Format("SELRINIA-{0}-{1}-LOAN-{1}{2}", App.Instance.MyBranch?.State, CurrentLoan.BranchId, CurrentLoan.LoanNumber)
                    };
                    url = (await RepayAPI.Instance.CardSale(cardSaleModel)).Data.Url;
                }

                // An empty URL is handled the same way as a missing form id.
                if (!string.IsNullOrEmpty(url))
                {
                    await Navigation.PushAsync<WebBrowserViewModel>(new WebBrowserViewModel
                    {
                        SourceUrl = url,
                        Title = LabelResources.PayNow,
                        LoanSummaryModel = CurrentLoan
                    });
                }
                else
                {
                    await DisplayAlert(MessageResources.PayNow, MessageResources.PayNowNotAvailable, ButtonResources.Ok);
                    await Navigation.PopAsync ();               
                }
			}
		}

		/// <summary>
		/// Static, so it needs no instance. It uses the user's branch phone, then the branch
		/// location phone, then a fixed fallback number; forWhat only labels the analytics event.
		/// </summary>
		public static async void callToBranch(string forWhat)
		{
			var phone = App.Instance.MyBranch?.PhoneNumber ?? App.Instance.BranchLocation?.Phone ?? "555-010-0199";
			App.Instance.Analytics.SendEvent (Constants.Category_CallToBranch, forWhat, phone);
			await PhoneDialerHelper.CallPhone(phone);
		}

		/// <summary>
		/// Logs a banner view, then opens App.Instance.BannerMessage as set by the last refresh.
		/// </summary>
		async void CallDetailBannerOffer () {

			Analytics.SendEvent (Constants.Category_Message, Constants.Message_Banner, Constants.Viewed);
			await Navigation.PushAsync<MessageDetailViewModel> (new MessageDetailViewModel (App.Instance.BannerMessage, false));
		}

		/// <summary>
		/// Only hides the list: Messages and the display counts are unchanged, and the next refresh
		/// sets the flag again.
		/// </summary>
		void CloseMessage()
		{
			IsMessagesAvailable = false;
		}

		/// <summary>
		/// The tap handler given to each MessageDetailViewModel in RefreshLoanInformation. The
		/// sender is that view model, and it is pushed as the detail page itself.
		/// </summary>
		async void OnMessageTapped(object sender, EventArgs args)
		{
			var viewModel = sender as MessageDetailViewModel;
			if (viewModel == null)
				return;
			Analytics.SendEvent (Constants.Category_Message, Constants.Message_Popup, Constants.Viewed);
			await Navigation.PushAsync<MessageDetailViewModel> (viewModel);
		}
	}
}

/*
 * Backs an in-app browser page that can finish a loan payment. The view calls PageLoading and
 * PageLoadComplete to show and hide one spinner, and sets PaymentSuccess when a payment goes
 * through. The hardware back button and BackCommand both lead to OnBack through EnsureSingle.
 * After a payment, OnBack refreshes the cached payment history and may open an after-payment
 * message instead of leaving the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class BrowserBaseViewModel : CoreViewModel
    {
        /// <summary>
        /// Created once in the constructor, so PageLoading and PageLoadComplete always show and
        /// hide this same dialog.
        /// </summary>
        IProgressDialog _spinner;

        public string SourceUrl { get; set; }

        public LoanSummaryModel LoanSummaryModel { get; set; }

        public bool PaymentSuccess { get; set; }

        public ICommand BackCommand
        {
            get
            {
                return GetCommand(() =>
                {
                    EnsureSingle(OnBack);
                });
            }
        }

        public BrowserBaseViewModel()
        {
            _spinner = UserDialogs.Instance.Loading();
        }

        public void SetPaymentSuccess(bool paymentSuccess)
        {
            PaymentSuccess = paymentSuccess;
        }

        public override bool HandleBackPressed(Page page)
        {
            // Hardware back runs the same command as the on-screen button, so both paths share
            // OnBack; the base handler is never called.
            BackCommand.Execute(null);
            return true;
        }

        public void PageLoading()
        {
            _spinner.Show();
        }

        public void PageLoadComplete()
        {
            _spinner.Hide();
        }

        async Task OnBack()
        {
            // Only a payment with a known loan summary takes this path. The flag is cleared first,
            // so a second back press skips the refresh and just navigates.
            if (PaymentSuccess && LoanSummaryModel != null)
            {
                // The using closes this loading dialog when the block ends, including on the early
                // return after the message page is pushed.
                using (var _ = UserDialogs.Instance.Loading())
                {
                    SetPaymentSuccess(false);

                    var afterPaymentMessage = await EvaluateMessageAndGetPaymentHistory();

                    if (afterPaymentMessage != null)
                    {
                        Analytics.SendEvent("Message", "After Payment", "Message", "Viewed");
                        await Navigation.PushAsync<MessageDetailViewModel>(new MessageDetailViewModel(afterPaymentMessage, true));
                        // Returning here leaves the browser page on the stack under the message
                        // page.
                        return;
                    }
                }
            }

            if (IsRoot)
            {
                App.Instance.ToggleMenu();
            }
            else
            {
                await Navigation.PopAsync(true);
            }
        }

        /// <summary>
        /// Starts both requests together, so the wait is the longer of the two. A successful
        /// history result replaces the cached payments for this loan number only: its old entries
        /// are removed and the server list is appended, leaving other loans untouched. The result
        /// is the first returned message, or null when the message call fails or returns an empty
        /// list.
        /// </summary>
        async Task<MessageModel> EvaluateMessageAndGetPaymentHistory()
        {
            var paymentHistoryTask = SecurityAPI.Instance.GetPaymentHistory(LoanSummaryModel.AccountId);
            var messageTask = SecurityAPI.Instance.GetAfterPaymentMessage(LoanSummaryModel);

            await Task.WhenAll(paymentHistoryTask, messageTask);

            if (paymentHistoryTask.Result.Success)
            {
                App.Instance.Payments.RemoveAll(p => p.LoanNumber == LoanSummaryModel.LoanNumber);
                App.Instance.Payments.AddRange(paymentHistoryTask.Result.Data);
            }

            if (messageTask.Result.Success)
            {
                var message = messageTask.Result.Data.FirstOrDefault();

                // Only a banner already showing the same message user is replaced with the fresh
                // copy; no new banner is set here.
                if (message != null && App.Instance.BannerMessage?.MessageUserId == message.MessageUserId)
                {
                    App.Instance.BannerMessage = message;
                }

                return message;
            }

            return null;
        }
    }
}

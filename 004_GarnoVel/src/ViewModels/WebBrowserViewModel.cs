/*
 * Browser screen model that carries the address to show and, optionally, a loan summary. With a
 * loan set, back triggers a server check for a post-payment message, refreshing that loan's cached
 * payments on the way, and opens the message modally if one exists.
 */
using System.Linq;
using System.Threading.Tasks;
using GarnoVel.Models;
using Xamarin.Forms;

namespace GarnoVel.ViewModels
{
    public class WebBrowserViewModel : Core.CoreViewModel
    {
        public string SourceUrl { get; set; }
        public string PageTitle { get; set; }
        public LoanSummaryModel LoanSummaryModel { get; set; }

        public override bool HandleBackPressed(Page page)
        {
            if (LoanSummaryModel != null)
            {
                var task = Task.Run(() => EvaluateMessage(page));
                // Blocks the back handler until the fetch finishes, because the result decides
                // whether back is handled.
                task.Wait();

                if (task.Result != null)
                {
                    Analytics.SendEvent(Constants.Category_Message, Constants.Message_AfterPayment, Constants.Viewed);
                    Navigation.PushAsync<MessageDetailViewModel>(new MessageDetailViewModel(task.Result, true), isModal: true);
                }

                // Without a message, back is reported as unhandled, which lets the default back
                // behaviour run.
                return task.Result != null;
            }
            return base.HandleBackPressed(page);
        }

        private async Task<MessageModel> EvaluateMessage(Page page)
        {
            var paymentHistory = SecurityAPI.Instance.GetPaymentHistory(LoanSummaryModel.AccountId);
            var messages = SecurityAPI.Instance.GetAfterPaymentMessage(LoanSummaryModel);

            await Task.WhenAll(paymentHistory, messages);

            if (paymentHistory.Result.Success)
            {
                // Replaces only this loan's entries and leaves other loans' payments in place.
                App.Instance.Payments.RemoveAll(P => P.LoanNumber == LoanSummaryModel.LoanNumber);
                App.Instance.Payments.AddRange(paymentHistory.Result.Data);
            }

            if (messages.Result.Success)
            {
                return messages.Result.Data.FirstOrDefault();
            }

            return null;
        }
    }
}

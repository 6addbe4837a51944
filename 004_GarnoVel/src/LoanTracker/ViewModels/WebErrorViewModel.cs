/*
 * Error page view model that shows the app version and offers a call to the configured support
 * number.
 */
using GarnoVel.Helpers;
using System.Windows.Input;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class WebErrorViewModel : Core.CoreViewModel
    {
        public WebErrorViewModel()
        {
            Title = "Oops!!!";
            AppVersion = Core.AppVersion.GetVersion();
        }

        public string AppVersion { get; private set; }

        public ICommand CallToBranchCommand => GetCommand(() => CallToBranch("Other"));
        private async void CallToBranch(string forWhat)
        {
            var supportPhoneNumber = App.Instance.AppConfig.SupportPhoneNumber;
            // Logs an analytics event with the reason and the number before dialing.
            Analytics.SendEvent("WebErrorCallToBranch", forWhat, "Message", supportPhoneNumber);
            await PhoneDialerHelper.CallPhone(supportPhoneNumber);
        }
    }
}

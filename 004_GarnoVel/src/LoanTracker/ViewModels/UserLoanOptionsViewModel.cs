/*
 * Landing page for a signed-in user with no linked loan. It shows a welcome message and an image
 * from the app features, and offers commands to apply online, find a branch, link an existing loan
 * or view pending applications. When the page initialises, it sends the device's details to the
 * server.
 */
using GarnoVel.Helpers;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class UserLoanOptionsViewModel : Core.CoreViewModel
    {
        public string WelcomeMessage { get; set; }
        public string OnlineLoanApplicationUrl { get; set; }
        public string ImageSource { get; set; }

        private readonly Core.Services.IDeviceInformation deviceInformation = DependencyService.Get<Core.Services.IDeviceInformation>();


        public UserLoanOptionsViewModel()
        {
            Title = TitleResources.MyAccount;
            WelcomeMessage = string.Format(LabelResources.WelcomeMessageFormat, App.Instance.Identity.UserName);
            OnlineLoanApplicationUrl = App.Instance.AppFeatures.LoginWithoutLoanFeature.OnlineLoanApplicationUrl;
            ImageSource = App.Instance.AppFeatures.LoginWithoutLoanFeature.LandingPageImageUrl;
        }

        /// <summary>
        /// Because the method is async void, InitPage's caller cannot await the upload, so the page
        /// does not wait for it.
        /// </summary>
        public override async void InitPage()
        {
            base.InitPage();
            var model = new Models.UserDeviceInfo
            {
                DeviceType = Device.Idiom.ToString(),
                DeviceOs = Device.RuntimePlatform,
                AppVersion = Core.AppVersion.GetVersion(),
                OsVersion = deviceInformation.GetOsVersion(),
                DeviceName = deviceInformation.GetDeviceName()
            };
            await SecurityAPI.Instance.PostAfterLoginUpdateClientInfoAsync(model);
        }

        public override bool HandleBackPressed(Page page)
        {
            // On the root page, back calls ToggleMenu and returns true, so the press goes no
            // further; on other pages the base handling applies.
            if(IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }
            return base.HandleBackPressed(page);
        }

        /// <summary>
        /// Each command runs its handler through EnsureSingle.
        /// </summary>
        public ICommand ApplyForLoanCommand => GetCommand(() =>
        {
            EnsureSingle(OnApplyForLoan);
        });
        public ICommand FindBranchCommand => GetCommand(() =>
        {
            EnsureSingle(OnFindBranch);
        });
        public ICommand LinkExistingLoanCommand => GetCommand(() =>
        {
            EnsureSingle(OnLinkExistingLoan);
        });
        public ICommand ViewPendingApplications => GetCommand(() =>
        {
            EnsureSingle(OnViewPendingApplications);
        });

        private async Task OnApplyForLoan()
        {
            // new Uri needs a valid absolute URL string, so OnlineLoanApplicationUrl must be set
            // before this runs; a null or relative string throws.
            await Xamarin.Essentials.Launcher.OpenAsync(new Uri(OnlineLoanApplicationUrl));
        }

        private async Task OnFindBranch()
        {
            // The find-branch page is pushed with true as the second argument, while the other two
            // pages use false.
            await Navigation.PushAsync<FindABranchViewModel>(new FindABranchViewModel(), true);
        }

        private async Task OnLinkExistingLoan()
        {
            await Navigation.PushAsync<AssociateLoanMessageViewModel>(new AssociateLoanMessageViewModel(), false);
        }


        private async Task OnViewPendingApplications()
        {
            await Navigation.PushAsync<PendingApplicationsViewModel>(new PendingApplicationsViewModel(), false);
        }
    }
}

/*
 * Shows the stored text alert settings for a loan and offers two actions: editing them on the
 * setup page and opening the consent notice PDF. Each appearance or refresh copies the cached
 * TextAlertOptions into display properties, mapping each enabled flag to an on/off label and icon.
 * The consent notice is first downloaded to a local file. It is then shown with a registered
 * IPreviewFile service or, when none is registered, handed to the platform's default file opener.
 */
namespace GarnoVel.LoanTracker.ViewModels
{
    using System.Net;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Core;
    using Core.Logging;
    using Core.Services;
    using Core.Views;
    using i18n;
    using Models;
    using Services;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using GarnoVel.Helpers;

    public class TextAlertDetailsViewModel : BaseBranchSummaryViewModel
    {
        private readonly LoanViewModel _loanViewModel;

        private string on => L(LabelResources.On);
        private string off => L(LabelResources.Off);
        private string onIcon => FontAwesome.Comment_dots;
        private string offIcon => FontAwesome.Comment_slash;

        public TextAlertDetailsViewModel(LoanViewModel loanViewModel)
            : base(loanViewModel)
        {
            this._loanViewModel = loanViewModel;
            this.Title = TitleResources.AlertSetup;

            if (DesignMode.IsDesignModeEnabled)
            {
                PhoneNumber = "123-45-6789";
            }
        }

        public TextAlertOptions Options { get; private set; }
        public string PhoneNumber { get => GetProp<string>(); set => SetProp(value); }
        public string AccountMessages { get => GetProp<string>(); set => SetProp(value); }
        public string MarketingMessages { get => GetProp<string>(); set => SetProp(value); }
        public string AccountIcon { get => GetProp<string>(); set => SetProp(value); }
        public string MarketingIcon { get => GetProp<string>(); set => SetProp(value); }
        public bool FormInOnBase { get => GetProp<bool>(); set => SetProp(value); }
        public ICommand OpenTextAlertSettingsCommand => GetCommand(() => EnsureSingle(openTextAlertSettings));
        public ICommand OpenConsentNoticeCommand => GetCommand(() => EnsureSingle(openConsentNotice));

        public void OnAppearing()
        {
            LoadDetails();
        }

        public override void Refresh()
        {
            base.Refresh();
            LoadDetails();
        }

        /// <summary>
        /// Reads App.Instance.UserInformation.TextAlertOptions on each call, so values saved by the
        /// setup page show on the next appearance. For example, AccountAlertsEnabled true and
        /// MarketingAlertsEnabled false give the on label with the comment-dots icon for account,
        /// and the off label with the comment-slash icon for marketing.
        /// </summary>
        private void LoadDetails()
        {
            Options = App.Instance.UserInformation.TextAlertOptions;
            PhoneNumber = PhoneNumberConverter.PhoneNumber(Options.PhoneNumber);
            AccountMessages = (Options.AccountAlertsEnabled) ? on : off;
            AccountIcon = (Options.AccountAlertsEnabled) ? onIcon : offIcon;
            MarketingMessages = (Options.MarketingAlertsEnabled) ? on : off;
            MarketingIcon = (Options.MarketingAlertsEnabled) ? onIcon : offIcon;
            FormInOnBase = Options.FormInOnBase;
        }

        protected virtual async Task openTextAlertSettings()
        {
            await Navigation.PushAsync<TextSetupViewModel>(new TextSetupViewModel(_loanViewModel));
        }

        protected virtual async Task openConsentNotice()
        {
            // The address combines the configured base URL with the loan's branch id and account
            // id.
            var pdfUrl = $"{App.Instance.AppConfig.BaseUrl}/api/MessageConsent/TextAlertConsentPDF/{_loanViewModel.BranchId}/{_loanViewModel.AccountId}";
            await OpenPdf(pdfUrl, "consent.pdf", "Consent");
        }

       private async Task OpenPdf(string pdfUrl, string localFile, string title)
        {
            Logger.Trace($"Getting file name : ", nameof(OpenPdf));
            var fileName = localFile;
            Logger.Trace($"Have file name : {fileName}", nameof(OpenPdf));
            // The PDF is saved locally as consent.pdf before it is shown.
            var fileDownloaded = await FileHelper.DownloadFile(pdfUrl, fileName, true);

            if (fileDownloaded.HasValue())
            {
                Logger.Trace($"Download file successful:{fileDownloaded}", nameof(OpenPdf));
                var previewDevice = DependencyService.Get<IPreviewFile>();
                // Without a registered preview service, the downloaded file is opened through the
                // Xamarin.Essentials Launcher with the device's default app.
                if (previewDevice == null)
                {
                    //display default phone option to open file
                    await Launcher.OpenAsync(new OpenFileRequest()
                    {
                        File = new ReadOnlyFile(fileDownloaded)
                    });
                }
                else
                {
                    // The local path is URL-encoded and prefixed with a file scheme before
                    // preview.
                    previewDevice.Preview(@"file:///" + WebUtility.UrlEncode(fileDownloaded), title);
                }
            }
            else
            {
                // A failed download only writes a trace, and the user sees no message.
                Logger.Trace($"Could not download file!", nameof(OpenPdf));
            }
        }

    }
}

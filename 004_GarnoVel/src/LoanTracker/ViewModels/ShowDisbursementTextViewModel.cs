/*
 * Shows the disbursement instructions page, which moves forward to choosing a disbursement or goes
 * back by popping the page. The instruction text is picked once in the constructor from the
 * current loan offer's flag.
 */
namespace GarnoVel.LoanTracker.ViewModels
{
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Acr.UserDialogs;
    using Core;
    using Core.Views;
    using i18n;
    using Xamarin.Forms;

    public class ShowDisbursementTextViewModel : CoreViewModel
    {
        public string ToReceiveFundsText { get; set; }

        public ShowDisbursementTextViewModel()
        {
            this.Title = TitleResources.Disbursement;

            // With no loan offer, ToReceiveFundsText stays null. It is a plain auto-property, so
            // later changes raise no notification.
            if (App.Instance.ELoanOffer != null)
            {
                if (App.Instance.ELoanOffer.IsAlreBexTextDisable)
                {
                    this.ToReceiveFundsText = LabelResources.ELoanToReceiveFundsDebitCard;
                }
                else
                {
                    this.ToReceiveFundsText = LabelResources.ELoanToReceiveFundsSTCard;
                }
            }
        }

        public ICommand NextCommand => GetCommand(() => EnsureSingle(OnNextClicked));

        public ICommand PreviousCommand => GetCommand(() => EnsureSingle(OnPreviousClicked));
        public bool ShowBackButton => true;

        /// <summary>
        /// Back and Previous run the same pop.
        /// </summary>
        public ICommand BackCommand => GetCommand(() => EnsureSingle(OnPreviousClicked));

        public string FontAwesomeIcon => Device.RuntimePlatform == Device.iOS ? FontAwesome.Angle_left : FontAwesome.Arrow_left;

        private async Task OnNextClicked()
        {
            await Navigation.PushAsync<ChooseDisbursementViewModel>();
        }

        private async Task OnPreviousClicked()
        {
            await Navigation.PopAsync();
        }
        /// <summary>
        /// On the root page, back toggles the menu and is reported as handled instead of leaving
        /// the page.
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
    }
}

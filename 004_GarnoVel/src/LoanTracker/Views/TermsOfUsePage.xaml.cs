/*
 * Popup page whose checkbox handler passes each new checked value to the TermsOfUseViewModel's
 * ToggleAgreeBtn.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarnoVel.LoanTracker.ViewModels;
using Core.Views;

namespace GarnoVel.LoanTracker.Views
{
    public partial class TermsOfUsePage : BasePopupPage
    {
        private TermsOfUseViewModel _bindingContext = null;

        public TermsOfUsePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing when BindingContext is null, but a BindingContext of another type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        private void OnCheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            ((TermsOfUseViewModel)BindingContext)?.ToggleAgreeBtn(e.Value);
        }
    }
}

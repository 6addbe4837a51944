/*
 * Contact screen view model: its submit command logs an analytics event and then opens the dispute
 * web page in the device browser, and back at the root toggles the menu.
 */
using System.Windows.Input;

using Xamarin.Forms;

using GarnoVel.i18n;

namespace GarnoVel.ViewModels
{
    public class ContactUsViewModel : Core.CoreViewModel
    {
        /// <summary>
        /// Wraps OnSubmitComplaint through GetCommand, whose result is returned on each read of the
        /// property.
        /// </summary>
        public ICommand SubmitComplaintCommand { get { return GetCommand(OnSubmitComplaint); } }

        public ContactUsViewModel()
        {
            Title = TitleResources.ContactUs;
        }

        private void OnSubmitComplaint()
        {
            Analytics.SendEvent("Visit Site", "Visit Contoso Lending Site - Submit Credit Dispute");

            Device.OpenUri(new System.Uri("http://www.contoso-lending.example/disputes/"));
        }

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

/*
 * Shows contact options. The complaint command records an analytics event, then opens the contact
 * web page through Launcher, outside the app. At the root page, back toggles the side menu instead
 * of using the base handling.
 */
using System;
using System.Windows.Input;
using GarnoVel.LoanTracker.i18n;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class ContactUsViewModel : Core.CoreViewModel
    {
        public ICommand SubmitComplaintCommand
        {
            get
            {
                return GetCommand(OnSubmitComplaint);
            }
        }

        public ContactUsViewModel()
        {
            Title = TitleResources.ContactUs;
        }

        void OnSubmitComplaint()
        {
            Analytics.SendEvent("VisitSite", "Visit GarnoVel Site - Submit Credit Dispute", "Message", "Visit GarnoVel Site - Submit Credit Dispute");
            // OpenAsync is not awaited, so the command returns without waiting for the browser to
            // open.
            Launcher.OpenAsync(new Uri("https://www.garnovel.example/contact-us/"));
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

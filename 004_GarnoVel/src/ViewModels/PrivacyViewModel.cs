/*
 * Privacy and terms screen that lists four menu entries, each opening a fixed document address in
 * a modal in-app web browser. PDF addresses are URL-encoded and passed to a hosted document
 * viewer, so the browser view renders them as pages. Selecting an entry through SelectedItem runs
 * its tap command and then clears the selection, so the same entry can be chosen again.
 */
using Core.Logging;
using System;
using System.Collections.Generic;
using System.Net;

using Xamarin.Forms;
using GarnoVel.i18n;

namespace GarnoVel.ViewModels
{
    /// <summary>
    /// Privacy view model.
    /// </summary>
    public class PrivacyViewModel : Core.CoreViewModel
    {
        private static string privacyNoticeUrlPdf = "http://www.contoso-lending.example/Portals/0/Docs/PrivacyNotice%20includes%20TX.pdf";
        /// <summary>
        /// Static initializers run in textual order, so the PDF address above must be declared
        /// first; reordering would read that field before it is set.
        /// </summary>
        private static string privacyNoticeUrl = "https://docs.google.com/gview?embedded=true&url=" + WebUtility.UrlEncode(privacyNoticeUrlPdf);

        private static string privacyPolicyUrl = "http://www.contoso-lending.example/Privacy-Policy";

        private static string TermsOfUseUrl = "http://www.contoso-lending.example/Admin/App-Terms-of-Use";
        /// <summary>
        /// The mobile privacy entry opens the terms of use address.
        /// </summary>
        private static string mobilePolicyUrl = TermsOfUseUrl;

        private static string termsAndConditionsUrlPdf = "https://www.contoso-lending.example/Portals/0/docs/Contoso%20Lending%20Payments%20Terms%20and%20Conditions.pdf?ver=2017-12-04-075419-723&timestamp=1512392089002";
        private static string termsAndConditionsUrl = "https://docs.google.com/gview?embedded=true&url=" + WebUtility.UrlEncode(termsAndConditionsUrlPdf);

        private MenuItemModel selectedItem;

        public PrivacyViewModel()
        {
            Title = LabelResources.MenuPrivacyAndTerms;

            var items = new List<MenuItemModel>();
            // Entries appear in this order, and Badge is set to 0 on all four.
            items.Add(new MenuItemModel { Name = LabelResources.PrivacyNotice, TapCommand = GetCommand(openPrivacyNotice, LabelResources.PrivacyNotice), Badge = 0 });
            items.Add(new MenuItemModel { Name = LabelResources.PrivacyPolicy, TapCommand = GetCommand(openPrivacyPolicy, LabelResources.PrivacyPolicy), Badge = 0 });
            items.Add(new MenuItemModel { Name = LabelResources.MobilePrivacy, TapCommand = GetCommand(openMobilePrivacy, LabelResources.MobilePrivacy), Badge = 0 });
            items.Add(new MenuItemModel { Name = LabelResources.TermsAndConditions, TapCommand = GetCommand(openTermsAndConditions, LabelResources.TermsOfUse), Badge = 0 });

            MenuItems = items;
        }

        /// <summary>
        /// This auto-property raises no change notice, so a later assignment is not seen by views
        /// that are already bound.
        /// </summary>
        public List<MenuItemModel> MenuItems { get; set; }

        public override bool HandleBackPressed(Page page)
        {
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }
            return base.HandleBackPressed(page);
        }

        async void openPrivacyNotice()
        {
            // Awaits the push and then logs a trace; the three handlers below follow the same
            // pattern with their own address and title.
            await Navigation.PushAsync<WebBrowserViewModel>(new WebBrowserViewModel { SourceUrl = privacyNoticeUrl, Title = LabelResources.PrivacyNotice }, isModal: true);

            Logger.Trace("Open Privacy Notice Page", "openPrivacyNotice");
        }

        async void openPrivacyPolicy()
        {
            await Navigation.PushAsync<WebBrowserViewModel>(new WebBrowserViewModel { SourceUrl = privacyPolicyUrl, Title = LabelResources.PrivacyPolicy }, isModal: true);

            Logger.Trace("Open Privacy Policy Page", "openPrivacyPolicy");
        }

        async void openMobilePrivacy()
        {
            await Navigation.PushAsync<WebBrowserViewModel>(new WebBrowserViewModel { SourceUrl = mobilePolicyUrl, Title = LabelResources.MobilePrivacy }, isModal: true);

            Logger.Trace("Open Mobile Privacy Page", "openMobilePrivacy");
        }

        async void openTermsAndConditions()
        {
          await Navigation.PushAsync<WebBrowserViewModel>(new WebBrowserViewModel { SourceUrl = termsAndConditionsUrl, Title = LabelResources.TermsAndConditions }, isModal: true);

            Logger.Trace("Open Terms and Conditions Page", "openTermsAndConditions");
        }

        public MenuItemModel SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                // A null value, such as the one this setter raises itself, skips execution and
                // just keeps the selection empty.
                if (value != null)
                {
                    value.TapCommand.Execute(value);
                }

				// Always reset to null and announced, so the list shows no highlighted row and
				// tapping the same entry fires again.
				selectedItem = null;
                raisePropertyChanged("SelectedItem");
            }
        }
    }
}

/*
 * Education screen view model that exposes a fixed list of two tappable topics. Each item pairs a
 * localized subject with a command: one pushes the credit report guide screen, and the other opens
 * an external site in an in-app web view. The list is built once in the constructor and stored
 * through the base class's property store.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Core;
using Xamarin.Forms;

using GarnoVel.i18n;

namespace GarnoVel.ViewModels
{
    public class EducationViewModel : Core.CoreViewModel
    {
        public List<EducationItemModel> EducationItems
        {
            get { return GetProperty<List<EducationItemModel>>("EducationItems"); }
            set { SetProperty("EducationItems", value); }
        }

        public EducationViewModel()
        {
            Title = TitleResources.Education;
            EducationItems = BuildEducationItems();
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

        /// <summary>
        /// Builds the items in display order, and each GetCommand call also receives its own
        /// distinct string.
        /// </summary>
        private List<EducationItemModel> BuildEducationItems()
        {
            var educationItems = new List<EducationItemModel>();
            educationItems.Add(new EducationItemModel { Subject = MessageResources.EducationHowToGetYourCreditReport, TapCommand = GetCommand(() => OnGetCreditReport(), "GetCreditReport") });
            educationItems.Add(new EducationItemModel { Subject = MessageResources.EducationMoneySKILL, TapCommand = GetCommand(() => OnMoneySkill(), "MoneySkill") });
            return educationItems;
        }

        async void OnGetCreditReport()
        {
            await Navigation.PushAsync<GetCreditReportViewModel>(isModal: false);
        }

        /// <summary>
        /// OpenWebView returns a view model, which is then pushed non-modally onto the navigation
        /// stack.
        /// </summary>
        async void OnMoneySkill()
        {
            var viewmodel = App.Instance.OpenWebView("http://www.moneyskill.org", "MoneySKILL");
            await Navigation.PushAsync(viewmodel, false);
        }
    }

    public class EducationItemModel
    {
        public string Subject { get; set; }
        public ICommand TapCommand { get; set; }
    }
}

/*
 * Lists two education topics, each paired with a tap command. One pushes the credit report page;
 * the other pushes a web browser view model set to an external address with a fixed title. The
 * items are built once in the constructor and exposed through EducationItems for binding.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using GarnoVel.LoanTracker.i18n;
using Xamarin.CommunityToolkit.ObjectModel;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class EducationViewModel : Core.CoreViewModel 
    {
        public List<EducationItemModel> EducationItems
        {
            get => GetProperty<List<EducationItemModel>>();
            set => SetProperty(value);
        }

        public EducationViewModel() 
        {
            Title = TitleResources.Education;
            EducationItems = BuildEducationItems();
        }

        /// <summary>
        /// On the root page, back toggles the side menu and counts as handled; deeper in the stack
        /// the base handling applies.
        /// </summary>
        public override bool HandleBackPressed(Xamarin.Forms.Page page)
        {
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }

            return base.HandleBackPressed(page);
        }

        private List<EducationItemModel> BuildEducationItems()
        {
            // Each item gets its own command name for GetCommand, and both actions run through
            // EnsureSingle.
            var educationList = new List<EducationItemModel>()
            {
               new EducationItemModel() { Subject = MessageResources.EducationHowToGetYourCreditReport, TapCommand = GetCommand(() => EnsureSingle(OnGetCreditReport), "GetCreditReport") },
               new EducationItemModel() { Subject = MessageResources.EducationMoneySKILL, TapCommand = GetCommand(() => EnsureSingle(OnMoneySkill), "MoneySkill") }
            };

            return educationList;
        }

        private async System.Threading.Tasks.Task OnGetCreditReport() {
            await Navigation.PushAsync<GetCreditReportViewModel>();
        }

        /// <summary>
        /// The browser view model is built inline so its address and title are set before it is
        /// pushed.
        /// </summary>
        private async System.Threading.Tasks.Task OnMoneySkill() { 
            await Navigation.PushAsync<WebBrowserViewModel>(new WebBrowserViewModel() { 
                                                                                          SourceUrl = "https://www.moneyskill.org",
                                                                                          Title = "MoneySKILL"
                                                                                          });
        }
    }

    /// <summary>
    /// Row data for the education list: the text to show and the command run when the row is
    /// tapped.
    /// </summary>
    public class EducationItemModel { 
        
        public string Subject { get; set; }
        public ICommand TapCommand { get; set;}
    }
}

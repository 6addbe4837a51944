/*
 * Builds the settings list and turns a row selection into running that row's command. The list is
 * filled once in the constructor and holds a text-alerts row only when that feature is available.
 * Selecting a row clears the selection and then executes the row's TapCommand. For text alerts,
 * that command fetches the current alert options and then opens either the details page or the
 * setup page, depending on whether the disclaimer was accepted.
 */
namespace GarnoVel.LoanTracker.ViewModels
{
    using System.Collections.Generic;
    using System.Windows.Input;
    using Core;
    using Core.Views;
    using i18n;
    using Services;
    using Xamarin.Forms;

    public class SettingsViewModel : CoreViewModel
    {
        public SettingsViewModel()
        {
            this.Title = TitleResources.Settings;
            SetupMenuItems();
        }

        public List<SettingsItemModel> Settings
        {
            get => GetProp<List<SettingsItemModel>>();
            set => SetProp(value);
        }

        public SettingsItemModel SelectedItem
        {
            get => GetProp<SettingsItemModel>();
            set => SetProp(value, OnSelectedChanged);
        }

        public ICommand OpenTextAlertsCommand => GetCommand(OpenTextAlerts);

        /// <summary>
        /// arg2 is the newly selected item. Resetting SelectedItem to null re-enters this handler
        /// with a null new value, which returns at once.
        /// </summary>
        private void OnSelectedChanged(SettingsItemModel arg1, SettingsItemModel arg2)
        {
            if (arg2 == null)
            {
                return;
            }

            SelectedItem = null;
            arg2.TapCommand?.Execute(arg2);
        }

        private void SetupMenuItems()
        {
            Settings = new List<SettingsItemModel>();

            if (App.Instance.UserLoanFeatures.SettingsMenuFeature.TextAlerts.IsAvailable)
            {
                Settings.Add(new SettingsItemModel()
                {
                    Title = LabelResources.TextAlerts,
                    Description = LabelResources.TextAlertsDescription,
                    Icon = FontAwesome.Bell,
                    TapCommand = OpenTextAlertsCommand
                });
            }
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

        private async void OpenTextAlerts()
        {
            var branchLoan = LoanViewModel.SetCurrent(App.Instance.CurrentLoan);

            // Prepare shows its own alert and returns false on failure, and in that case no page
            // is pushed.
            if (await TextSetupViewModel.Prepare(branchLoan))
            {
                if (App.Instance.UserInformation.TextAlertOptions.DisclaimerAccepted)
                {
                    await Navigation.PushAsync<TextAlertDetailsViewModel>(new TextAlertDetailsViewModel(branchLoan));
                }
                else
                {
                    await Navigation.PushAsync<TextSetupViewModel>(new TextSetupViewModel(branchLoan));
                }
            }
        }
    }
}

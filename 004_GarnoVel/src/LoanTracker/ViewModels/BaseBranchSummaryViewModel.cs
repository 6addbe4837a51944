/*
 * Shows the branch that serves a given loan and lets the user call it or switch to another of
 * their branches. The constructor resolves the branch from App.Instance and formats the name,
 * phone, address lines and a "City, ST (#id)" label. Switching is offered only when the user has
 * more than one branch. The overridable changeBranch makes the chosen branch's loan current and
 * replaces the page with text setup or text alert details, depending on the disclaimer.
 */
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using System;
using System.Threading.Tasks;
using Core.Views;
using GarnoVel.Helpers;
using Xamarin.Forms;
using Xamarin.Essentials;
using Core.Models;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class BaseBranchSummaryViewModel : Core.CoreViewModel
    {
        
		/// <summary>
		/// Kept so that changeBranch can ignore a selection of the branch already shown.
		/// </summary>
		public BranchModel CurrentBranch { get; private set; }

		public string BranchName { get => GetProp<string>(); set => SetProp(value); }

		public string BranchAddressLine1 { get => GetProp<string>(); set => SetProp(value); }

		public string BranchAddressLine2 { get => GetProp<string>(); set => SetProp(value); }

		public string BranchPhone { get => GetProp<string>(); set => SetProp(value); }

		public string BranchDisplay { get => GetProp<string>(); set => SetProp(value); }

		public bool AllowBranchChange { get => GetProp<bool>(); set => SetProp(value); }
        
        public GridLength ChangeBranchRowHeight { get => GetProp<GridLength>(); set => SetProp(value); }

        public ICommand CallBranchCommand => GetCommand(CallBranch);

        public ICommand ChangeBranchCommand => GetCommand(() => EnsureSingle(changeBranch));

        public BaseBranchSummaryViewModel(LoanViewModel loan)
        {
            // Designer sample values are set first. A null loan then returns with them still in
            // place.
            if (Xamarin.Forms.DesignMode.IsDesignModeEnabled)
            {
                this.BranchName = "GarnoVel";
                this.BranchAddressLine1 = "123245 Industrial Park Boulevard Place, Suite 13666";
                this.BranchAddressLine2 = "Los Angeles, CA 90210";
                this.BranchPhone = "(800) 555-1212";
                this.BranchDisplay = "SPRINGFIELD, ST (#1000)";
                this.AllowBranchChange = true;
            }

            if (loan == null)
                return;

            // Falls back to App.Instance.MyBranch when no branch in MyBranches has the loan's
            // BranchId. For example, loan branch 1000 with no matching entry shows MyBranch's
            // details.
            var branch = CurrentBranch = App.Instance?.MyBranches?.FirstOrDefault(x => x.BranchId == loan.BranchId) ?? App.Instance?.MyBranch;

            this.BranchName = branch.BranchTitle;
            this.BranchPhone = PhoneNumberConverter.PhoneNumber(branch.PhoneNumber);

            var zip = FormatHelper.FormatZipCode(branch.ZipCode);
            // The ?? binds tighter than ?:, so without Address2 the line is Address1, or "" when
            // that is null. "1 Main St" with "Suite 2" gives "1 Main St, Suite 2".
            this.BranchAddressLine1 = branch.Address2.HasValue() ? $"{branch.Address1}, {branch.Address2}" : branch.Address1 ?? "";
            this.BranchAddressLine2 = $"{branch.City}, {branch.State} {zip}";
            this.BranchDisplay = $"{branch.City}, {branch.State} (#{branch.BranchId})";
            this.AllowBranchChange = App.Instance.MyBranches.Count > 1;
            // The 0 converts implicitly to an absolute GridLength of zero, which hides the
            // change-branch row for users with a single branch.
            this.ChangeBranchRowHeight = this.AllowBranchChange ? GridLength.Auto : 0;
        }

        private void CallBranch()
        {
            try
            {
                // PhoneDialer.Open can throw, for example on devices without a phone dialer. The
                // error is logged and nothing else happens.
                PhoneDialer.Open(BranchPhone);
            }
            catch (Exception exc)
            {
                Core.Logging.Logger.LogException(exc);
            }
        }
        protected virtual async Task changeBranch()
        {
            // Branches are listed by GetDescription() and the chosen text is matched back with the
            // same call. Identical descriptions therefore resolve to the first branch, and a
            // selection matching none, such as cancelling, changes nothing.
            var branches = App.Instance.MyBranches.Select(x => x.GetDescription()).ToList();
            var selection = await DisplayCustomActions(ResourceStrings.ChooseBranch, ButtonResources.Cancel, branches.ToArray());
            var branch = App.Instance.MyBranches.FirstOrDefault(x => x.GetDescription() == selection);

            if (branch != null && branch != CurrentBranch)
            {
                // The loan for the new branch is looked up in App.Instance.LoanSummary and made
                // current before any navigation.
                var loan = App.Instance.LoanSummary.FirstOrDefault(x => x.BranchId == branch.BranchId);
                var currentLoan = LoanViewModel.SetCurrent(loan);

                // The page is left unchanged unless TextSetupViewModel.Prepare reports success for
                // the new loan.
                if (await TextSetupViewModel.Prepare(currentLoan))
                {
                    if (!App.Instance.UserInformation.TextAlertOptions.DisclaimerAccepted)
                    {
                        // A user who has not accepted the text alert disclaimer goes to setup;
                        // otherwise the alert details page is shown. Both replace the current
                        // page.
                        await Navigation.ReplaceAsync<TextSetupViewModel>(new TextSetupViewModel(currentLoan), true);
                    }
                    else
                    {
                        await Navigation.ReplaceAsync<TextAlertDetailsViewModel>(new TextAlertDetailsViewModel(currentLoan), true);
                    }
                }
            }
        }
    }
}

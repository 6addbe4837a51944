/*
 * Offers to link a loan. OkCommand pushes AssociateLoanViewModel, while CancelCommand turns off
 * biometric sign-in and logs the user out through App.Instance.
 */
using System;
using System.Windows.Input;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class AssociateLoanMessageViewModel : Core.CoreViewModel
    {
        public ICommand CancelCommand => GetCommand(OnCancel);

        public ICommand OkCommand => GetCommand(OnOkClick);

        public AssociateLoanMessageViewModel()
        {
        }

        private void OnCancel()
        {
            App.Instance.IsBiometricEnabled = false;
            App.Instance.LogOut();
        }

        private async void OnOkClick()
        {
            await Navigation.PushAsync<AssociateLoanViewModel>(new AssociateLoanViewModel() { });
        }
    }
}

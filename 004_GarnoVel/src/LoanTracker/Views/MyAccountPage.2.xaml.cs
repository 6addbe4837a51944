using System;
using Xamarin.Forms.Xaml;
using Core.Exceptions;
using GarnoVel.LoanTracker.Dtos;
using GarnoVel.LoanTracker.Modules.MyAccount.ViewModels;
using GarnoVel.LoanTracker.Modules.MyAccount.ViewModels.MessageItems;
using Core.Services.Analytics;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAccountPage
    {
        public MyAccountPage()
        {
            try
            {
                InitializeComponent();

                Title = "GarnoVel";
            }
            catch (Exception ex)
            {
                // A XAML load failure is logged and swallowed, so the constructor still returns
                // and the page may show partly built or empty.
                Exceptions.LogException(LoggingViewModel.ShortOrigin, ex);
            }
        }
    }
}

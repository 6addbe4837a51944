using Core.Controls;
using Core.Messages;
using Core.Services.Connectivity;
using GarnoVel.LoanTracker.Business;
using GarnoVel.LoanTracker.Business.Model;
using GarnoVel.LoanTracker.Constants;
using GarnoVel.LoanTracker.Event;
using GarnoVel.LoanTracker.Framework.Controllers;
using GarnoVel.LoanTracker.SessionMaintainance;
using GarnoVel.LoanTracker.NorvoTro.Business.Constants;
using GarnoVel.LoanTracker.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyAccountPage : Core.Views.ExtendedContentPage
	{
        #region Constructor
        public MyAccountPage()
		{
			// The labels are created here, so the animations must start after this call.
			InitializeComponent();
            // Not awaited, so both 6000 ms slides run together toward zero offset while the
            // constructor returns.
            lbl_RenewalOffer.TranslateTo(0, 0, 6000);
            lbl_ELoanOffer.TranslateTo(0, 0, 6000);
        }
        #endregion
    }
}

/*
 * Constructs the page, whose only work is loading its markup-defined interface.
 */
namespace GarnoVel.LoanTracker.Views
{
	public partial class ELoanOfferPage
	{
		public ELoanOfferPage()
		{
			// Generated fields for named markup elements stay null until this runs.
			InitializeComponent();
		}
	}
}

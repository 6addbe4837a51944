/*
 * Request and reply of the loan-owner lookup; BranchId on both is settable only within this
 * assembly.
 */
using GarnoVel.ViewModels;

using Core;
using GarnoVel.i18n;

namespace GarnoVel.Models
{
	public class LoanOwnerInformation : UserInformationModel
	{
		public string BranchId { get; internal set; }
		public string LoanNumber { get; set; }
	}

	public class GetOwnerRequest
	{
		public string BranchId { get; internal set; }
		public string LoanNumber { get; set; }
		public string Last4SSN { get; set; }
	}
}

/*
 * Profile and loan-lookup models. UserInformationModel holds a name, an address and text-alert
 * settings, and LoanOwnerInformation adds a loan number and branch to it. Two request types look
 * up a loan or an application by the last four SSN digits and a birth date.
 * UserInformationMobileModel holds contact and account details.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class UserInformationModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public bool Cease { get; set; }
        public TextAlertOptions TextAlertOptions { get; set; }
    }

    public class TextAlertOptions
    {
        public string AccountId { get; set; }
        public string BranchId { get; set; }
        public bool DisclaimerAccepted { get; set; }
        public bool AccountAlertsEnabled { get; set; }
        public bool MarketingAlertsEnabled { get; set; }
        public string PhoneNumber { get; set; }
        public bool FormInOnBase { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every field is a string or a bool, so changing the
        /// copy's properties leaves the original as it was.
        /// </summary>
        public TextAlertOptions Copy() => (TextAlertOptions)MemberwiseClone();
    }

    public class LoanOwnerInformation : UserInformationModel
    {
        public string LoanNumber { get; set; }
        /// <summary>
        /// The internal setter lets only code in this assembly assign BranchId.
        /// </summary>
        public string BranchId { get; internal set; }
    }

    public class LoanOwnerRequest
    {
        /// <summary>
        /// As in LoanOwnerInformation, only code in this assembly can set BranchId.
        /// </summary>
        public string BranchId { get; internal set; }
        /// <summary>
        /// LoanNumber is an int here but a string in LoanOwnerInformation.
        /// </summary>
        public int LoanNumber { get; set; }
        public string Last4Ssn { get; set; }
        public System.DateTime DateOfBirth { get; set; }
    }
    public class LoanApplicationRequest
    {
        public int ApplicationId { get; set; }
        /// <summary>
        /// BranchId is an int here, unlike the string BranchId of LoanOwnerRequest, and it too can
        /// be set only inside this assembly.
        /// </summary>
        public int BranchId { get; internal set; }
        public string Last4Ssn { get; set; }
        public System.DateTime DateOfBirth { get; set; }
    }

    public class UserInformationMobileModel
    {
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public bool EmailConfirmed { get; set; }
        public string PersonId { get; set; }
        public long UserId { get; set; }
        public string AppVersion { get; set; }
    }
}

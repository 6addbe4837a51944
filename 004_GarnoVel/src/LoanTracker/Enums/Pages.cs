/*
 * Screens of the app, numbered from zero in declared order, so inserting a member in the middle
 * renumbers every member after it.
 */
namespace GarnoVel.LoanTracker.Enums
{
    public enum Pages
    {
        MyAccount = 0,
        Notifications,
        Messages,
        MyBranch,
        PaymentMethods,
        FindABranch,
        Education,
        Community,
        PrivacyAndTerms,
        StateDisclosures,
        ContactUs,
        Profile, 
        Settings,
        AssociateLoanMessage,
        AssociateLoan, 
        LogOut,
        DocumentUpload,
        UserLoanOptions, 
        PendingApplications,
        AssociateApplication,
        ELoanOffer,
        MyDocuments,
        Taxes
    }
}

/*
 * Twelve page identifiers; each name has a matching Menu-prefixed string in LabelResources.
 */
namespace GarnoVel.ViewModels
{
    public enum Pages
    {
        MyAccount,
        Notifications,
        Messages,
        MyBranch,
        FindABranch,
        Education,
        Community,
        PrivacyAndTerms,
        StateDisclosures,
        ContactUs,
        Profile,
        LogOut
    }
}

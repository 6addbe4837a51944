/*
 * Walks the e-loan offer journey on the device: the banner and menu entry, the choice of
 * disbursement method in the hosted page, e-signing, funding success and failure, and the
 * documents list. The two helpers carry a test from login to the disbursement choice and then
 * through signing. Each test drives a fresh phone and checks the offer model and documents held in
 * the store.
 */
using System.Linq;
using GarnoVel.AndroidHost;
using Xunit;

namespace GarnoVel.Tests.Jobs
{
    [Collection("Device")]
    public class ELoanJobsTests
    {
        // Ann's offer from the e-loan banner (shown on loan 1002002, which has no renewal banner), then the method chosen
        // in the hosted page; its bridge message reaches the page's web view.
        static void ChooseDisbursement(string method)
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Tap("Loan #1001001");
            Screen.Answer("1002002");
            Screen.Tap("You have a loan offer");
            // Two Next taps move past the offer pages to the disbursement question.
            Screen.Tap("Next");
            Screen.Tap("Next");
            Phone.Shows("How would you like to receive your money?");
            Screen.Tap(method);
        }

        // Signs in the e-sign page; the signing service's redirect to its "complete" address reaches the web view.
        static void Sign()
        {
            Phone.Shows("[ELoanSignPage]", "Loan agreement for Ann Borrower: amount financed $1000.00");
            Screen.Tap("Sign");
        }

        [Fact]
        public void ELoanOfferFromTheBannerIsMarkedViewed()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Tap("Loan #1001001");
            Screen.Answer("1002002");
            Screen.Tap("You have a loan offer for $1,000.00!");
            Phone.Shows("$1,000.00", "$95.50", "(Next)");
            // Opening the offer must leave the stored offer's StatusId at 3.
            Assert.Equal(3, Phone.Store.Offers.Single().StatusId);
            Screen.Tap("Back to Home");
            Phone.OpenFromMenu("Loan Offer");
            // The menu route reopens the same offer page that the banner opened.
            Phone.Shows("[ELoanOfferPage]", "(Next)");
        }

        [Fact]
        public void ChooseBranchDisbursementShowsThankYou()
        {
            ChooseDisbursement("Pick up a check at the branch");
            Phone.Shows("Thank You", "Your local branch will complete your loan.", "Springfield Main Branch #101");
            // The branch choice is written into the offer model as OfferStatus "FundingSelected"
            // with method "branch", and the loan is not funded.
            Assert.Equal(("FundingSelected", "branch"), ((string)Phone.Store.Offers.Single().Model["OfferStatus"], (string)Phone.Store.Offers.Single().Model["DisbursementMethod"]));
            Screen.Tap("click here."); // the span after "It is not too late" returns to the offer
            Phone.Shows("[ELoanOfferPage]");
        }

        [Fact]
        public void ESignThenFundedShowsThankYou()
        {
            ChooseDisbursement("Debit card");
            Sign();
            Phone.Shows("Thank You", "Your request has been received and is under review.");
            Assert.Equal("Funded", (string)Phone.Store.Offers.Single().Model["OfferStatus"]);
            // Signing files the agreement under the offer's own number EL1001, not under a loan
            // number.
            Assert.Contains(Phone.Store.Documents, d => d.Name == "Loan Agreement EL1001");
            Screen.Tap("Loan Documentation");
            Phone.Shows("[MyDocumentsPage]");
            Screen.Back();
            Screen.Tap("Click here");
            Phone.Shows("[MyAccountPage]");
        }

        [Theory]
        [InlineData("funding-failed-1st", "Your loan offer is still valid.", "My Offer", "[ELoanOfferPage]")]
        [InlineData("funding-failed-2nd", "can no longer be completed in the app", "My Account", "[MyAccountPage]")]
        public void FundingFailureShowsDisbursementErrorAndOnlyTheFirstAllowsARetry(string outcome, string text, string button, string then)
        {
            ChooseDisbursement("Debit card");
            // The outcome is set after the method is chosen and before signing, so the funding
            // step that follows signing reads it.
            Phone.Store.Offers.Single().FundingOutcome = outcome;
            Sign();
            Phone.Shows("We were unable to send your loan funds", text, $"({button})");
            // Only a first failure keeps the offer on App.Instance; after a second failure the
            // offer is cleared.
            Assert.Equal(outcome.EndsWith("1st"), GarnoVel.App.Instance.ELoanOffer != null);
            // Both rows start from zero failures, so each records exactly one.
            Assert.Equal(1, (int)Phone.Store.Offers.Single().Model["DisbursementFailures"]);
            Screen.Tap(button);
            Phone.Shows(then);
            // A second failure ends the test here, because that path has no retry.
            if (!outcome.EndsWith("1st")) return;
            Screen.Tap("Next"); // the retry: disbursement and e-sign again, and the funding goes through
            Screen.Tap("Next");
            Screen.Tap("Debit card");
            Sign();
            Phone.Shows("Thank You", "Your request has been received and is under review.");
            Assert.Equal("Funded", (string)Phone.Store.Offers.Single().Model["OfferStatus"]);
        }

        [Fact]
        public void MyDocumentsListsTheLoanDocumentAndOpensIt()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Tap("Loan #1001001");
            Screen.Answer("1002002");
            Phone.OpenFromMenu("Documents", "My Documents");
            // Loan 1002002 has no documents; after switching back, loan 1001001 lists its
            // agreement.
            Phone.Shows("You have no documents.");
            Phone.OpenFromMenu("My Account");
            Screen.Tap("Loan #1002002");
            Screen.Answer("1001001");
            Phone.OpenFromMenu("My Documents");
            Phone.Shows("- Loan Agreement 1001001 | 03/10/2026");
            Screen.Tap("Loan Agreement 1001001");
            // The detail heading writes the date as 3/10/2026, while the list writes 03/10/2026.
            Phone.Shows("Loan Agreement 1001001 3/10/2026", "Loan agreement 1001001 between the lender and Ann Borrower");
        }
    }
}

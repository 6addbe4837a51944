using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using Android.App;
using Core.Views;
using GarnoVel.AndroidHost;
using GarnoVel.LoanTracker.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace GarnoVel.Tests.Jobs
{
    [Collection("Device")]
    public class ELoanJobsTests
    {
        static readonly HttpClient browser = new HttpClient();

        // Ann's offer from the e-loan banner (shown on loan 1002002, which has no renewal banner), then the method chosen
        // in the hosted page as the in-app browser posts it; its bridge message goes to the page's web view.
        static void ChooseDisbursement(string method)
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Tap("Loan #1001001");
            Screen.Answer("1002002");
            Screen.Tap("You have a loan offer");
            Screen.Tap("Next");
            Screen.Tap("Next");
            var page = DeviceScreen.CurrentPage;
            var html = browser.PostAsync(((ChooseDisbursementViewModel)page.BindingContext).HpgUrl, new FormUrlEncodedContent(new Dictionary<string, string> { ["offerCode"] = "EL1001", ["Fm"] = method })).Result.Content.ReadAsStringAsync().Result;
            ((DisbursementWebView)page.FindByName("disbursementWebView")).InvokeAction(JsonSerializer.Deserialize<string>(Regex.Match(html, @"invokeCSharpAction\((.*?)\);").Groups[1].Value));
            DeviceScreen.RunUntilIdle();
        }

        // Signs in the e-sign page; the browser's return to the signing service's "complete" address reaches the web view.
        static void Sign()
        {
            var page = DeviceScreen.CurrentPage;
            var url = ((ELoanSignViewModel)page.BindingContext).ELoanSignUrl;
            var done = browser.PostAsync(url, null).Result.RequestMessage.RequestUri.ToString();
            ((IWebViewController)page.FindByName("eLoanSignWebView")).SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, done));
            DeviceScreen.RunUntilIdle();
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
            Assert.Equal(3, Phone.Store.Offers.Single().StatusId);
            Screen.Tap("Back to Home");
            Phone.OpenFromMenu("Loan Offer");
            Phone.Shows("[ELoanOfferPage]", "(Next)");
        }

        [Fact]
        public void ChooseBranchDisbursementShowsThankYou()
        {
            ChooseDisbursement("branch");
            Phone.Shows("Thank You", "Your local branch will complete your loan.", "Springfield Main Branch #101");
            Assert.Equal(("FundingSelected", "branch"), ((string)Phone.Store.Offers.Single().Model["OfferStatus"], (string)Phone.Store.Offers.Single().Model["DisbursementMethod"]));
            Screen.Tap("It is not too late"); // its "click here." returns to the offer
            Phone.Shows("[ELoanOfferPage]");
        }

        [Fact]
        public void ESignThenFundedShowsThankYou()
        {
            ChooseDisbursement("debit");
            Sign();
            Phone.Shows("Thank You", "Your request has been received and is under review.");
            Assert.Equal("Funded", (string)Phone.Store.Offers.Single().Model["OfferStatus"]);
            Assert.Contains(Phone.Store.Documents, d => d.Name == "Loan Agreement EL1001");
            Screen.Tap("Return");
            Phone.Shows("[ELoanOfferPage]");
        }

        [Theory]
        [InlineData("funding-failed-1st", "Your loan offer is still valid.", "My Offer", "[ELoanOfferPage]")]
        [InlineData("funding-failed-2nd", "can no longer be completed in the app", "My Account", "[MyAccountPage]")]
        public void FundingFailureShowsDisbursementErrorAndOnlyTheFirstAllowsARetry(string outcome, string text, string button, string then)
        {
            ChooseDisbursement("debit");
            Phone.Store.Offers.Single().FundingOutcome = outcome;
            Sign();
            Phone.Shows("We were unable to send your loan funds", text, $"({button})");
            Assert.Equal(outcome.EndsWith("1st"), GarnoVel.App.Instance.ELoanOffer != null);
            Assert.Equal(1, (int)Phone.Store.Offers.Single().Model["DisbursementFailures"]);
            Screen.Tap(button);
            Phone.Shows(then);
        }

        [Fact]
        public void MyDocumentsListsTheLoanDocumentAndOpensIt()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Tap("Loan #1001001");
            Screen.Answer("1002002");
            Phone.OpenFromMenu("Documents", "My Documents");
            Phone.Shows("You have no documents.");
            Phone.OpenFromMenu("My Account");
            Screen.Tap("Loan #1002002");
            Screen.Answer("1001001");
            Phone.OpenFromMenu("My Documents");
            Phone.Shows("- Loan Agreement 1001001 | 03/10/2026");
            Screen.Tap("Loan Agreement 1001001");
            Phone.Shows("Loan Agreement 1001001 3/10/2026");
            var url = ((DocusignWebViewViewModel)DeviceScreen.CurrentPage.BindingContext).SourceUrl;
            Assert.Contains("Loan agreement 1001001 between the lender and Ann Borrower", browser.GetStringAsync(url).Result);
        }
    }
}

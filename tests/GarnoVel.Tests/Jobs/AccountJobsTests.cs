/*
 * Drives the signed-in My Account screen as the user would, on the device screen. It covers the
 * loan summary and lender messages, switching between loans, account detail, the three Pay Now
 * paths (saved card, new card, hosted form) and the branch dialler. Each test starts a fresh phone
 * and may edit the in-memory store before logging in, and that edit is what selects the case. The
 * assertions then read both the screen text and what the store recorded.
 */
using System.Linq;
using Android.App;
using GarnoVel.AndroidHost;
using GarnoVel.LoanApi;
using Xunit;

namespace GarnoVel.Tests.Jobs
{
    [Collection("Device")]
    public class AccountJobsTests
    {
        [Fact]
        public void MyAccountShowsLoanSummaryAndMessages()
        {
            Phone.Start();
            Phone.LogInAnn();
            Phone.Shows("Welcome, Ann", "Loan #1001001", "$1,250.75", "12/20/2026", "$1,275.40", "Active", "11/10/2026", "- Welcome back", "You are eligible for renewal");
            // After one login the stored display count of message user 101 must read exactly 2.
            Assert.Equal(2, Phone.Store.Messages.Single(m => m.MessageUserId == 101).DisplayCount);
        }

        [Fact]
        public void SwitchLoanShowsTheOtherLoan()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Tap("Loan #1001001");
            // Tapping the loan heading opens a chooser, and the answer picks the loan number to
            // show.
            Screen.Answer("1002002");
            Phone.Shows("Loan #1002002", "$480.00", "Due Now", "$80.00", "You have a loan offer for $1,000.00!");
            // The welcome message belongs to loan 1001001, so it must disappear once loan 1002002
            // is shown.
            Assert.DoesNotContain("Welcome back", Screen.Text());
            Phone.OpenFromMenu("Documents");
            Phone.Shows("My Documents");
            Assert.DoesNotContain("Upload Documents", Screen.Text()); // branch 102 takes no uploads
            Screen.Tap("My Account");
            Screen.Tap("Loan #1002002");
            Screen.Answer("1001001");
            Phone.Shows("Loan #1001001", "You are eligible for renewal");
            // The loan offer banner shows only on loan 1002002, and the renewal banner only on
            // 1001001.
            Assert.DoesNotContain("loan offer", Screen.Text());
        }

        [Fact]
        public void AccountDetailShowsPaymentHistory()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Tap("Current Loan Balance");
            // Payment history is listed newest first, in the form "date | amount | status".
            Phone.Shows("Account Detail", "Date Loan Opened", "3/10/2026", "$2,000.00", "$750.00", "- 11/10/2026 | $150.00 | Posted", "- 9/10/2026 | $150.00 | Posted");
        }

        [Fact]
        public void PayNowWithSavedCardThroughRepayCheckout()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Tap("Pay Now");
            Screen.Answer("Visa ending in 4242");
            // Picking the saved card goes straight to checkout with the amount filled in as
            // 150.00.
            Phone.Shows("[Amount: 150.00]", "Card: Visa ending in 4242");
            Screen.Tap("Pay");
            Phone.Shows("Payment received");
            Screen.Back();
            Phone.Shows("My Account", "Loan #1001001");
            var paid = Phone.Store.Payments.Single();
            // The recorded payment carries the source "repay", so the saved-card flow is told
            // apart from the hosted form's "hpg".
            Assert.Equal(("repay", "1001001", 150.00m, "4242"), (paid.Source, paid.LoanNumber, paid.Amount, paid.CardLast4));
        }

        [Fact]
        public void PayNowWithNewCardThroughRepayCheckout()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Tap("Pay Now");
            Screen.Answer("New Card");
            // With a new card the allowed range runs from 10.00 up to 1275.40, which is the same
            // as the $1,275.40 shown on the account summary.
            Phone.Shows("(from 10.00 to 1275.40)");
            Screen.Type("Amount", "75.25");
            Screen.Type("Card number", "5555 4444 3333 1111");
            Screen.Tap("Pay");
            var paid = Phone.Store.Payments.Single();
            // Only the last four digits of the card are stored: "5555 4444 3333 1111" gives
            // "1111".
            Assert.Equal(("1001001", 75.25m, "1111"), (paid.LoanNumber, paid.Amount, paid.CardLast4));
        }

        [Fact]
        public void PayNowThroughHostedFormShowsAfterPaymentMessage()
        {
            Phone.Start();
            var loans = Phone.Store.Loans;
            // Insert puts the same loan object at index 0, and the next line removes its original,
            // later entry. For example, [1001001, 1002002] becomes [1002002, 1001001, 1002002] and
            // then [1002002, 1001001]. Loan 1002002 is listed once and first, so login opens on
            // it.
            loans.Insert(0, loans.Single(l => l.LoanNumber == "1002002"));
            loans.RemoveAt(loans.FindLastIndex(l => l.LoanNumber == "1002002"));
            Phone.LogInAnn();
            Screen.Tap("Pay Now");
            // For loan 1002002, Pay Now opens the hosted checkout page with the borrower, the loan
            // and 160.00 filled in.
            Phone.Shows($"[web {Phone.Url}/hpg/checkout]", "Ann Borrower, loan 1002002", "[Amount: 160.00]");
            Screen.Type("Card number", "4111111111111111");
            Screen.Tap("Pay");
            Screen.Back();
            Phone.Shows("Thank you for your payment");
            // Two more backs close the thank-you page and the checkout and return to the account.
            Screen.Back();
            Screen.Back();
            Phone.Shows("Loan #1002002", "Call Branch");
            // The payment is recorded with source "hpg", which shows it went through the hosted
            // form and not through repay.
            Assert.Equal(("hpg", "1002002", 160.00m), (Phone.Store.Payments.Single().Source, Phone.Store.Payments.Single().LoanNumber, Phone.Store.Payments.Single().Amount));
        }

        [Fact]
        public void CallBranchOpensTheDiallerAfterConfirming()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Tap("Call to get branch number");
            Screen.Answer("No");
            // Declining the confirmation must open no URI at all.
            Assert.Empty(DeviceScreen.OpenedUris);
            Screen.Tap("Call to get branch number");
            Screen.Answer("Yes");
            Assert.Equal("tel:555-555-0111", DeviceScreen.OpenedUris.Single().ToString());
        }

        [Fact]
        public void StCardPopupYesMarksTheCardDefault()
        {
            Phone.Start();
            // Confirming Dan's e-mail first skips the login messages page that an unconfirmed Dan
            // is sent to.
            Phone.Store.Users.Single(u => u.Id == 4).EmailConfirmed = true;
            Phone.LogIn("5555550104", "Dan#2024pw");
            // Dismisses the dialog that appears after Dan's login, before the account is read.
            Screen.Tap("OK");
            Phone.Shows("Loan #4001001", "Use your Safe Card as your default card");
            Screen.Tap("Set Safe Card as Default");
            Assert.DoesNotContain("Set Safe Card as Default", Screen.Text());
            var dan = Phone.Store.Users.Single(u => u.Id == 4);
            // Choosing the card sets the default flag and also leaves the popup's display count at
            // 1.
            Assert.True(dan.StCardDefault && dan.StCardDisplayCount == 1);
        }

        [Theory]
        [InlineData(2, 1, "Hardship")]
        [InlineData(0, 3, "Active")] // at a branch whose Pay Now is call-to-pay
        public void CallToPayShowsForAHardshipLoanOrAtACallToPayBranch(int status, int payNow, string statusText)
        {
            Phone.Start();
            Phone.Store.Loans.Single(l => l.LoanNumber == "1001001").Status = status;
            // Each data row changes one thing: status 2 shows the loan as Hardship, and branch Pay
            // Now mode 3 makes the branch call-to-pay.
            Phone.Store.Branch("101").PayNow = payNow;
            Phone.LogInAnn();
            Phone.Shows(statusText);
            // In both cases the Pay Now button is replaced, so its label must be absent.
            Assert.DoesNotContain("(Pay Now)", Screen.Text());
            Screen.Tap("Call to Pay Over the Phone");
            Screen.Answer("Yes");
            Assert.Equal("tel:555-555-0111", DeviceScreen.OpenedUris.Single().ToString());
        }

        [Theory]
        [InlineData(200, "pending payment(s) of $200.00", "Cancel")]
        [InlineData(1275.40, "Unable to Accept Payment", "Ok")]
        public void PayNowWarnsOfAPendingPaymentAndRefusesWhenNothingIsLeftToPay(decimal pending, string alert, string answer)
        {
            Phone.Start();
            // Adds a pending payment dated today. 200 leaves an amount still due, so the app warns
            // and the test cancels; 1275.40 equals the whole payoff, so the app refuses the
            // payment.
            Phone.Store.Loans.Single(l => l.LoanNumber == "1001001").History.Add(new PaymentHistory { Date = System.DateTime.Today, Amount = pending, Status = "Pending" });
            Phone.LogInAnn();
            Phone.Shows("Call Branch");
            Screen.Tap("Pay Now");
            Phone.Shows(alert);
            Screen.Answer(answer);
            // Neither answer may create a checkout form in the store.
            Assert.Empty(Phone.Store.CheckoutForms);
        }

        [Fact]
        public void PayNowWithoutACheckoutUrlSaysNotAvailable()
        {
            Phone.Start();
            // Replacing the repay app token leaves the new-card path with no checkout URL to open.
            Phone.Store.RepayAppToken = "revoked";
            Phone.LogInAnn();
            Screen.Tap("Pay Now");
            Screen.Answer("New Card");
            Phone.Shows("Pay Now is not available");
            Screen.Answer("Ok");
            Phone.Shows("My Account", "Loan #1001001");
            Assert.Empty(Phone.Store.Payments);
        }

        [Fact]
        public void LenderMessageOpensFromMyAccountAndIsMarkedRead()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Tap("Welcome back");
            Phone.Shows("Message Detail", "Welcome back", "Expires On : Not Available");
            Screen.Back();
            Screen.Tap("You are eligible for renewal");
            Phone.Shows("Renew your loan", "Expires On : 12/31/2030", "(Call to Renew)");
            // Both messages opened from My Account, user ids 101 and 102, must now be marked read.
            Assert.True(Phone.Store.Messages.Where(m => m.MessageUserId is 101 or 102).All(m => m.HasRead));
        }
    }
}

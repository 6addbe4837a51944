/*
 * Drives the app through its profile, settings, log-out and resume flows against freshly started
 * server data, checking both what the screen shows and what the server's Store holds afterwards.
 * Each test starts with Phone.Start, so the seeded users, loans and notifications are back in
 * place and nothing carries over from an earlier test. Most tests log in as Ann, whose seeded
 * details the profile page is checked against.
 */
using System;
using System.Linq;
using Android.App;
using GarnoVel.AndroidHost;
using GarnoVel.LoanTracker.ViewModels;
using Xunit;

namespace GarnoVel.Tests.Jobs
{
    /// <summary>
    /// Shares the Device collection with the other device tests because Phone, Screen and
    /// App.Instance are static state that one test at a time drives.
    /// </summary>
    [Collection("Device")]
    public class ProfileJobsTests
    {
        /// <summary>
        /// Leaves the profile page open after checking that it shows Ann's seeded details, which
        /// every profile test below relies on.
        /// </summary>
        static void OpenProfile()
        {
            Phone.Start();
            Phone.LogInAnn();
            Phone.OpenFromMenu("Profile");
            Phone.Shows("[ProfilePage]", "Ann Borrower", "12 Elm St Springfield, IL 62701", "(555) 555-0101", "ann.borrower@example.com");
        }

        [Fact]
        public void ChangeEmailThenTheNewEmailLogsIn()
        {
            OpenProfile();
            Screen.Tap("Change Email");
            Screen.Type("New Email", "ann.new@example.com");
            Screen.Type("Confirm Email", "ann.new@example.com");
            Screen.Tap("Submit");
            // Dismissing the confirmation sends the app back to the login page, so the new email
            // has to be used to log in again.
            Screen.Answer("Ok");
            Phone.Shows("[LoginPage]");
            // Users[0] is Ann's record, which also holds the password checked in the password
            // test.
            Assert.Equal("ann.new@example.com", Phone.Store.Users[0].Email);
            Assert.Contains(Phone.Store.Mails, m => m.To == "ann.new@example.com");
            // The password is unchanged, so only the login name differs.
            Phone.LogIn("ann.new@example.com", "Passw0rd!");
            Phone.Shows("[LoginMessagesPage]", "ann.new@example.com");
            Screen.Tap("Update");
            // Cancel leaves the login messages page without updating anything and lands on My
            // Account.
            Screen.Tap("Cancel");
            Phone.Shows("My Account", "Loan #1001001");
        }

        [Fact]
        public void ChangePasswordRefusesAWrongCurrentOneThenTheNewOneWorks()
        {
            OpenProfile();
            Screen.Tap("Change Password");
            Screen.Type("Current Password", "Wrong#Pass1");
            Screen.Type("New Password", "N3w#Passw0rd");
            Screen.Type("Confirm Password", "N3w#Passw0rd");
            Screen.Tap("Submit");
            // The server refuses the wrong current password; the check of Users[0].Password below
            // proves nothing was stored.
            Phone.Shows("[ChangePasswordPage]", "*** Failed", "There was an error changing your password.");
            Screen.Answer("Ok");
            Assert.Equal("Passw0rd!", Phone.Store.Users[0].Password);
            // Only the current password is typed again; the new and confirm fields keep their
            // values from the first attempt.
            Screen.Type("Current Password", "Passw0rd!");
            Screen.Tap("Submit");
            Screen.Answer("Ok");
            // Logging out and back in with the new password shows that the server stored it.
            Phone.OpenFromMenu("Log Out");
            Phone.LogIn("ann.borrower@example.com", "N3w#Passw0rd");
            Phone.Shows("My Account", "Loan #1001001");
        }

        [Fact]
        public void TextAlertSetupChangesTheServersTextAlertState()
        {
            Phone.Start();
            Phone.LogInAnn();
            Phone.OpenFromMenu("Settings");
            Screen.Tap("Text Alerts");
            Phone.Shows("[TextAlertDetailsPage]", "(555) 555-0101");
            Screen.Tap("View Text Alert Consent");
            // Single requires that exactly one URI has been opened at this point, the consent
            // file, whose text names the account and phone.
            Assert.Contains("Text alert consent: account 5001, phone 5555550101", System.IO.File.ReadAllText(DeviceScreen.OpenedUris.Single().LocalPath));
            Screen.Tap("Edit Settings");
            Screen.Type("Phone #", "5555550177"); // a new number clears the Yes/No answers
            // Only the first question is answered, so I Agree is refused with the prompt checked
            // below.
            Screen.Tap("Yes");
            Screen.Check("I agree to receive Text Alerts as described above.");
            Screen.Tap("I Agree");
            Phone.Shows("Please choose Yes or No for each type of text alert.");
            Screen.Answer("OK");
            // Yes #2 answers the second question, after which I Agree is accepted.
            Screen.Tap("Yes #2");
            Screen.Tap("I Agree");
            Phone.Shows("[TextAlertDetailsPage]", "(555) 555-0177");
            var alert = Phone.Store.Loans.Single(l => l.LoanNumber == "1001001").TextAlert;
            // All four fields are compared at once: the new number, the accepted disclaimer and
            // both kinds of alert turned on.
            Assert.Equal(("5555550177", true, true, true), (alert.PhoneNumber, alert.DisclaimerAccepted, alert.AccountAlertsEnabled, alert.MarketingAlertsEnabled));
        }

        [Fact]
        public void TextAlertChangeBranchOpensSetupForThatBranchsLoan()
        {
            Phone.Start();
            Phone.LogInAnn();
            Phone.OpenFromMenu("Settings");
            Screen.Tap("Text Alerts");
            Screen.Tap("Change Branch");
            // The new branch's setup page keeps Ann's phone number but starts with consent
            // unchecked, so I Agree is disabled.
            Screen.Answer("Chatham, IL (102)");
            Phone.Shows("[TextSetupPage]", "Chatham, IL (#102)", "[Phone #: (555) 555-0101]", "[ ] I agree to receive Text Alerts", "(I Agree) disabled");
        }

        [Fact]
        public void LogOutRefillsTheUserName()
        {
            Phone.Start();
            Phone.LogInAnn();
            Phone.OpenFromMenu("Log Out");
            // Logging out keeps the email address filled in and leaves the password empty.
            Phone.Shows("[LoginPage]", "[Email Address: ann.borrower@example.com]", "[Password: ]");
        }

        [Fact]
        public void InactivityLogsOutAndAShortPauseRefreshes()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Pause();
            // Added straight to the server's Store while the app is paused, so only a refresh on
            // resume can show it.
            Phone.Store.Notifications.Add(new GarnoVel.LoanApi.Notification { Id = 9, Subject = "Paid", Message = "Thanks", Date = DateTime.Today, UserId = 1 });
            Screen.Resume();
            Phone.OpenFromMenu("Communication", "Notifications");
            Phone.Shows("- Paid");
            Screen.Pause();
            // Moving the background time six minutes into the past makes the next resume log out
            // instead of refreshing.
            App.Instance.BackgroundTime = App.Instance.BackgroundTime.Value.AddMinutes(-6);
            Screen.Resume();
            Phone.Shows("[LoginPage]", "[Email Address: ann.borrower@example.com]");
        }
    }
}

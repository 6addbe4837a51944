/*
 * Covers the paths through login that succeed: the saved user name, optional upgrade, biometric
 * login and its later setup, accepting terms, login messages, a password changed elsewhere, guest
 * mode, registration, linking a loan, the no-loan landing page, password reset and linking by
 * application id. The internal helpers are shared with the login error tests and leave the screen
 * at a known step. Each test runs against a freshly started phone and its store.
 */
using System.Linq;
using Android.App;
using GarnoVel.AndroidHost;
using GarnoVel.LoanTracker.ViewModels;
using Xunit;

namespace GarnoVel.Tests.Jobs
{
    [Collection("Device")]
    public class LoginJobsTests
    {
        [Fact]
        public void LaunchRefillsSavedUserName()
        {
            Phone.Start();
            Phone.LogInAnn();
            // After a restart the saved user name is filled in again, but the password field stays
            // empty.
            Screen.Restart();
            Phone.Shows("[LoginPage]", "[Email Address: ann.borrower@example.com]", "[Password: ]", "(Associate by Application ID)");
        }

        [Fact]
        public void AvailabilityGateOffersOptionalUpgrade()
        {
            Phone.Start();
            Phone.Store.Availability.LatestVersion = 99;
            Phone.Enter("ann.borrower@example.com", "Passw0rd!");
            Phone.Shows("*** Upgrade Notice", "A new version of the app is available.");
            Screen.Answer("Cancel");
            // Cancel skips the optional upgrade, and login goes on to the biometric offer, which
            // No declines.
            Screen.Answer("No");
            Phone.Shows("My Account", "Loan #1001001");
        }

        [Fact]
        public void LogInShowsMyAccount()
        {
            Phone.Start();
            Phone.Shows("Log In");
            Phone.LogInAnn();
            Phone.Shows("My Account", "Loan #1001001");
        }

        [Fact]
        public void BiometricLogInAfterAcceptingTheOffer()
        {
            Phone.Start();
            Phone.Enter("ann.borrower@example.com", "Passw0rd!");
            Phone.Shows("*** Biometric Login", "Do you want to enable Biometric for your next login?");
            Screen.Answer("Yes");
            Screen.Restart();
            Phone.Shows("Sign in with Biometric", "*** Biometric Sign-in");
            // Passing true simulates a successful fingerprint and completes the login.
            Screen.Biometric(true);
            Phone.Shows("My Account", "Loan #1001001");
        }

        [Fact]
        public void BiometricSetUpLaterFromTheLoginPage()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Restart();
            // The standard Ann login leaves biometrics off, so the login page's checkbox is the
            // only way it gets enabled here.
            Assert.Null(DeviceScreen.Biometric);
            Screen.Check("Set up Biometric");
            Phone.Enter("ann.borrower@example.com", "Passw0rd!");
            Screen.Restart();
            Phone.Shows("*** Biometric Sign-in");
        }

        [Fact]
        public void TermsOfUseAcceptedDuringLogIn()
        {
            Phone.Start();
            Phone.LogIn("bob.single@example.com", "Secr3t#Pass");
            Screen.Check("I have read and accept the Terms of Use.");
            Screen.Tap("I Agree");
            Phone.Shows("My Account", "Loan #2001001");
            // Accepting the terms stores term id 2 against user 2.
            Assert.Equal(2, Phone.Store.AcceptedTerms.Single(t => t.UserId == 2).TermId);
        }

        [Fact]
        public void LoginMessagesMovePhoneUserNameToEmailAndSendConfirmation()
        {
            Phone.Start();
            Phone.LogIn("5555550104", "Dan#2024pw");
            Phone.Shows("[LoginMessagesPage]", "From now on, please log in with your email address dan.unconfirmed@example.com");
            Screen.Tap("Confirm");
            Phone.Shows("[LoginPage]", "*** Email Confirmation Pending");
            // Confirming replaces the phone-number user name with the e-mail address and mails a
            // confirmation to that address.
            Assert.Equal("dan.unconfirmed@example.com", Phone.Store.Users[3].UserName);
            Assert.Contains(Phone.Store.Mails, m => m.To == "dan.unconfirmed@example.com" && m.Subject == "Confirm your e-mail");
        }

        [Fact]
        public void CredentialsChangedElsewhereNotice()
        {
            Phone.Start();
            Phone.Enter("ann.borrower@example.com", "Passw0rd!");
            // Yes enables biometrics, so the next launch would normally offer biometric sign-in.
            Screen.Answer("Yes");
            Screen.Stop();
            // The password is changed while the app is stopped, so the next start has to notice
            // it.
            Phone.Store.Users[0].PasswordChanged = true;
            Screen.Start();
            Phone.Shows("*** Login has been updated.", "[Email Address: ann.borrower@example.com]", "[Password: ]");
            // The notice replaces the biometric prompt, and the stored biometric setting is
            // cleared.
            Assert.Null(DeviceScreen.Biometric);
        }

        [Fact]
        public void ContinueAsGuestShowsGuestMenu()
        {
            Phone.Start();
            Screen.Tap("Continue as Guest");
            Phone.Shows("[CommunityPage]", "== menu ==", "Find a Branch", "Careers", "Log Out");
            // The guest menu lists public pages only, with no Profile entry.
            Assert.DoesNotContain("Profile", Screen.Text());
        }

        [Fact]
        public void RegisterNewUserWhoCanThenLogIn()
        {
            Phone.Start();
            Screen.Tap("Create New Account");
            Screen.Type("Email Address", "new.user@example.com");
            Screen.Type("Phone #", "5555550199");
            Screen.Type("Password", "N3w#Passw");
            Screen.Type("Confirm Password", "N3w#Passw");
            Screen.Tap("Register");
            Phone.Shows("[LoginPage]", "*** Registration Pending");
            Screen.Answer("Ok");
            Phone.LogIn("new.user@example.com", "N3w#Passw");
            Phone.Shows("[TermsOfUsePage]");
            Assert.Contains(Phone.Store.Mails, m => m.To == "new.user@example.com");
            // Without a loan, leaving the e-mail update goes on as the login messages' OK does.
            Screen.Check("I have read and accept the Terms of Use.");
            Screen.Tap("I Agree");
            Screen.Tap("Update");
            Screen.Tap("Cancel");
            Phone.Shows("[AssociateLoanMessagePage]");
        }

        /// <summary>Logs in cara, who has no loan, with the login-without-loan feature off; the biometric offer stays open.</summary>
        internal static void EnterCaraWithoutLoanFeature()
        {
            Phone.Start();
            // The flag is changed before the restart, so the launch that follows starts with
            // login-without-loan off.
            Phone.Store.AppFeatures["LoginWithoutLoanFeature"]["IsAvailable"] = false;
            Screen.Restart();
            Phone.Enter("cara.noloan@example.com", "N0Loan$yet");
        }

        static void OpenAssociateLoan()
        {
            EnterCaraWithoutLoanFeature();
            Screen.Answer("No");
            // With the feature off, a user without a loan lands here rather than on the loan
            // options page shown in NoLoanLandingPage.
            Phone.Shows("[AssociateLoanMessagePage]", "Associate Your Loan");
            Screen.Tap("I Have My Information, Proceed");
        }

        /// <summary>
        /// Fills the four fields of the associate-loan form in order and submits; the login error
        /// tests reuse it with another user's loan.
        /// </summary>
        internal static void SubmitLoan(string branch, string loan, string ssn4, string birthDate)
        {
            Screen.Type("Branch Number", branch);
            Screen.Type("Loan Number", loan);
            Screen.Type("Last 4 Digits of SSN", ssn4);
            Screen.Type("Date of Birth", birthDate);
            Screen.Tap("Submit");
        }

        /// <summary>From the login page, associates loan application 7001, which opens the document upload page.</summary>
        internal static void SubmitApplicationId()
        {
            Phone.Start();
            Screen.Tap("Associate by Application ID");
            Screen.Type("Branch Number", "101");
            Screen.Type("Application Number", "7001");
            Screen.Type("Last 4 Digits of SSN", "5678");
            Screen.Type("Date of Birth", "1990-07-04");
            Screen.Tap("Submit");
        }

        [Fact]
        public void HelpPagesForBranchAndAccountNumber()
        {
            OpenAssociateLoan();
            // Both help icons carry the same label, and "#2" picks the second one on the page.
            Screen.Tap("icon f059");
            Phone.Shows("[HelpBranchNumberPage]", "- Swipe Left to see more examples.");
            Screen.Tap("Close");
            Screen.Tap("icon f059 #2");
            Phone.Shows("[HelpAccountNumberPage]");
            Screen.Tap("Close");
            Phone.Shows("[AssociateLoanPage]");
        }

        [Fact]
        public void LinkExistingLoanShowsItsAccount()
        {
            OpenAssociateLoan();
            SubmitLoan("102", "3001001", "4321", "1985-03-12");
            Phone.Shows("My Account", "Loan #3001001");
            // Linking makes cara, user 3, the owner of loan 3001001.
            Assert.Equal(3, Phone.Store.Loans.Single(l => l.LoanNumber == "3001001").OwnerId);
        }

        [Fact]
        public void NoLoanLandingPage()
        {
            Phone.Start();
            Phone.LogIn("cara.noloan@example.com", "N0Loan$yet");
            Phone.Shows("[UserLoanOptionsPage]", "You have no active loans.", "(Apply for a Loan)", "(Link an Existing Loan)");
            // Login alone records a device entry for user 3.
            Assert.Contains(Phone.Store.DeviceInfos, d => d.UserId == 3);
        }

        [Fact]
        public void PendingApplicationsFromLandingPage()
        {
            Phone.Start();
            Phone.LogIn("cara.noloan@example.com", "N0Loan$yet");
            Screen.Tap("Pending Applications");
            Phone.Shows("[PendingApplicationsPage]", "Coming Soon...");
        }

        [Fact]
        public void ResetPasswordMailsTemporaryPassword()
        {
            Phone.Start();
            Screen.Tap("Forgot your password?");
            Screen.Type("Email Address", "bob.single@example.com");
            Screen.Tap("Submit");
            Phone.Shows("*** New Account Created.", "An Email with your temporary password will be sent to you shortly.");
            Screen.Answer("Ok");
            Phone.Shows("[LoginPage]");
            Assert.Contains(Phone.Store.Mails, m => m.To == "bob.single@example.com" && m.Subject == "Password reset");
        }

        [Fact]
        public void ContinueWithApplicationIdOpensDocumentUpload()
        {
            SubmitApplicationId();
            // No document is ticked yet, so Upload and Send starts disabled.
            Phone.Shows("[DocumentUploadPage]", "- ( ) Proof of Income", "(Upload and Send) disabled");
        }
    }
}

/*
 * Checks the ways login and linking are refused: a wrong password, bad field formats, a required
 * upgrade or service outage, cancelled terms, a user without a loan who logs out, a loan already
 * owned by someone else, and an upload after the session has gone. The helper starts cara with the
 * biometric question still open. Most tests end by asserting that the store gained no tokens,
 * terms, owner change or uploads.
 */
using System.IO;
using System.Linq;
using Android.App;
using GarnoVel.AndroidHost;
using Xunit;

namespace GarnoVel.Tests.Jobs
{
    [Collection("Device")]
    public class LoginErrorTests
    {
        [Fact]
        public void WrongPasswordIsRefused()
        {
            Phone.Start();
            // The password differs from Ann's "Passw0rd!" only in its last character.
            Phone.Enter("ann.borrower@example.com", "Passw0rd?");
            Phone.Shows("[LoginPage]", "*** Failed", "The username and password combination failed to authenticate.");
            Assert.Empty(Phone.Store.Tokens);
        }

        [Fact]
        public void LoginPageChecksItsFieldsBeforeCallingTheServer()
        {
            Phone.Start();
            // Both checks run on the page itself: first an empty password, then a nine-digit
            // number, which is neither an e-mail address nor ten digits.
            Phone.Enter("ann.borrower@example.com", "");
            Phone.Shows("Please enter your password.");
            Screen.Answer("Ok");
            Phone.Enter("555555010", "Passw0rd!");
            Phone.Shows("Please enter a valid email address or 10-digit account number.");
            Assert.Empty(Phone.Store.Tokens);
        }

        [Fact]
        public void UpgradeRequiredOrServiceDownBlocksLogIn()
        {
            Phone.Start();
            // A minimum version of 99 blocks login; the later lines clear it and mark the service
            // down instead.
            Phone.Store.Availability.MinVersion = 99;
            Phone.Enter("ann.borrower@example.com", "Passw0rd!");
            Phone.Shows("*** Upgrade Notice", "This version of the app is no longer supported.");
            Screen.Answer("Cancel");
            Phone.Store.Availability.MinVersion = 0;
            Phone.Store.Availability.IsAvailable = false;
            Phone.Store.Availability.Message = "Down for maintenance";
            // Tapping Log In again reruns the availability check against the changed store.
            Screen.Tap("Log In");
            Phone.Shows("*** Service Unavailable", "Down for maintenance");
            Screen.Answer("Ok");
            Phone.Shows("[LoginPage]");
            Assert.Empty(Phone.Store.Tokens);
        }

        [Fact]
        public void TermsCancelledLogsOut()
        {
            Phone.Start();
            Phone.LogIn("bob.single@example.com", "Secr3t#Pass");
            Screen.Tap("Cancel");
            // Cancelling the terms logs out but keeps the user name in the field.
            Phone.Shows("[LoginPage]", "[Email Address: bob.single@example.com]");
            Assert.Empty(Phone.Store.AcceptedTerms);
        }

        static void LogInCara(string biometricAnswer)
        {
            LoginJobsTests.EnterCaraWithoutLoanFeature();
            // Answers the biometric question that the helper leaves open.
            Screen.Answer(biometricAnswer);
        }

        [Fact]
        public void UserWithoutLoanWhoDeclinesToLinkIsLoggedOutWithoutBiometrics()
        {
            LogInCara("Yes");
            Phone.Shows("[AssociateLoanMessagePage]");
            Screen.Tap("Not Now, Log Out");
            Phone.Shows("[LoginPage]");
            // Saying Yes to biometrics and then logging out without a loan leaves biometric login
            // unset.
            Assert.Null(DeviceScreen.Biometric);
        }

        [Fact]
        public void LoanLinkedToAnotherUserIsRefused()
        {
            LogInCara("No");
            Screen.Tap("I Have My Information, Proceed");
            LoginJobsTests.SubmitLoan("101", "1001001", "1111", "1980-05-01");
            Phone.Shows("[AssociateLoanPage]", "An account has already been registered for that loan.");
            // The refused link leaves loan 1001001 with its original owner, user 1.
            Assert.Equal(1, Phone.Store.Loans.Single(l => l.LoanNumber == "1001001").OwnerId);
        }

        [Fact]
        public void ExpiredApplicationSessionReturnsToAssociateApplication()
        {
            LoginJobsTests.SubmitApplicationId();
            // Writes a small file into the temp folder for the file picker to return.
            File.WriteAllBytes(Path.Combine(Path.GetTempPath(), "id.pdf"), new byte[] { 37, 80, 68, 70 });
            Screen.Pick(Path.Combine(Path.GetTempPath(), "id.pdf"));
            Screen.Tap("Upload Documents");
            Screen.Answer("Choose from Files");
            Screen.Tap("Photo ID");
            // Clearing the tokens before sending makes the upload fail as an expired session.
            Phone.Store.Tokens.Clear();
            Screen.Tap("Upload and Send");
            Phone.Shows("*** Upload Failed");
            Screen.Answer("Ok");
            Phone.Shows("[AssociateApplicationPage]");
            // The failed send must store no upload, and the app goes back to the application page.
            Assert.Empty(Phone.Store.Uploads);
        }
    }
}

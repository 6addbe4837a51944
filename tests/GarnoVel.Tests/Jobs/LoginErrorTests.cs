using System.Linq;
using System.Reflection;
using Android.App;
using Core.Services;
using GarnoVel.AndroidHost;
using GarnoVel.LoanTracker.ViewModels;
using Xunit;

namespace GarnoVel.Tests.Jobs
{
    [Collection("Device")]
    public class LoginErrorTests
    {
        static void Enter(string user, string password) { Screen.Type("Email Address", user); Screen.Type("Password", password); Screen.Tap("Log In"); }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Phone.Start();
            Enter("ann.borrower@example.com", "Passw0rd?");
            Phone.Shows("[LoginPage]", "*** Failed", "The username and password combination failed to authenticate.");
            Assert.Empty(Phone.Store.Tokens);
        }

        [Fact]
        public void LoginPageChecksItsFieldsBeforeCallingTheServer()
        {
            Phone.Start();
            Enter("ann.borrower@example.com", "");
            Phone.Shows("Please enter your password.");
            Screen.Answer("Ok");
            Enter("555555010", "Passw0rd!");
            Phone.Shows("Please enter a valid email address or 10-digit account number.");
            Assert.Empty(Phone.Store.Tokens);
        }

        [Fact]
        public void UpgradeRequiredOrServiceDownBlocksLogIn()
        {
            Phone.Start();
            Phone.Store.Availability.MinVersion = 99;
            Enter("ann.borrower@example.com", "Passw0rd!");
            Phone.Shows("*** Upgrade Notice", "This version of the app is no longer supported.");
            Screen.Answer("Cancel");
            Phone.Store.Availability.MinVersion = 0;
            Phone.Store.Availability.IsAvailable = false;
            Phone.Store.Availability.Message = "Down for maintenance";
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
            Phone.Shows("[LoginPage]", "[Email Address: bob.single@example.com]");
            Assert.Empty(Phone.Store.AcceptedTerms);
        }

        static void LogInCara(string biometricAnswer)
        {
            Phone.Start();
            Phone.Store.AppFeatures["LoginWithoutLoanFeature"]["IsAvailable"] = false;
            Screen.Stop();
            Screen.Start();
            Enter("cara.noloan@example.com", "N0Loan$yet");
            Screen.Answer(biometricAnswer);
        }

        [Fact]
        public void UserWithoutLoanWhoDeclinesToLinkIsLoggedOutWithoutBiometrics()
        {
            LogInCara("Yes");
            Phone.Shows("[AssociateLoanMessagePage]");
            Screen.Tap("Not Now, Log Out");
            Phone.Shows("[LoginPage]");
            Assert.Null(DeviceScreen.Biometric);
        }

        [Fact]
        public void LoanLinkedToAnotherUserIsRefused()
        {
            LogInCara("No");
            Screen.Tap("I Have My Information, Proceed");
            Screen.Type("Branch Number", "101");
            Screen.Type("Loan Number", "1001001");
            Screen.Type("Last 4 Digits of SSN", "1111");
            Screen.Type("Date of Birth", "1980-05-01");
            Screen.Tap("Submit");
            Phone.Shows("[AssociateLoanPage]", "An account has already been registered for that loan.");
            Assert.Equal(1, Phone.Store.Loans.Single(l => l.LoanNumber == "1001001").OwnerId);
        }

        [Fact]
        public void ExpiredApplicationSessionReturnsToAssociateApplication()
        {
            Phone.Start();
            Screen.Tap("Associate by Application ID");
            Screen.Type("Branch Number", "101");
            Screen.Type("Application Number", "7001");
            Screen.Type("Last 4 Digits of SSN", "5678");
            Screen.Type("Date of Birth", "1990-07-04");
            Screen.Tap("Submit");
            // The device stand-in cannot pick files (Xamarin.Essentials): the picked file is handed over as the picker returns it
            typeof(DocumentUploadViewModel).GetMethod("UpdateDocumentObject", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(DeviceScreen.CurrentPage.BindingContext, new object[] { new MediaResult { ContentType = "application/pdf", Name = "id.pdf", Path = "id.pdf", Source = new byte[] { 37, 80, 68, 70 } } });
            Screen.Tap("Photo ID");
            Phone.Store.Tokens.Clear();
            Screen.Tap("Upload and Send");
            Phone.Shows("*** Upload Failed");
            Screen.Answer("Ok");
            Phone.Shows("[AssociateApplicationPage]");
            Assert.Empty(Phone.Store.Uploads);
        }
    }
}

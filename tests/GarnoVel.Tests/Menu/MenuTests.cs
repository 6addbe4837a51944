/*
 * Checks the side menu by reading it from the screen's text dump, in which the menu follows a "==
 * menu ==" line and each item, and each badge number after its item, sits on its own line. The
 * tests compare the whole menu for a guest, a user with a loan and a user without one, open pages
 * from it, and watch the badge counts fall as notifications and messages are read.
 */
using System;
using System.Linq;
using Android.App;
using GarnoVel.AndroidHost;
using Xunit;

namespace GarnoVel.Tests.Menu
{
    [Collection("Device")]
    public class MenuTests
    {
        /// <summary>The open menu, one shown line after another.</summary>
        static string Menu()
        {
            var text = Screen.Text();
            // Skips the 11 characters of the marker and joins the remaining non-empty lines with
            // '|', so "== menu ==\nWelcome,\nTaxes\n" gives "Welcome,|Taxes".
            return string.Join("|", text.Substring(text.IndexOf("== menu ==\n") + 11).Split('\n', StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>The number on the menu item's badge, or "" when it shows none.</summary>
        static string Badge(string item)
        {
            var lines = Menu().Split('|');
            // A badge is the line just after its item: in "Communication|4|Loan Offer" the line
            // after Communication is "4", while the line after Loan Offer is an item name, which
            // is not all digits and gives "".
            var next = lines[Array.IndexOf(lines, item) + 1];
            return next.All(char.IsDigit) ? next : "";
        }

        /// <summary>
        /// Every call reopens the menu, taps the items in order and checks the bracketed page name.
        /// </summary>
        static void Opens(string page, params string[] items)
        {
            Phone.OpenFromMenu(items);
            Phone.Shows($"[{page}]");
        }

        [Fact]
        public void GuestUserWithLoanAndUserWithoutLoanEachSeeTheirMenu()
        {
            Phone.Start();
            Screen.Tap("Continue as Guest");
            // The guest menu shows no badges and no loan items.
            Assert.Equal("Welcome,|Find a Branch|Taxes|Additional Information|Website|Careers|Contact Us|Log Out", Menu());
            Screen.Tap("Log Out");

            Phone.LogInAnn();
            Screen.Menu();
            // The 4 after Communication is that item's badge, not a menu item.
            Assert.Equal("Welcome, Ann|Biometric [off]|My Account|Payment Methods|Documents|Communication|4|Loan Offer|My Branch|Find a Branch|Taxes|"
                + "Additional Information|Contact Us|Website|Careers|Profile|Settings|Log Out", Menu());
            Screen.Tap("Log Out");

            Phone.LogIn("cara.noloan@example.com", "N0Loan$yet");
            Screen.Menu();
            // A user without a loan gets Pending Applications in place of the loan items.
            Assert.Equal("Welcome,|My Account|Pending Applications|Find a Branch|Taxes|Additional Information|Website|Careers|Contact Us|Log Out", Menu());
        }

        [Fact]
        public void MenuItemsOpenTheirPages()
        {
            Phone.Start();
            Phone.LogInAnn();
            Opens("FormPostPage", "Payment Methods");
            Opens("MyDocumentsPage", "Documents", "My Documents");
            // Upload Documents and Messages are tapped without their group, which the call before
            // has already expanded.
            Opens("DocumentUploadPage", "Upload Documents");
            Opens("NotificationsPage", "Communication", "Notifications");
            Opens("MessagesPage", "Messages");
            Opens("ELoanOfferPage", "Loan Offer");
            Opens("TaxesWebView", "Taxes");
            Opens("SettingsPage", "Settings");
            Phone.OpenFromMenu("Careers");
            // Careers opens the server's careers URL outside the app rather than a page.
            Assert.Equal(Phone.Url + "/pages/careers", DeviceScreen.OpenedUris.Last().ToString());
            Phone.OpenFromMenu("Biometric");
            Phone.Shows("[MyAccountPage]");
            Screen.Menu();
            // Checking the Biometric item is what sets BiometricEnabled in the property store.
            Screen.Check("Biometric");
            Assert.True(App.Instance.PropertyStore.GetBool(Constants.BiometricEnabled));
            Screen.Tap("Log Out");

            Phone.LogIn("cara.noloan@example.com", "N0Loan$yet");
            Opens("PendingApplicationsPage", "Pending Applications");
            Opens("UserLoanOptionsPage", "My Account");
        }

        [Fact]
        public void ReadingANotificationOrAMessageLowersItsBadge()
        {
            Phone.Start();
            Phone.LogInAnn();
            Phone.OpenFromMenu("Communication");
            // Communication's 4 is the 1 unread notification plus the 3 unread messages.
            Assert.Equal(("4", "1", "3"), (Badge("Communication"), Badge("Notifications"), Badge("Messages")));

            Screen.Tap("Notifications");
            Screen.Tap("Payment due soon");
            Phone.Shows("[NotificationDetailPage]", "Your payment of $150.00 is due on 12/20/2026.");
            Screen.Back();
            Screen.Menu();
            // Reading the only unread notification removes its badge and brings Communication down
            // by one.
            Assert.Equal(("3", ""), (Badge("Communication"), Badge("Notifications")));
            Assert.True(Phone.Store.Notifications.Single(n => n.Id == 1).Read);

            Screen.Tap("Messages");
            Screen.Tap("Welcome back");
            Phone.Shows("[MessageDetailPage]", "Welcome back");
            Screen.Back();
            Screen.Menu();
            Assert.Equal("2", Badge("Messages"));

            // The banner on My Account opens its message too.
            Screen.Tap("My Account");
            Screen.Tap("You are eligible for renewal");
            Phone.Shows("[MessageDetailPage]", "Renew your loan", "Expires On : 12/31/2030");
            Screen.Back();
            Screen.Menu();
            // Reading the banner's message brings Messages from 2 to 1, and with no unread
            // notifications Communication now matches it.
            Assert.Equal(("1", "1"), (Badge("Communication"), Badge("Messages")));
            Assert.True(Phone.Store.Messages.Single(m => m.MessageUserId == 102).HasRead);
        }
    }
}

/*
 * Exercises the side menu and what hangs off it: push registration and alerts, My Branch, Find a
 * Branch by location and zip, the information pages and links, payment methods, a hosted page that
 * fails to load, the log viewer and document upload with its size limit. Two helpers read the
 * current page's view model and the last URI handed to the device. Most tests check the screen
 * text, the URIs opened, or the store's records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Core;
using Core.Views;
using GarnoVel.AndroidHost;
using SkiaSharp;
using Xam.Forms.Labs.Mvvm;
using Xunit;

namespace GarnoVel.Tests.Jobs
{
    [Collection("Device")]
    public class MenuJobsTests
    {
        /// <summary>
        /// Casts the current page's BindingContext to T; a page bound to another view model fails
        /// the cast.
        /// </summary>
        static T Vm<T>() => (T)DeviceScreen.CurrentPage.BindingContext;
        /// <summary>
        /// Returns the most recent URI the app asked the device to open.
        /// </summary>
        static string Opened() => DeviceScreen.OpenedUris.Last().AbsoluteUri;

        [Fact]
        public void PushRegistersTagsAndAForegroundPushAlertsAndRefreshes()
        {
            Phone.Start();
            Phone.LogInAnn();
            var tags = DeviceScreen.PushRegistrations.Last().Value;
            // Subset passes when every tag sent at registration is one of these six; they need not
            // all be present.
            Assert.Subset(tags.ToHashSet(), new HashSet<string> { "User:1", "DROID", "All", "BranchId:101", "1001001", "1002002" });
            Screen.Push("Payment posted", "Thanks");
            // A push that arrives while the app is in front becomes an alert and is added to the
            // Notifications list.
            Phone.Shows("*** Notification", "Thanks");
            Screen.Answer("OK");
            Phone.OpenFromMenu("Communication", "Notifications");
            Phone.Shows("- Payment posted");
            Screen.Pause();
            // While paused, the push becomes a system notification, and the list updates once the
            // app resumes.
            Screen.Push("Late", "Due Friday");
            Assert.Equal(("Late", "Due Friday"), (DeviceScreen.Notifications.Single().Title, DeviceScreen.Notifications.Single().Text));
            Screen.Resume();
            Phone.Shows("- Late");
        }

        [Fact]
        public void MyBranchShowsHoursAndOpensDirectionsAndDialler()
        {
            Phone.Start();
            Phone.LogInAnn();
            Phone.OpenFromMenu("My Branch");
            Phone.Shows("[BranchPage]", "- Springfield Main | My Branch", "100 Capitol Ave", "(555) 555-0111", "Sunday\nClosed\nMonday\n9:00");
            Screen.Tap("Get Directions");
            // The directions link carries the branch coordinates as the destination.
            Assert.Equal("http://maps.google.com/maps?saddr=Current%20Location&daddr=39.7990,-89.6440", Opened());
            Screen.Tap("(555) 555-0111");
            Screen.Answer("Yes");
            // The dialled URI keeps the displayed number's format, with the space escaped as %20.
            Assert.Equal("tel:(555)%20555-0111", Opened());
            Phone.OpenFromMenu("My Account");
            Screen.Tap("Loan #1001001");
            Screen.Answer("1002002");
            Phone.OpenFromMenu("My Branch");
            // My Branch follows the loan being shown: loan 1002002 belongs to the Chatham branch.
            Phone.Shows("- Chatham | My Branch", "20 Main St", "(555) 555-0121", "Monday\n8:30", "Saturday\nClosed");
        }

        [Fact]
        public void FindABranchNearMeAndByZipThenOpenOne()
        {
            Phone.Start();
            Screen.Tap("Continue as Guest");
            Screen.Tap("Find a Branch");
            Screen.Location(39.80, -89.64);
            // For this location the three nearby branches are listed in this order.
            Phone.Shows("- Springfield Main | 100 Capitol Ave\n- Chatham | 20 Main St\n- Decatur | 300 N Water St\n");
            Screen.Search("Search city", "61602");
            Phone.Shows("- Peoria | 500 Main St\n");
            Assert.DoesNotContain("Springfield Main", Screen.Text());
            Screen.Tap("Peoria");
            Phone.Shows("[BranchPage]", "Peoria", "Monday");
        }

        [Fact]
        public void FindABranchRefusesBadZipAndReportsNoBranchesOrUnknownArea()
        {
            Phone.Start();
            Screen.Tap("Continue as Guest");
            Screen.Tap("Find a Branch");
            // A four-digit zip is refused on format; 60601 is valid but has no branches, and 99999
            // finds no area at all.
            Screen.Search("Search city", "1234");
            Phone.Shows("Invalid Zip Code Format");
            Screen.Answer("OK");
            Screen.Search("Search city", "60601");
            Phone.Shows("Can't find any nearby branches.");
            Screen.Answer("Ok");
            Screen.Search("Search city", "99999");
            Phone.Shows("Can't find a good area for branch location");
            // None of the three searches may leave a list entry on the screen.
            Assert.DoesNotContain("\n- ", Screen.Text());
        }

        [Fact]
        public void InfoPagesShowTheirContentAndLinks()
        {
            Phone.Start();
            Screen.Tap("Continue as Guest");
            Phone.Shows("[CommunityPage]", "Throughout 60 years of operation, GarnoVel");
            Screen.Tap("Taxes");
            Phone.Shows($"[web {Phone.Url}/pages/taxes]", "taxes page of the lender's web site.");
            Phone.OpenFromMenu("Additional Information", "Education");
            Screen.Tap("Please be sure to go to equifax");
            Phone.Shows("[GetCreditReportPage]", "AnnualCreditReport.com");
            Screen.Back();
            Screen.Tap("https://www.consumerfinance.gov");
            Phone.Shows("== MoneySKILL [WebBrowserPage] ==", "[web https://www.moneyskill.org/]");
            Phone.OpenFromMenu("Privacy and Terms");
            Phone.Shows("[PrivacyPage]", "- Privacy Notice", "- Privacy Policy", "- Terms of Use");
            Screen.Tap("Terms of Use");
            Phone.Shows($"[web {LoanTracker.Constants.TermsOfUseUrl}]");
            Phone.OpenFromMenu("State Disclosures");
            Screen.Tap("South Carolina");
            Phone.Shows("[web https://www.lender.example/state-disclosures/sc]");
            Phone.OpenFromMenu("Contact Us");
            Screen.Tap("Submit a Complaint");
            Assert.Equal("https://www.garnovel.example/contact-us/", Opened());
            Phone.OpenFromMenu("Website");
            Assert.Equal("http://www.lender.example/", Opened());
        }

        [Fact]
        public void PaymentMethodsShowsTheSavedCardAndSavesANewOne()
        {
            Phone.Start();
            Phone.LogInAnn();
            Phone.OpenFromMenu("Payment Methods");
            Phone.Shows($"[web {Phone.Url}/hpg/cards]", "Visa ending in 4242");
            Screen.Type("Card number", "5555 4444 3333 1111");
            Screen.Tap("Save card");
            Phone.Shows("Mastercard ending in 1111");
            Assert.Equal("1111", Phone.Store.Users[0].Card.CardLast4);
        }

        [Fact]
        public void HostedPageThatFailsToLoadShowsTheWebErrorPage()
        {
            Phone.Start();
            // The saved-card page address is pointed at a local address, so the web view's load
            // fails.
            Phone.Store.LoanFeatures["HpgFeature"]["SavedCardUrl"] = "http://127.0.0.1:9/hpg/cards"; // nothing listens there
            Phone.LogInAnn();
            Phone.OpenFromMenu("Payment Methods");
            Phone.Shows("[WebErrorPage]", "Oops!!!", "1.0");
            Screen.Tap("Contact your branch");
            Screen.Answer("Yes");
            // The error page dials 555-555-0100, which is not the My Branch number 555-555-0111.
            Assert.Equal("tel:555-555-0100", Opened());
        }

        [Fact]
        public void LogViewerShowsLoggedEntriesAndClearEmptiesIt()
        {
            Phone.Start();
            global::Core.Logging.Logger.Trace("hello from the test");
            ViewFactory.Register<LogViewerPage, LogViewerViewModel>();
            // The log page is opened by registering its view model pairing and pushing it modally;
            // RunUntilIdle lets the push finish before the screen is read.
            Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(ViewFactory.CreatePage<LogViewerViewModel>());
            DeviceScreen.RunUntilIdle();
            Phone.Shows("[LogViewerPage]", "hello from the test", "Logging Page Opened");
            Screen.Tap("Copy");
            Assert.Contains("hello from the test", DeviceScreen.Shares.Single().Value);
            Screen.Tap("Clear");
            Screen.Answer("Yes");
            // After the clear, only the entry that records the clearing is left.
            Assert.Equal("Logs Manually Cleared.", Vm<LogViewerViewModel>().LogData.Single().Message);
            Screen.Tap("Close");
            Phone.Shows("[LoginPage]");
        }
        [Fact]
        public void UploadDocumentFromTheMenuAndRefuseOneOverTheSizeLimit()
        {
            Phone.Start();
            Phone.LogInAnn();
            Phone.OpenFromMenu("Documents", "Upload Documents");
            // Writes the file to the temp folder, picks it, tags it as Proof of Income and sends
            // it, so each call is one full upload.
            void Pick(string name, byte[] content)
            {
                File.WriteAllBytes(Path.Combine(Path.GetTempPath(), name), content);
                Screen.Pick(Path.Combine(Path.GetTempPath(), name));
                Screen.Tap("Upload Documents");
                Screen.Answer("Choose from Files");
                Screen.Tap("Proof of Income");
                Screen.Tap("Upload and Send");
            }
            // 6000 * 1024 = 6,144,000 bytes, which is over the 5,120 KB limit of 5,242,880 bytes,
            // so the upload is refused.
            Pick("big.pdf", new byte[6000 * 1024]);
            Phone.Shows("*** Upload Failed");
            Screen.Answer("Ok");
            Assert.Empty(Phone.Store.Uploads);
            Pick("paystub.pdf", new byte[10 * 1024]);
            Phone.Shows("*** Success");
            var sent = Phone.Store.Uploads.Single().Request;
            // 10 * 1024 = 10,240 bytes goes through unchanged: the decoded Base64 content is
            // exactly that long, with type 1, account 5001 and branch 101.
            Assert.Equal(("paystub.pdf", 1L, 5001, 101, 10240), (sent.Name, sent.TypeId, sent.AccountId, sent.BranchId, Convert.FromBase64String(sent.Content).Length));
            Screen.Answer("Ok");
            // A photo over the 5,120 KB limit (a PNG of 1200 x 1200 pixels stored without compression) is sent as a JPEG under it
            var photo = new SKBitmap(1200, 1200);
            photo.Erase(SKColors.SteelBlue);
            // Without filters and at compression level 0, the PNG stays close to the size of its
            // raw pixel data.
            var png = photo.PeekPixels().Encode(new SKPngEncoderOptions(SKPngEncoderFilterFlags.NoFilters, 0)).ToArray();
            Pick("photo.png", png);
            Phone.Shows("*** Success");
            sent = Phone.Store.Uploads.Last().Request;
            var codec = SKCodec.Create(new MemoryStream(Convert.FromBase64String(sent.Content)));
            // The last element confirms the PNG really was over 5,242,880 bytes, and the sent file
            // is renamed .jpeg, decodes as JPEG and keeps its width of 1200.
            Assert.Equal(("photo.jpeg", "image/jpeg", SKEncodedImageFormat.Jpeg, 1200, true), (sent.Name, sent.ContentType, codec.EncodedFormat, codec.Info.Width, png.Length > 5120 * 1024));
        }
    }
}

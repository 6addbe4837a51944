using System;
using GarnoVel.AndroidHost;
using Java.Util;
using Xunit;

namespace GarnoVel.Tests
{
    /// <summary>App.SetLocalization sets the designers' culture from the device's language; the app reads numbers the same under any language.</summary>
    [Collection("Device")]
    public class LocalizationTests
    {
        [Fact]
        public void LoginPageTextFollowsTheDeviceLanguage()
        {
            // Each Phone.Start builds the app again, so the device language is read afresh.
            Phone.Start();
            Phone.Shows("(Log In)");
            UnderDeviceLanguage("es_ES", () =>
            {
                Phone.Start();
                Phone.Shows("(Iniciar Sesión)");
            });
        }

        [Fact]
        public void AScriptTaggedDeviceLanguageStartsInEnglish()
        {
            // A locale carrying a script tag must still start up, and it falls back to English
            // text.
            UnderDeviceLanguage("zh_CN_#Hans", () =>
            {
                Phone.Start();
                Phone.Shows("(Log In)");
            });
        }

        [Fact]
        public void BranchCoordinatesReadTheSameUnderACommaDecimalLanguage()
        {
            // German writes decimals with a comma. The branch page opens only if the coordinates
            // are read without the device culture.
            UnderDeviceLanguage("de_DE", () =>
            {
                Phone.Start();
                Screen.Tap("Continue as Guest");
                Screen.Tap("Find a Branch");
                Screen.Search("Search city", "61602");
                Screen.Tap("Peoria");
                Phone.Shows("[BranchPage]", "Peoria", "Monday");
            });
        }

        static void UnderDeviceLanguage(string locale, Action steps)
        {
            // The finally block resets to en_US rather than to the earlier default, so later tests
            // start in English.
            Locale.Default = new Locale(locale);
            try
            {
                steps();
            }
            finally
            {
                Locale.Default = new Locale("en_US");
            }
        }
    }
}

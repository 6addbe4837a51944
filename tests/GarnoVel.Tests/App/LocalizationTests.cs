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
            Phone.Start();
            Phone.Shows("(Log In)");
            Locale.Default = new Locale("es_ES");
            try
            {
                Phone.Start();
                Phone.Shows("(Iniciar Sesión)");
            }
            finally
            {
                Locale.Default = new Locale("en_US");
            }
        }

        [Fact]
        public void AScriptTaggedDeviceLanguageStartsInEnglish()
        {
            Locale.Default = new Locale("zh_CN_#Hans");
            try
            {
                Phone.Start();
                Phone.Shows("(Log In)");
            }
            finally
            {
                Locale.Default = new Locale("en_US");
            }
        }

        [Fact]
        public void BranchCoordinatesReadTheSameUnderACommaDecimalLanguage()
        {
            Locale.Default = new Locale("de_DE");
            try
            {
                Phone.Start();
                Screen.Tap("Continue as Guest");
                Screen.Tap("Find a Branch");
                Screen.Search("Search city", "61602");
                Screen.Tap("Peoria");
                Phone.Shows("[BranchPage]", "Peoria", "Monday");
            }
            finally
            {
                Locale.Default = new Locale("en_US");
            }
        }
    }
}

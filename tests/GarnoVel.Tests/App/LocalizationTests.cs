using Java.Util;
using Xunit;

namespace GarnoVel.Tests
{
    /// <summary>App.SetLocalization sets the designers' culture from the device's language.</summary>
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
    }
}

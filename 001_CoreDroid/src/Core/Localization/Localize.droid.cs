using System;
using System.Globalization;
using System.Threading;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Localization.Localize))]
namespace Core.Localization
{
    public class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            // This default is always overwritten by the device locale on the next line.
            var netLanguage = "en";
            var androidLocale = Java.Util.Locale.Default;
            // Java locales use an underscore, for example en_US, while .NET cultures expect en-US.
            // A name .NET does not recognise falls back to English.
            netLanguage = androidLocale.ToString().Replace("_", "-"); // turns pt_BR into pt-BR
            System.Console.WriteLine("android:" + androidLocale.ToString());
            System.Console.WriteLine("net:" + netLanguage);
            System.Console.WriteLine(Thread.CurrentThread.CurrentCulture);
            System.Console.WriteLine(Thread.CurrentThread.CurrentUICulture);

            try
            {
                return new CultureInfo(netLanguage);
            }
            catch (CultureNotFoundException)
            {
                return new CultureInfo("en");
            }
        }
        public void SetLocale()
        {
            System.Globalization.CultureInfo ci = GetCurrentCultureInfo();
            // This changes only the calling thread's cultures; threads created later keep their
            // own defaults.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
    }
}

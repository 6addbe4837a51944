/*
 * Clears the cookies of the Android WebView cookie store whenever shared code calls
 * IWebCoockieService.
 */
using Android.Runtime;
using Android.Webkit;
using Java.Lang;
using Java.Util;
using Xamarin.Forms;

using GarnoVel.LoanTracker.Interfaces;
using GarnoVel.LoanTracker.Droid.ServicesDroid;

namespace GarnoVel.LoanTracker.Droid.ServicesDroid
{
    public class WebCoockieService : IWebCoockieService
    {
        public void ClearCookies()
        {
            CookieManager cookieManager = CookieManager.Instance;
            // Removes cookies for every site in the process-wide CookieManager, not only for one
            // domain.
            cookieManager.RemoveAllCookie();

        }
    }
}

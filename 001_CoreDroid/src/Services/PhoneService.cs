using Android.App;
using Android.Content;
using Xam.Forms.Labs.Services;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.PhoneService))]
namespace Core.Droid.Services
{
    public class PhoneService : IPhoneService
    {
        /// <summary>
        /// Opens the dialler with the number filled in; the user still places the call.
        /// </summary>
        public void DialNumber(string number)
        {
            var intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + number));
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }
    }
}

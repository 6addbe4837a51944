using Android.App;
using Android.Media;
using Core.Services;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.SoundService))]
namespace Core.Droid.Services
{
    public class SoundService : ISoundService
    {
        /// <summary>
        /// Every system sound plays the device's default notification tone.
        /// </summary>
        public void PlaySystemSound(eSystemSound sound)
        {
            var uri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
            RingtoneManager.GetRingtone(Application.Context, uri)?.Play();
        }
    }
}

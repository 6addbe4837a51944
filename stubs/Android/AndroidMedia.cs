// Stand-in for Android.Net.Uri and Android.Media's ringtones: the device has no speaker, so a ringtone plays silently.
namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string uri;
        Uri(string uri) { this.uri = uri; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => uri;
    }
}

namespace Android.Media
{
    public enum RingtoneType { Notification = 2 }

    public class Ringtone : Java.Lang.Object
    {
        public void Play() { }
    }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/notification_sound");
        public static Ringtone GetRingtone(Android.Content.Context context, Android.Net.Uri ringtoneUri) => new Ringtone();
    }
}

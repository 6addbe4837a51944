// Stand-in for Essentials' Android Launcher, PhoneDialer, Share and AppInfo: what they open goes to the Android stand-in's StartActivity (DeviceScreen.OpenedUris).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri) => Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.OriginalString)));

        public static Task OpenAsync(OpenFileRequest request) =>
            Start(new Intent(Intent.ActionView).SetDataAndType(Android.Net.Uri.Parse(new Uri(request.File.FullPath).AbsoluteUri), request.File.ContentType));

        internal static Task Start(Intent intent)
        {
            Application.Context.StartActivity(intent);
            return Task.CompletedTask;
        }
    }

    public class OpenFileRequest
    {
        public ReadOnlyFile File { get; set; }
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => Launcher.Start(new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + number)));
    }

    public static class AppInfo
    {
        public static void ShowSettingsUI() =>
            Launcher.Start(new Intent("android.settings.APPLICATION_DETAILS_SETTINGS", Android.Net.Uri.Parse("package:" + Application.Context.PackageName)));
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            // Only recorded; Essentials opens Android's share chooser.
            lock (DeviceScreen.Shares) DeviceScreen.Shares.Add(new KeyValuePair<string, string>(request.Title, request.Text));
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        internal readonly string Text, Title;
        public ShareTextRequest(string text, string title) { Text = text; Title = title; }
    }
}

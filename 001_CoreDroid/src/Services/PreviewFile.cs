using Android.App;
using Android.Content;
using Core.Services;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.PreviewFile))]
namespace Core.Droid.Services
{
    public class PreviewFile : IPreviewFile
    {
        /// <summary>
        /// Lets the user pick an app that views PDFs; the title heads the chooser.
        /// </summary>
        public void Preview(string fileUri, string title)
        {
            var intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(Android.Net.Uri.Parse(fileUri), "application/pdf");
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.GrantReadUriPermission);
            Application.Context.StartActivity(Intent.CreateChooser(intent, title));
        }
    }
}

// Stand-in for Acr.UserDialogs (UserDialogs.Instance, IUserDialogs): spinners are plain state, alerts go through the visible page.
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true);
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogsImpl();
    }

    class UserDialogsImpl : IUserDialogs
    {
        /// <summary>
        /// Shows nothing on screen and ignores title, onCancel and cancelText, unlike
        /// Acr.UserDialogs, which displays a progress dialog.
        /// </summary>
        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true)
        {
            var dialog = new Dialog();
            if (show)
                dialog.Show();
            return dialog;
        }

        /// <summary>
        /// Disposing the returned object does not dismiss the alert in this stub.
        /// </summary>
        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            AlertAsync(message, title, okText);
            return new Dialog();
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            var page = VisiblePage(Application.Current?.MainPage);
            return page == null ? Task.CompletedTask : page.DisplayAlert(title, message, okText ?? "OK");
        }

        // Top modal page first, then down through navigation and master-detail pages.
        static Page VisiblePage(Page page)
        {
            page = page?.Navigation.ModalStack.LastOrDefault() ?? page;
            while (page is NavigationPage || page is MasterDetailPage)
                page = page is NavigationPage nav ? nav.CurrentPage : ((MasterDetailPage)page).Detail;
            return page;
        }
    }
}

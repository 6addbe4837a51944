using System.Threading.Tasks;
using Core.Views;
using Rg.Plugins.Popup.Services;
using Xam.Forms.Labs.Mvvm;

namespace Core
{
    /// <summary>View model of a popup; setting IsShowing to false closes it and ends DisplayPopup with ResultObject.</summary>
    public class PopupViewModel : CoreViewModel
    {
        TaskCompletionSource<object> closed;

        public object ResultObject { get; set; }

        /// <summary>Whether a tap outside the popup closes it.</summary>
        public bool BackgroundDismiss { get; set; } = true;

        public bool IsShowing
        {
            get => GetProperty<bool>();
            set
            {
                SetProperty(value);
                if (!value)
                    closed?.TrySetResult(ResultObject);
            }
        }

        public virtual void Close() => IsShowing = false;

        internal Task<object> Showing()
        {
            closed = new TaskCompletionSource<object>();
            IsShowing = true;
            return closed.Task;
        }
    }

    public static class NavigationExtensions
    {
        /// <summary>Shows the popup page of the view model; completes with its ResultObject once it closes.</summary>
        public static async Task<object> DisplayPopup(this ViewModelNavigation navigation, PopupViewModel viewModel)
        {
            var page = (BasePopupPage)ViewFactory.CreatePage<PopupViewModel>((object)viewModel);
            var result = viewModel.Showing();
            await PopupNavigation.Instance.PushAsync(page);
            return await result;
        }
    }
}

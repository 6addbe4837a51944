// Stand-in for Rg.Plugins.Popup's PopupNavigation: popups are pushed and popped as modal pages of the current Forms navigation.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();
    }

    class PopupNavigationImpl : IPopupNavigation
    {
        static INavigation Navigation => Application.Current.MainPage.Navigation;

        public IReadOnlyList<PopupPage> PopupStack =>
            Application.Current?.MainPage?.Navigation.ModalStack.OfType<PopupPage>().ToList() ?? new List<PopupPage>();

        public Task PushAsync(PopupPage page, bool animate = true) => Navigation.PushModalAsync(page, animate);

        public Task PopAsync(bool animate = true) =>
            PopupStack.Count == 0 ? Task.CompletedTask : RemovePageAsync(PopupStack.Last(), animate);

        public async Task PopAllAsync(bool animate = true)
        {
            while (Navigation.ModalStack.LastOrDefault() is PopupPage)
                await Navigation.PopModalAsync(animate);
        }

        // Forms can only take the top modal page off, so a popup covered by another modal page stays.
        public Task RemovePageAsync(PopupPage page, bool animate = true) =>
            Navigation.ModalStack.LastOrDefault() == page ? Navigation.PopModalAsync(animate) : Task.CompletedTask;
    }
}

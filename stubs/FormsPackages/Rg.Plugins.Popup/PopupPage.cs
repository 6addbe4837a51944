// Stand-in for Rg.Plugins.Popup's PopupPage: a ContentPage shown as a modal page by PopupNavigation.
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

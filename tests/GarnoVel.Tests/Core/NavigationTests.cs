using System.Linq;
using System.Threading.Tasks;
using Core;
using GarnoVel.Tests.Core.ViewModels;
using GarnoVel.Tests.Core.Views;
using Xamarin.Forms;
using Xunit;

namespace GarnoVel.Tests.Core.ViewModels
{
    /// <summary>
    /// Pages are matched by name: XViewModel in the ViewModels namespace opens XPage in the Views
    /// namespace.
    /// </summary>
    public class FirstViewModel : CoreViewModel { }
    public class SecondViewModel : CoreViewModel { }
    public class AskViewModel : PopupViewModel { }
}

namespace GarnoVel.Tests.Core.Views
{
    public class FirstPage : ContentPage { }
    public class SecondPage : ContentPage { }
    public class AskPage : global::Core.Views.BasePopupPage { }
}

namespace GarnoVel.Tests.Core
{
    /// <summary>View model navigation on a menu app: MasterDetailPage whose Detail is a NavigationPage.</summary>
    [Collection("Device")]
    public class NavigationTests
    {
        readonly NavigationPage detail;
        readonly Application app;
        readonly CoreViewModel menuRoot = new FirstViewModel();

        public NavigationTests()
        {
            // This must run before the Application below is created.
            FormsTestPlatform.Init();
            // menuRoot is the binding context of the detail's root page, so its Navigation works
            // on this detail stack.
            detail = new NavigationPage(new ContentPage { BindingContext = menuRoot });
            app = new Application { MainPage = new MasterDetailPage { Master = new ContentPage { Title = "Menu" }, Detail = detail } };
        }

        [Fact]
        public async Task PushModalPopReplaceAndClearWorkOnTheDetailAndModalStacks()
        {
            var first = new FirstViewModel();
            // The push lands on the Detail NavigationPage, not on the MasterDetailPage.
            await menuRoot.Navigation.PushAsync(first);
            Assert.IsType<FirstPage>(detail.CurrentPage);
            Assert.Same(first, detail.CurrentPage.BindingContext);

            // true pushes modally, wrapped in a NavigationPage; CurrentPage then reports the page
            // inside the modal.
            await first.Navigation.PushAsync(new SecondViewModel(), true);
            var modal = Assert.IsType<NavigationPage>(app.MainPage.Navigation.ModalStack.Single());
            Assert.IsType<SecondPage>(first.Navigation.CurrentPage());
            // Pop closes the modal.
            await first.Navigation.PopAsync();
            Assert.Empty(app.MainPage.Navigation.ModalStack);

            await first.Navigation.ReplaceAsync(new SecondViewModel());
            // Replace swaps the top page and leaves the root ContentPage below it.
            Assert.Equal(new[] { typeof(ContentPage), typeof(SecondPage) }, detail.Navigation.NavigationStack.Select(p => p.GetType()));

            // Clear removes the root as well, leaving only the new page.
            await first.Navigation.ClearAndReplaceAsync(new FirstViewModel());
            Assert.IsType<FirstPage>(detail.Navigation.NavigationStack.Single());
        }

        [Fact]
        public async Task DisplayPopupEndsWithTheResultWhenTheViewModelCloses()
        {
            var ask = new AskViewModel();
            // Left unawaited: the task completes only when the view model closes.
            var shown = menuRoot.Navigation.DisplayPopup(ask);
            Assert.IsType<AskPage>(app.MainPage.Navigation.ModalStack.Single());

            // The ResultObject set before Close is what the task returns.
            ask.ResultObject = true;
            ask.Close();

            Assert.Equal(true, await shown);
            Assert.Empty(app.MainPage.Navigation.ModalStack);
        }
    }
}

// Stand-in for XLabs (Xam.Forms.Labs.Mvvm): ViewModel, ViewModelNavigation and ViewFactory, as the app calls them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xam.Forms.Labs.Mvvm
{
    public abstract class ViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ViewModelNavigation Navigation { get; set; } = new ViewModelNavigation(null);

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Works on the app's live navigation: the top modal NavigationPage if one is showing, else the
    /// Detail of a MasterDetailPage/FlyoutPage, else the main page; without an Application, the page's own.
    /// </summary>
    public class ViewModelNavigation
    {
        readonly INavigation fallback;

        /// <summary>
        /// The navigation given here is kept only as the fallback for when no Application page
        /// exists, whereas XLabs' ViewModelNavigation forwards each call to the INavigation it is
        /// given.
        /// </summary>
        public ViewModelNavigation(INavigation navigation) { fallback = navigation; }

        static Page MainPage => Application.Current?.MainPage;

        static Page TopModal => MainPage?.Navigation.ModalStack.LastOrDefault(p => p is NavigationPage);

        static Page Root
        {
            get
            {
                var main = MainPage;
                if (main is MasterDetailPage md) return md.Detail;
                if (main is FlyoutPage fp) return fp.Detail;
                return main;
            }
        }

        INavigation Current => (TopModal ?? Root)?.Navigation ?? fallback;

        public Task PushAsync(Page page, bool animated = true) => Current.PushAsync(page, animated);

        public Task PushAsync<TViewModel>(Action<TViewModel, Page> destinationCallback = null, bool isModal = false) where TViewModel : ViewModel
            => Push(ViewFactory.CreatePage(destinationCallback), isModal);

        public Task PushAsync<TViewModel>(TViewModel viewModel, bool isModal = false) where TViewModel : ViewModel
            => Push(ViewFactory.CreatePage<TViewModel>((object)viewModel), isModal);

        public Task PushModalAsync<TViewModel>(Action<TViewModel, Page> destinationCallback = null, bool animated = true) where TViewModel : ViewModel
            => Push(ViewFactory.CreatePage(destinationCallback), true, animated);

        // A modal opens in its own NavigationPage, so its page can push and pop; while a modal shows, the next one is pushed inside it.
        Task Push(Page page, bool isModal, bool animated = true)
        {
            if (isModal && TopModal == null && MainPage != null)
                return MainPage.Navigation.PushModalAsync(new NavigationPage(page), animated);
            return Current.PushAsync(page, animated);
        }

        public Task PopAsync(bool animated = true, bool isModal = false)
        {
            var modal = TopModal;
            if (modal != null && (isModal || modal.Navigation.NavigationStack.Count <= 1))
                return PopModalAsync(animated);
            return Current.PopAsync(animated);
        }

        public Task PopModalAsync(bool animated = true) => (MainPage?.Navigation ?? fallback).PopModalAsync(animated);

        public Task PopToRootAsync(bool animated = true) => Current.PopToRootAsync(animated);

        public Page CurrentPage() => Current.NavigationStack.LastOrDefault() ?? TopModal ?? Root;

        public void RemovePage(Page page)
        {
            var nav = MainPage == null ? fallback : MainPage.Navigation.ModalStack.OfType<NavigationPage>().Reverse<Page>().Concat(new[] { Root })
                .Select(p => p?.Navigation).FirstOrDefault(n => n != null && n.NavigationStack.Contains(page));
            nav?.RemovePage(page);
        }

        public async Task ReplaceAsync<TViewModel>(TViewModel viewModel, bool animated = true) where TViewModel : ViewModel
        {
            var old = CurrentPage();
            await Current.PushAsync(ViewFactory.CreatePage<TViewModel>((object)viewModel), animated);
            RemovePage(old);
        }

        public async Task ClearAndReplaceAsync<TViewModel>(TViewModel viewModel, bool animated = true) where TViewModel : ViewModel
        {
            var nav = Current;
            var page = ViewFactory.CreatePage<TViewModel>((object)viewModel);
            await nav.PushAsync(page, animated);
            foreach (var old in nav.NavigationStack.Where(p => p != page).ToList())
                nav.RemovePage(old);
        }
    }

    /// <summary>
    /// Maps view model types to page types. An unregistered view model X.ViewModels.NameViewModel maps to
    /// X.Views.NamePage in its own assembly.
    /// </summary>
    public static class ViewFactory
    {
        static readonly Dictionary<Type, Type> views = new Dictionary<Type, Type>();

        public static void Register<TView, TViewModel>() where TView : Page where TViewModel : ViewModel
            => views[typeof(TViewModel)] = typeof(TView);

        public static Page CreatePage<TViewModel>(Action<TViewModel, Page> initialiser = null) where TViewModel : ViewModel
            => Create(typeof(TViewModel), null, (vm, page) => initialiser?.Invoke((TViewModel)vm, page));

        public static Page CreatePage<TViewModel>(object viewModel) where TViewModel : ViewModel
            => Create(viewModel?.GetType() ?? typeof(TViewModel), (ViewModel)viewModel, null);

        static Page Create(Type viewModelType, ViewModel viewModel, Action<ViewModel, Page> initialiser)
        {
            var page = (Page)Activator.CreateInstance(GetViewType(viewModelType));
            viewModel = viewModel ?? (ViewModel)Activator.CreateInstance(viewModelType);
            viewModel.Navigation = new ViewModelNavigation(page.Navigation);
            initialiser?.Invoke(viewModel, page);
            page.BindingContext = null;
            page.BindingContext = viewModel;
            return page;
        }

        static Type GetViewType(Type viewModelType)
        {
            if (views.TryGetValue(viewModelType, out var view))
                return view;
            // An unregistered view model falls back to this naming convention here, whereas XLabs'
            // ViewFactory throws for any view model that was not registered.
            var name = viewModelType.FullName.Replace(".ViewModels.", ".Views.");
            if (name.EndsWith("ViewModel"))
                name = name.Substring(0, name.Length - "ViewModel".Length) + "Page";
            return viewModelType.Assembly.GetType(name) ?? throw new InvalidOperationException("Unknown View for ViewModel " + viewModelType.FullName);
        }
    }
}

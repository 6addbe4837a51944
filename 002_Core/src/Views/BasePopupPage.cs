using System.ComponentModel;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace Core.Views
{
    /// <summary>Popup page for a PopupViewModel: it goes away when the view model's IsShowing turns false; back asks the view model to close.</summary>
    public class BasePopupPage : PopupPage
    {
        PopupViewModel viewModel;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (viewModel != null)
                viewModel.PropertyChanged -= ViewModelPropertyChanged;
            viewModel = BindingContext as PopupViewModel;
            if (viewModel != null)
                viewModel.PropertyChanged += ViewModelPropertyChanged;
        }

        async void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(PopupViewModel.IsShowing) && !viewModel.IsShowing)
                await PopupNavigation.Instance.RemovePageAsync(this);
        }

        protected override bool OnBackButtonPressed()
        {
            viewModel?.HandleClose();
            return true;
        }
    }
}

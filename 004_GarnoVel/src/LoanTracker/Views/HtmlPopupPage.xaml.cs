/*
 * Builds a popup in code that shows bound HTML in a zoomable web view over a close button, with
 * the title, HTML, button text and close command all taken from the binding context.
 */
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Core.Helpers;
using Core.Views;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class HtmlPopupPage : BasePopupPage
    {
        public HtmlPopupPage()
        {
            InitializeComponent();
        }

        #region Content

        void InitializeComponent()
        {
            this.SetBinding(TitleProperty, new Binding("Title"));

            var boxView = new BoxView
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                CornerRadius = 5,
            };
            Grid.SetRowSpan(boxView, 2);

            var htmlSource = new HtmlWebViewSource();
            htmlSource.SetBinding(HtmlWebViewSource.HtmlProperty, new Binding("Html"));

            var webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            webView.SetValue(Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WebView.EnableZoomControlsProperty, true);
            webView.SetValue(Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WebView.DisplayZoomControlsProperty, true);
            webView.Source = htmlSource;

            var scrollView = new ScrollView
            {
                BackgroundColor = Color.White,
                Margin = 10,
                Content = webView
            };
            Grid.SetRow(scrollView, 0);

            var closeButton = new Button
            {
                Margin = new Thickness(10, 0, 10, 10),
                Style = Styles.GreenButtonStyle,
            };
            Grid.SetRow(closeButton, 1);
            closeButton.SetBinding(Button.TextProperty, new Binding("CloseButtonText"));
            closeButton.SetBinding(Button.CommandProperty, new Binding("CloseCommand"));

            var grid = new Grid
            {
                Margin = 10,
                
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) }
                },

                Children =
                {
                    boxView,
                    scrollView,
                    closeButton,
                }
            };

            Content = grid;
        }

        #endregion
    }
}

/*
 * Extends the Forms WebView with two bindable properties, a Command and a ShowDisclosure flag,
 * each stored through GetValue and SetValue so they can take part in data binding.
 */
using Xamarin.Forms;

namespace Core.Views
{
    public class IntegratedWebView : WebView
    {
        public Command Command
        {
            get { return (Command)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public bool ShowDisclosure
        {
            get { return (bool)GetValue(ShowDisclosureProperty); }
            set { SetValue(ShowDisclosureProperty, value); }
        }

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command", typeof(Command), typeof(IntegratedWebView));
        /// <summary>
        /// ShowDisclosure is true until something sets it.
        /// </summary>
        public static readonly BindableProperty ShowDisclosureProperty =
            BindableProperty.Create("ShowDisclosure", typeof(bool), typeof(IntegratedWebView), true);
    }
}

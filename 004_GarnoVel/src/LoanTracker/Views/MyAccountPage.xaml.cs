/*
 * Shows the account page: the constructor loads the XAML, sets a code-built template for the
 * message list and starts two label animations, and each appearance asks the view model to
 * refresh.
 */
using System;
using Core.Controls;
using Core.Logging;
using Core.Messages;
using Core.Services.Connectivity;
using GarnoVel.LoanTracker.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyAccountPage : Core.Views.ExtendedContentPage
	{
        #region Constructor
        public MyAccountPage()
		{
            try
            {
                // Setup exceptions are logged and swallowed, so the page still constructs.
                InitializeComponent();
                MessagesStack.ItemTemplate = CreateMessageItemTemplate();
                // Animates the label back to its layout position over 6000 milliseconds; the calls
                // are not awaited, so both animations run together.
                lbl_RenewalOffer.TranslateTo(0, 0, 6000);
                lbl_ELoanOffer.TranslateTo(0, 0, 6000);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // BindingContext must already be a MyAccountViewModel, or this cast throws.
            var vm = (MyAccountViewModel)BindingContext;
            vm.RefreshOnAppearing();
        }

        private static DataTemplate CreateMessageItemTemplate()
        {
            // Runs for each displayed message, building a frame with its title label and a
            // single-tap recognizer.
            return new DataTemplate(() =>
            {
                var tapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // Both bindings resolve against the message item, which supplies TapCommand and
                // MessageTitle.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "TapCommand");

                var titleLabel = new Label { Style = Styles.MessagePopUpLabelStyle };
                titleLabel.SetBinding(Label.TextProperty, "MessageTitle");

                var stackLayout = new StackLayout
                {
                    Padding = new Thickness(5.0),
                    Orientation = StackOrientation.Horizontal
                };
                stackLayout.Children.Add(titleLabel);

                var frame = new Frame
                {
                    Style = Styles.MessageListItemFrameStyle,
                    Content = stackLayout
                };
                frame.GestureRecognizers.Add(tapGestureRecognizer);
                return frame;
            });
        }
    }
}

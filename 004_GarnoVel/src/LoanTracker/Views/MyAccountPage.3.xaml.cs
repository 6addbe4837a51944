using Core.Views;
using GarnoVel.LoanTracker.Resources;
using Xamarin.Forms;


namespace GarnoVel.LoanTracker.Views
{
    public partial class MyAccountPage : ExtendedContentPage
    {
        private Xamarin.Forms.Label lbl_RenewalOffer;

        private Xamarin.Forms.Label lbl_ELoanOffer;

        private static DataTemplate CreateMessageItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var tapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // Binding paths are strings resolved against each message item, so a misspelled
                // name fails silently at runtime.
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
                // Attached to the frame rather than the label, so a tap anywhere on the card,
                // padding included, fires the command.
                frame.GestureRecognizers.Add(tapGestureRecognizer);
                return frame;
            });
        }
    }
}

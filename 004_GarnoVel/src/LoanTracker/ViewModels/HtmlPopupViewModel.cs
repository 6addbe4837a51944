/*
 * Holds the HTML and close-button caption for a popup and hides the popup by clearing IsShowing.
 * The view's command and HandleClose both go through the same Close.
 */
using System.Windows.Input;
using Core;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class HtmlPopupViewModel : PopupViewModel
    {
        public string Html
        {
            get => GetProp<string>();
            set => SetProp(value);
        }

        public string CloseButtonText
        {
            get => GetProp<string>();
            set => SetProp(value);
        }

        /// <summary>
        /// Backing for the view's Close command
        /// </summary>
        public ICommand CloseCommand => GetCommand(Close);
        

        /// <summary>
        /// Sends the base class close request down the same path as the command.
        /// </summary>
        public override void HandleClose()
        {
            Close();
        }

        public void Close()
        {
            IsShowing = false;
        }
    }
}

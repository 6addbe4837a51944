/*
 * Holds one settings row: its icon, its description and the command run when the row is tapped.
 */
namespace GarnoVel.LoanTracker.ViewModels
{
    using Core;
    using System.Windows.Input;

    public class SettingsItemModel : CoreViewModel
    {
        public string Icon { get; set; }
        public string Description { get; set; }
        public ICommand TapCommand { get; set; }
    }
}

/*
 * A menu entry view model with a name, tap and toggle commands, a badge count with a derived
 * visibility flag, and a toggle state.
 */
using Core;
using System.Windows.Input;

namespace GarnoVel.LoanTracker.Models
{
    public class MenuItemModel : CoreViewModel
    {
        public string Name { get; set; }
        public ICommand TapCommand { get; set; }
        public ICommand ToggleCommand { get; set; }
        private int badge;
        /// <summary>
        /// The setter raises a change for both Badge and ShowBadge, because ShowBadge is computed
        /// from Badge and has no setter of its own to raise it.
        /// </summary>
        public int Badge
        {
            get => badge;
            set
            {
                badge = value;
                raisePropertyChanged(nameof(Badge));
                raisePropertyChanged(nameof(ShowBadge));
            }
        }
        public bool ShowBadge => Badge > 0;
        public bool ShowToggle { get; set; }

        public bool ToggleStatus
        {
            get => GetProp<bool>();
            set => SetProp(value, ToggleChanged);
        }

        /// <summary>
        /// Ignores both values and runs ToggleCommand with this item as its parameter; it does
        /// nothing when no command is set.
        /// </summary>
        private void ToggleChanged(bool arg1, bool arg2)
        {
            ToggleCommand?.Execute(this);
        }
    }
}

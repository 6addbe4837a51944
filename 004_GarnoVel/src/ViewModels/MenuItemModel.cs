/*
 * Holds the bindable state of one menu entry: a name, tap and toggle commands, a badge count and a
 * toggle flag. Badge and ToggleStatus notify bound views when they are set.
 */
using Core;
using GarnoVel.i18n;
using System.Windows.Input;

namespace GarnoVel.ViewModels
{
	public class MenuItemModel : CoreViewModel
	{
		int badge = 0;
		bool toggleStatus = false;

		public string Name { get; set; }

		public ICommand TapCommand { get; set; }

		public ICommand ToggleCommand { get; set; }

		public int Badge
		{
			get { return badge; }
			set {
				badge = value;
				raisePropertyChanged ("Badge");
				raisePropertyChanged ("ShowBadge");
			}
		}

		/// <summary>
		/// Derived from Badge and never set directly. The Badge setter raises its change, so a
		/// count of 0 hides the badge and a count of 1 or more shows it.
		/// </summary>
		public bool ShowBadge
		{
			get { return Badge > 0; }
		}

		public bool ShowToggle { get; set; }

		public bool ToggleStatus
		{
			get { return toggleStatus; }
			set {
				toggleStatus = value;
				raisePropertyChanged ("ToggleStatus");
				raisePropertyChanged ("ToggleStatus");
			}
		}
	}
}

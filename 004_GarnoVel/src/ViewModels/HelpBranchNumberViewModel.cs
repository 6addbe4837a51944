/*
 * Holds the help slides shown for locating a branch number, and a command that closes the modally
 * pushed page.
 */
using System;
using System.Collections.Generic;
using GarnoVel.i18n;
using Xamarin.Forms;
using Core;
using System.Windows.Input;

namespace GarnoVel.ViewModels
{
	public class HelpBranchNumberViewModel : CoreViewModel
	{
		public HelpBranchNumberViewModel()
		{
			// Four slides; the hints say left only on the first and right only on the last,
			// matching the order shown.
			HelpImages = new List<HelpItem> {
				new HelpItem {
					Image = "account.jpg",
					Text = "Swipe Left to see more examples."
				},
				new HelpItem {
					Image = "receipt.jpg",
					Text = "Swipe Left or Right to see more examples."
				},
				new HelpItem {
					Image = "BranchAccountNumber.PNG",
					Text = "Swipe Left or Right to see more examples."
				},
				new HelpItem {
					Image = "BranchNumber.PNG",
					Text = "Swipe Right to see more examples."
				}
			};
		}

		/// <summary>
		/// Settable so a subclass can swap in its own slides after this constructor runs.
		/// </summary>
		public List<HelpItem> HelpImages { get; set; }

		public ICommand CloseCommand
		{
			get { return GetCommand(close, "CloseCommand"); }
		}

		/// <summary>
		/// Pops the modal page without animation.
		/// </summary>
		async void close()
		{
			await Navigation.PopModalAsync(false);
		}
	}
}

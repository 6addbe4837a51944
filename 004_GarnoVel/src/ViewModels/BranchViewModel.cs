/*
 * Backs the page for one branch, covering the user's own branch or a branch from a search, and
 * also acts as that branch's single map pin. A constructor fills the location, address, phone and
 * save key. InitPage or Refresh then marks the page as displayed and runs RefreshData. RefreshData
 * looks the branch up again only when no branch record is held, then PopulateBranchDetails fills
 * the weekly hours and any blank phone or address. The isDisplaying flag decides whether a pin tap
 * raises OnBranchSelected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Core;
using Core.Helpers;
using Core.Logging;
using Core.Models;
using Core.Services;
using Newtonsoft.Json;
using GarnoVel.i18n;
using GarnoVel.Models;
using Xamarin.Forms;
using GarnoVel.Helpers;
using Core.Views;
using Acr.UserDialogs;

namespace GarnoVel.ViewModels
{
	public class BranchViewModel : CoreViewModel, IMapLocationInfo, ILocation
	{
		/// <summary>
		/// True from InitPage or Refresh until back or close. While it is set, a pin tap does not
		/// raise OnBranchSelected, so the branch already on screen is not opened again.
		/// </summary>
		bool isDisplaying = false;
		/// <summary>
		/// Branch record used for directions and hours; when it is null, RefreshData tries to fetch
		/// it using the branch part of SaveKey.
		/// </summary>
		BranchInformation branchInfo;
		bool isMyBranch = false;

		/// <summary>
		/// Builds the user's own branch from App.Instance.BranchLocation and MyBranch; with no
		/// BranchLocation, only the title, pin subtitle and pin list are set.
		/// </summary>
		public BranchViewModel ()
		{
			Title = LabelResources.MenuMyBranch;
			isMyBranch = true;

			if (App.Instance.BranchLocation != null) {
				branchInfo = App.Instance.BranchLocation;
				LoadMyBranchInfo ();
			}

			PinImage = null;
			PinSubTitle = LabelResources.MenuMyBranch;
			FinishCreate ();
		}



		/// <summary>
		/// On a root page, back toggles the menu and the flag stays set; otherwise the page is
		/// leaving, so selection is enabled again.
		/// </summary>
		public override bool HandleBackPressed (Page page)
		{
			if (IsRoot) {
				App.Instance.ToggleMenu ();
				return true;
			}
			isDisplaying = false;
			return base.HandleBackPressed (page);
		}


		public override void HandleClose ()
		{
			isDisplaying = false;
			base.HandleClose ();
		}


		/// <summary>
		/// Builds a searched branch from a BranchInformation record; coordinates are parsed with
		/// the invariant culture, so "40.5" reads the same under any device locale, and a malformed
		/// string throws.
		/// </summary>
		public BranchViewModel (BranchInformation place)
		{
			isMyBranch = false;
			Latitude = double.Parse (place.Latitude, CultureInfo.InvariantCulture);
			Longitude = double.Parse (place.Longitude, CultureInfo.InvariantCulture);
			phoneDisplay = place.Phone;
			PinTitle = place.Title ?? LabelResources.GarnoVel;
			PinSubTitle = place.Address1 ?? place.Address;
			AddressLine1 = PinSubTitle;
			AddressLine2 = place.Address2;
			Location = new Core.Services.Location (Latitude, Longitude);
			string zipCode = FormatHelper.FormatZipCode (place.Zipcode);
			// The key has the form "branch, zip", for example "123, 45678"; RefreshData later
			// splits it at the comma to recover "123".
			string savekey = string.Format ("{0}, {1}", place.Branch, zipCode);
			SaveKey = savekey;
			Title = PinTitle;
			branchInfo = place;
			FinishCreate ();
		}


		/// <summary>
		/// Both constructors end here: the pin list holds only this view model, and OnSelected
		/// forwards pin taps as OnBranchSelected unless this page is already displayed.
		/// </summary>
		void FinishCreate ()
		{
			Locations = new List<IMapLocationInfo> ();
			Locations.Add (this);
			OnSelected = () => {
				if (OnBranchSelected != null && !isDisplaying) {
					OnBranchSelected (this, new EventArgs ());
				}
			};
		}

		public event EventHandler OnBranchSelected;


		/// <summary>
		/// Reads coordinates from BranchLocation but address, phone, title and key from MyBranch,
		/// so both must be set.
		/// </summary>
		void LoadMyBranchInfo ()
		{
			Latitude = double.Parse (App.Instance.BranchLocation.Latitude, CultureInfo.InvariantCulture);
			Longitude = double.Parse (App.Instance.BranchLocation.Longitude, CultureInfo.InvariantCulture);
			Location = new Core.Services.Location (Latitude, Longitude);
			AddressLine1 = App.Instance.MyBranch.Address1;
			AddressLine2 = App.Instance.MyBranch.Address2;
			string zipCode = FormatHelper.FormatZipCode (App.Instance.MyBranch.ZipCode);
			string savekey = string.Format ("{0}, {1}", App.Instance.MyBranch.BranchId, zipCode);
			SaveKey = savekey;
			PhoneDisplay = PhoneNumberConverter.PhoneNumber (App.Instance.MyBranch.PhoneNumber);
			PinTitle = App.Instance.MyBranch.BranchTitle ?? LabelResources.GarnoVel;
			PinSubTitle = TitleResources.MyBranch;
			// isMyBranch is already true when the constructor calls this, so the title resolves to
			// the my-branch text.
			Title = isMyBranch ? LabelResources.MenuMyBranch : LabelResources.GarnoVel;

		}

		public ICommand GetDirectionCommand {
			get { return GetCommand (getDirections, "GetDirectionCommand"); }
		}

		public ICommand CallBranchCommand {
			get { return GetCommand (callPhone, "CallBranchCommand"); }
		}

		public double Latitude { get; set; }

		public Location Location { get; set; }

		public List<IMapLocationInfo> Locations { get; set; }

		public double Longitude { get; set; }

		public Action OnSelected { get; set; }

		public string PinImage { get; set; }

		public string PinSubTitle { get; set; }

		public string PinTitle { get; set; }

		public string Day1Name { get; set; }

		public string Day1Hours { get; set; }

		public string Day2Name { get; set; }

		public string Day2Hours { get; set; }

		public string Day3Name { get; set; }

		public string Day3Hours { get; set; }

		public string Day4Name { get; set; }

		public string Day4Hours { get; set; }

		public string Day5Name { get; set; }

		public string Day5Hours { get; set; }

		public string Day6Name { get; set; }

		public string Day6Hours { get; set; }

		public string Day7Name { get; set; }

		public string Day7Hours { get; set; }

		/// <summary>
		/// InitPage and Refresh both mark the page as displayed before reloading.
		/// </summary>
		public override void InitPage ()
		{
			base.InitPage ();
			Logger.Trace ("InitPage", "InitPage");
			isDisplaying = true;
			RefreshData ();
		}

		public override void Refresh ()
		{
			base.Refresh ();
			Logger.Trace ("Refreshing", "Refresh");
			isDisplaying = true;
			RefreshData ();
		}


		string addressLine1;

		public string AddressLine1 {
			get { return addressLine1; }
			set {
				addressLine1 = value;
				raisePropertyChanged ("AddressLine1");
			}
		}


		string addressLine2;

		public string AddressLine2 {
			get { return addressLine2; }
			set {
				addressLine2 = value;
				raisePropertyChanged ("AddressLine2");
			}
		}


		string phoneDisplay;

		public string PhoneDisplay {
			get { return phoneDisplay; }
			set {
				phoneDisplay = value;
				raisePropertyChanged ("PhoneDisplay");
			}
		}

		public string SaveKey { get; set; }

		void getDirections ()
		{
			try {
				if (branchInfo == null || branchInfo.Latitude == null || branchInfo.Longitude == null) {
					return;
				}
				var destination = string.Format ("{0},{1}", branchInfo.Latitude, branchInfo.Longitude);

				// Device.OnPlatform picks the iOS, Android and other-platform values in that
				// order.
				var platform = Device.OnPlatform ("apple", "google", "");
				var url = string.Format ("http://maps.{0}.com/maps?saddr={1}&daddr={2}", platform, "Current%20Location", destination);
				Analytics.SendEvent ("Directions", "Get Directions", "Get directions to a branch");
				Device.OpenUri (new Uri (url));
			} catch (Exception ex) {
				Logger.LogException (ex, null);
			}
		}

		async void callPhone ()
		{
			await PhoneDialerHelper.CallPhone (PhoneDisplay);
		}

		/// <summary>
		/// The loading dialog is disposed before PopulateBranchDetails runs, so population happens
		/// after the indicator closes whether or not a fetch occurred.
		/// </summary>
		async void RefreshData ()
		{
			using (UserDialogs.Instance.Loading (MessageResources.LoadingBranchInfo)) {

				if (branchInfo == null && !string.IsNullOrEmpty (SaveKey)) {
					// Only the text before the first comma is used as the branch to search for; if
					// the search fails, branchInfo stays null and PopulateBranchDetails returns at
					// once.
					var temps = SaveKey.Split (',');
					var branch = temps [0].Replace ("{", "").Replace ("{", "");
					var response = await SecurityAPI.Instance.SearchBranch (branch);
					if (response.Success) {
						Logger.Trace ("info : " + response.Data.Address, "RefreshData");
						branchInfo = response.Data;
					}
				}
			}
			PopulateBranchDetails ();
		}

		/// <summary>
		/// Static, so it is built once and shared by every instance; the English names are passed
		/// to L and also matched against each schedule's DayofWeek.
		/// </summary>
		public static List<string> DaysOfWeek;

		/// <summary>
		/// Phone and address only fill values that are still blank, so what a constructor set is
		/// kept.
		/// </summary>
		void PopulateBranchDetails ()
		{
			if (branchInfo == null) {
				return;
			}
			if (DaysOfWeek == null) {
				DaysOfWeek = new List<string> {
					"Sunday",
					"Monday",
					"Tuesday",
					"Wednesday",
					"Thursday",
					"Friday",
					"Saturday"
				};
			}
			// Hours are left untouched when the record has no schedule entries.
			if (branchInfo.Hours != null && branchInfo.Hours.Count > 0) {
				Day1Name = L (DaysOfWeek [0]);
				Day1Hours = GetHours (DaysOfWeek [0]);
				Day2Name = L (DaysOfWeek [1]);
				Day2Hours = GetHours (DaysOfWeek [1]);
				Day3Name = L (DaysOfWeek [2]);
				Day3Hours = GetHours (DaysOfWeek [2]);
				Day4Name = L (DaysOfWeek [3]);
				Day4Hours = GetHours (DaysOfWeek [3]);
				Day5Name = L (DaysOfWeek [4]);
				Day5Hours = GetHours (DaysOfWeek [4]);
				Day6Name = L (DaysOfWeek [5]);
				Day6Hours = GetHours (DaysOfWeek [5]);
				Day7Name = L (DaysOfWeek [6]);
				Day7Hours = GetHours (DaysOfWeek [6]);
				// The Day properties raise no change notification themselves, so this sends one
				// for each name from Day1Name/Day1Hours through Day7Name/Day7Hours.
				for (int x = 1; x < 8; x++) {
					OnPropertyChanged (string.Format ("Day{0}Name", x));
					OnPropertyChanged (string.Format ("Day{0}Hours", x));
				}
			}

			if (string.IsNullOrWhiteSpace (PhoneDisplay)) {
				PhoneDisplay = branchInfo.Phone;
			}
			if (string.IsNullOrWhiteSpace (AddressLine1)) {
				AddressLine1 = branchInfo.Address;
				AddressLine2 = branchInfo.Address1;
			}
		}


		/// <summary>
		/// A day with no matching entry, or one marked closed, shows the closed text. Otherwise
		/// open and close times are added to today's date and written in the short-time pattern of
		/// the current culture, for example "09:00" and "17:30" giving "9:00 AM - 5:30 PM" under
		/// en-US.
		/// </summary>
		string GetHours (string day)
		{
			if (branchInfo.Hours != null && branchInfo.Hours.Count > 0) {
				var schedule = branchInfo.Hours.Where (h => h.DayofWeek == day).FirstOrDefault ();
				if (schedule == null || schedule.IsClosed) {
					return L ("Closed");
				}
				var open = DateTime.Today.Add (GetTime (schedule.Open));
				var display = open.ToString ("t") + " - ";
				var time = DateTime.Today.Add (GetTime (schedule.Close));
				display += time.ToString ("t");
				return display;
			}
			return L ("Closed");
		}


		/// <summary>
		/// A blank time becomes zero, which shows as midnight; a malformed string throws from
		/// TimeSpan.Parse, and GetHours does not catch it.
		/// </summary>
		TimeSpan GetTime (string time)
		{
			if (!string.IsNullOrWhiteSpace (time)) {
				return TimeSpan.Parse (time);
			}
			return new TimeSpan ();
		}
	}
}

/*
 * Backs a branch-finder map page. InitPage subscribes to location updates and loads branches near
 * the device position. SearchCommand instead searches by a five-digit zip. Both paths end in
 * DisplayLocations, which builds a BranchViewModel per result, subscribes to its selection event
 * and re-centres on the first branch. Selecting a branch pin pushes that branch's page.
 */
using Core;
using Core.Logging;
using Core.Models;
using Core.Services;
using GarnoVel.i18n;
using GarnoVel.Models;
using GarnoVel.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Acr.UserDialogs;

namespace GarnoVel.ViewModels
{
	public class FindABranchViewModel : CoreViewModel
	{
		public FindABranchViewModel ()
		{
			Locations = new ObservableCollectionFast<IMapLocationInfo> ();
			Title = LabelResources.MenuFindABranch;
		}

		public ICommand SearchCommand {
			get { return GetCommand (runSearch, "SearchCommand"); }
		}

		public override void InitPage ()
		{
			base.InitPage ();
			// Without a registered location service nothing loads until a zip search.
			var locationSvc = DependencyService.Get<ILocationService> ();
			if (locationSvc != null) {
				locationSvc.OnLocationUpdated += locationSvc_OnLocationUpdated;
				Location = locationSvc.GetLocation ();
				LoadLocations ();
			}
		}

		public override bool HandleBackPressed (Page page)
		{
			if (IsRoot) {
				App.Instance.ToggleMenu ();
				return true;
			}
			return base.HandleBackPressed (page);
		}

		string searchText;

		public string SearchText {
			get { return searchText; }
			set {
				if (value != searchText) {
					searchText = value;
					raisePropertyChanged ("SearchText");
				}
			}
		}

		/// <summary>
		/// Only the first usable update triggers a load; later updates are ignored once Location is
		/// set.
		/// </summary>
		void locationSvc_OnLocationUpdated (object sender, Core.Services.Location e)
		{
			if (Location == null) {
				Location = e;
				LoadLocations ();
			}
		}
		Core.Services.Location mapCenter;

		public Core.Services.Location MapCenter {
			get { return mapCenter; }
			set {
				mapCenter = value;
				raisePropertyChanged ("MapCenter");
			}
		}

		Core.Services.Location location;

		/// <summary>
		/// The setter silently ignores null and any location whose longitude is exactly zero, so an
		/// empty fix leaves the previous value in place.
		/// </summary>
		public Core.Services.Location Location {
			get { return location; }
			set {
				if (value != null && value.Longitude != 0) {
					location = value;
					raisePropertyChanged ("Location");
				}
			}
		}

		public ObservableCollectionFast<IMapLocationInfo> Locations { get; set; }

		/// <summary>
		/// Does nothing until a location is known; a failed search leaves the current pins
		/// unchanged.
		/// </summary>
		public async void LoadLocations ()
		{
			if (Location == null) {
				return;
			}
			ApiResponse<List<BranchInformation>> results = await
				SecurityAPI.Instance.SearchBranches (Location.Latitude, Location.Longitude, 50);
			if (results.Success) {
				DisplayLocations (results.Data);
			}
		}

		/// <summary>
		/// Detaches handlers from the previous pins before replacing them, so dropped view models
		/// no longer push pages from this one; every item is assumed to be a BranchViewModel.
		/// </summary>
		void DisplayLocations (List<BranchInformation> branches)
		{
			foreach (var branch in Locations)
			{
				(branch as BranchViewModel).OnBranchSelected -= Branch_OnBranchSelected;
			}

			var results = new List<IMapLocationInfo>();
			foreach (var branch in branches) {
				BranchViewModel vm = new BranchViewModel (branch);
				vm.OnBranchSelected += Branch_OnBranchSelected;
				results.Add (vm);
			}

			Locations.Reset (results);
			raisePropertyChanged ("Locations");

			// Re-centres on the first branch returned, which replaces the zip centre set by
			// runSearch.
			if (Locations.Count >= 1) {
				Location = new Core.Services.Location (((ILocation)Locations.First ()).Latitude, ((ILocation)Locations.First ()).Longitude);
			}
		}


		async void Branch_OnBranchSelected (object sender, EventArgs e)
		{
			var bvm = sender as BranchViewModel;
			if (bvm != null) {
				await Navigation.PushAsync (bvm);
			}
		}


		/// <summary>
		/// Proceeds only if the text is non-blank and the availability check passes. The trimmed
		/// text must be exactly five digits, so "19103" is searched and "1910a" or "191034" shows
		/// the invalid-zip alert.
		/// </summary>
		async void runSearch ()
		{
			if (string.IsNullOrWhiteSpace (SearchText)) {
				return;
			}
			var check = await AvailabilityCheckMessageApi.Instance.IsAvailable (false);
			if (!check) {
				return;
			}
			SearchText = SearchText.Trim ();
			if (SearchText.Length != 5 || SearchText.ToCharArray ().Any (x => !Char.IsDigit (x))) {
				await DisplayAlert (ErrorResources.Error, ErrorResources.InvalidZip, "alertOK", false);
				return;
			}
			bool failed = false, noResults = false;
			using (UserDialogs.Instance.Loading (MessageResources.LoadingBranchInfo)) {
				var results = await SecurityAPI.Instance.SearchBranches (SearchText, 50);
				if (!results.Success) {
					failed = true;
				} else {
					noResults = results.Data.Branches == null || results.Data.Branches.Count == 0;
					if (!noResults) {
						// A zero or missing centre latitude leaves Location as it was.
						if (results.Data.CenterLat.GetValueOrDefault () != 0) {
							Location = new Core.Services.Location (results.Data.CenterLat.Value, results.Data.CenterLon.Value);
						}
						DisplayLocations (results.Data.Branches);
					}
				}
			}

			// Alerts wait until the loading dialog is disposed; at most one of the two flags can
			// be set.
			if (noResults) {
				await DisplayAlert (ErrorResources.Failed, ErrorResources.noBranchesFound, ButtonResources.Ok);
			}
			if (failed) {
				await DisplayAlert (ErrorResources.Failed, ErrorResources.cannotFindArea, ButtonResources.Ok);
			}

		}
	}
}

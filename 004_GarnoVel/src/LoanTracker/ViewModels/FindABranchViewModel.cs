/*
 * Lists nearby branches on a map, first around the device location and then around any five-digit
 * zip code the user searches. The device fix comes from an ILocationService resolved in InitPage;
 * a later location update is used only while no usable location is set. Both paths end in
 * DisplayLocations. It rebuilds the Locations collection of BranchViewModel items, rewires their
 * selection events to push the chosen branch page, and recentres Location on the first branch.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using Core.Models;
using Core.Services;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class FindABranchViewModel : CoreViewModel
    {
        private string searchText;
        private Location mapCenter;
        private Location location;

        public FindABranchViewModel()
        {
            Locations = new ObservableCollectionFast<IMapLocationInfo>();
            Title = LabelResources.MenuFindABranch;
        }

        public ICommand SearchCommand
        {
            get { return GetCommand(runSearch, "SearchCommand"); }
        }

        /// <summary>
        /// Without a registered location service, nothing is subscribed or loaded, and the list
        /// stays empty until a zip search.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();

            var locSvc = DependencyService.Get<ILocationService>();
            if (locSvc == null) return;

            locSvc.OnLocationUpdated += LocationSvc_OnLocationUpdated;

            // A null fix or one with zero longitude is rejected by the Location setter, so
            // LoadLocations returns early until an update supplies a usable fix.
            Location = locSvc.GetLocation();
            LoadLocations();
        }

        public override bool HandleBackPressed(Page page)
        {
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }
            return base.HandleBackPressed(page);
        }

        public string SearchText
        {
            get { return searchText; }
            set
            {
                if (value != searchText)
                {
                    searchText = value;
                    raisePropertyChanged(nameof(SearchText));
                }
            }
        }

        private void LocationSvc_OnLocationUpdated(object sender, Location e)
        {
            // Acts only while no location has been accepted, so later updates never move the map
            // or reload the list.
            if (Location == null)
            {
                Location = e;
                LoadLocations();
            }
        }

        public Location MapCenter
        {
            get { return mapCenter; }
            set
            {
                mapCenter = value;
                raisePropertyChanged(nameof(MapCenter));
            }
        }

        public Location Location
        {
            get { return location; }
            set
            {
                // Null values and any longitude of exactly 0 are ignored and the previous location
                // stays; latitude is not checked.
                if (value != null && value.Longitude != 0)
                {
                    location = value;
                    raisePropertyChanged(nameof(Location));
                }
            }
        }

        public ObservableCollectionFast<IMapLocationInfo> Locations { get; set; }

        public async void LoadLocations()
        {
            if (Location == null) return;
            // A failed search is ignored and leaves the current list in place.
            var response = await SecurityAPI.Instance.SearchBranches(Location.Latitude, Location.Longitude);

            if (response.Success)
            {
                DisplayLocations(response.Data);
            }
        }

        private void DisplayLocations(System.Collections.Generic.List<BranchInformation> branches)
        {
            // Handlers on the old items are detached before the reset, so replaced branch view
            // models no longer push pages when selected. The cast relies on items being
            // BranchViewModel, as every item added here is.
            foreach (BranchViewModel branch in Locations)
                branch.OnBranchSelected -= Branch_OnBranchSelected;

            var models = new System.Collections.Generic.List<IMapLocationInfo>();
            foreach (var branch in branches)
            {
                var vm = new BranchViewModel(branch);
                vm.OnBranchSelected += Branch_OnBranchSelected;
                models.Add(vm);
            }
          
            Locations.Reset(models);
            raisePropertyChanged(nameof(Locations));
          
            // Recentring on the first branch goes through the Location setter, so a first branch
            // with longitude 0 leaves the location unchanged.
            if (Locations.Count >= 1)
            {
                Location = new Location(Locations.First().Latitude, Locations.First().Longitude);
            }
        }

        private async void Branch_OnBranchSelected(object sender, EventArgs e)
        {
            var branch = sender as BranchViewModel;
            if (branch != null)
            {
                await Navigation.PushAsync(branch);
            }
        }

        private async void runSearch()
        {
            if (string.IsNullOrWhiteSpace(SearchText))
                return;

            if (!await AvailabilityCheckMessageApi.Instance.IsAvailable()) return;

            SearchText = SearchText.Trim();
            // After trimming, the text must be exactly five characters, each a digit by
            // char.IsDigit: " 12345 " passes as "12345", while "1234" or "12a45" fails with an
            // invalid-zip alert.
            if (SearchText.Length != 5 || SearchText.ToCharArray().Any(x => !char.IsDigit(x)))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidZip, "alertOK", false);
                return;
            }

            // Outcomes are recorded as flags so their alerts appear only after the loading dialog
            // is disposed; at most one of the two is set.
            var failed = false;
            var noResults = false;
            using (UserDialogs.Instance.Loading(""))
            {
                var response = await SecurityAPI.Instance.SearchBranches(SearchText);

                if (response.Success)
                {
                    noResults = response.Data.Branches == null || response.Data.Branches.Count == 0;
                    if (!noResults)
                    {
                        // A zero or missing centre latitude keeps the current Location, and
                        // DisplayLocations then recentres on the first branch anyway.
                        if (response.Data.CenterLat.GetValueOrDefault() != 0)
                        {
                            Location = new Location((double) response.Data.CenterLat, (double) response.Data.CenterLon);
                        }

                        DisplayLocations(response.Data.Branches);
                    }
                }
                else
                {
                    failed = true;
                }
            }

            if (noResults)
            {
                await DisplayAlert(ErrorResources.Failed, ErrorResources.noBranchesFound, ButtonResources.Ok);
            }

            if (failed)
            {
                await DisplayAlert(ErrorResources.Failed, ErrorResources.cannotFindArea, ButtonResources.Ok);
            }
        }
    }
}

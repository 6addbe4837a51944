/*
 * Drives a single-pin map and detail page for a bank branch, either the user's own branch or a
 * given BranchInformation. The parameterless constructor reads App.Instance.BranchLocation and
 * MyBranch. The other constructor copies coordinates, address and phone from the passed place and
 * builds SaveKey. Both end in FinishCreate, which makes the view model its own only map location.
 * PopulateBranchDetails fills weekly hours and any missing phone or address from branchInfo. For
 * another branch, Refresh clears branchInfo so that RefreshData searches again using SaveKey.
 * isDisplaying is set by InitPage and Refresh and cleared on back or close. It gates OnSelected,
 * so OnBranchSelected fires only while the page is not showing.
 */
using Core.Models;
using Core.Services;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;

using GarnoVel.LoanTracker.i18n;
using Core.Views;
using Core.Logging;
using Xamarin.Forms;
using Xamarin.Essentials;
using Location = Core.Services.Location;

namespace GarnoVel.LoanTracker.ViewModels
{
    using Acr.UserDialogs;
    using Core;
    using GarnoVel.Helpers;
    using GarnoVel.LoanTracker.Services;
    using System.Linq;

    public class BranchViewModel : CoreViewModel, IMapLocationInfo, ILocation
    {
        // MAP SECTION-----------------------------------------------
        private double latitude;
        private double longitude;
        private string pinSubTitle;
        private string pinTitle;
        private string addressLine1;
        private Location location;
        private List<IMapLocationInfo> locations;
        private string addressLine2;
        private string phoneDisplay;
        /// <summary>
        /// True from InitPage or Refresh until back or close. While true, selecting the pin raises
        /// nothing.
        /// </summary>
        private bool isDisplaying;


        public double Latitude
        {
            get
            {
                return latitude;
            }
            set
            {
                latitude = value;
                // Notifications use string names, so renaming a property also needs the matching
                // string changed.
                raisePropertyChanged("Latitude");
            }
        }

        public double Longitude
        {
            get
            {
                return longitude;
            }
            set
            {
                longitude = value;
                raisePropertyChanged("Longitude");
            }
        }

          /// <summary>
          /// Rebuilt from Latitude and Longitude in both loading paths.
          /// </summary>
          public Location Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                raisePropertyChanged("Location");
            }
        }

        /// <summary>
        /// Holds only this instance once FinishCreate runs, so the map shows exactly one pin.
        /// </summary>
        public List<IMapLocationInfo> Locations
        {
            get
            {
                return locations;
            }
            set
            {
                locations = value;
                raisePropertyChanged("Locations");
            }
        }

        /// <summary>
        /// Assigned in FinishCreate; it raises OnBranchSelected only while isDisplaying is false.
        /// </summary>
        public Action OnSelected { get; set; }
        public string PinImage { get; set; }

        public string PinSubTitle
        {
            get
            {
                return pinSubTitle;
            }
            set
            {
                pinSubTitle = value;
                raisePropertyChanged("PinSubTitle");
            }

        }

        public string PinTitle
        {
            get
            {
                return pinTitle;
            }
            set
            {
                pinTitle = value;
                raisePropertyChanged("PinTitle");
            }
        }

        /// <summary>
        /// These day properties do not notify on set. PopulateBranchDetails raises change events
        /// for all fourteen after assigning them.
        /// </summary>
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

        public string AddressLine1
        {
            get => addressLine1;
            set
            {
                addressLine1 = value;
                raisePropertyChanged("AddressLine1");
            }
        }

        public string AddressLine2
        {
            get => addressLine2;
            set
            {
                addressLine2 = value;
                raisePropertyChanged("AddressLine2");
            }
        }

        public string PhoneDisplay
        {
            get => phoneDisplay;
            set
            {
                phoneDisplay = value;
                raisePropertyChanged("PhoneDisplay");
            }
        }

        /// <summary>
        /// Holds "branch, zip". RefreshData searches with the part before the first comma, so
        /// "1000, 12345" searches "1000".
        /// </summary>
        public string SaveKey { get; set; }

        #region Commands

        public ICommand GetDirectionCommand => GetCommand(getDirections);

        public ICommand CallBranchCommand => GetCommand(callPhone);

        #endregion

        /// <summary>
        /// Chooses how Refresh reloads: from App.Instance for the user's own branch, or by a new
        /// search for any other branch.
        /// </summary>
        bool isMyBranch;
        BranchInformation branchInfo;

        /// <summary>
        /// Static and created once on first use, then shared by all instances. The English names
        /// double as lookup keys for branch hours.
        /// </summary>
        public static List<string> DaysOfWeek = null;

        /// <summary>
        /// When App.Instance.BranchLocation is null, the address and map fields stay empty until a
        /// later Refresh finds a location.
        /// </summary>
        public BranchViewModel()
        {
            Title = LabelResources.MenuMyBranch;
            isMyBranch = true;

            PinImage = null;
            PinSubTitle = LabelResources.MenuMyBranch;
            if (App.Instance.BranchLocation != null)
            {
                branchInfo = App.Instance.BranchLocation;
                LoadMyBranchInfo();
            }

            FinishCreate();
        }

        public BranchViewModel(BranchInformation place)
        {
            isMyBranch = false;

            // Coordinates are parsed with the invariant culture, so "34.05" parses the same under
            // any device culture.
            Latitude = Double.Parse(place.Latitude, CultureInfo.InvariantCulture);
            Longitude = Double.Parse(place.Longitude, CultureInfo.InvariantCulture);

            // Assigns the backing field, so no change notification is raised;
            // PopulateBranchDetails only fills it from branchInfo.Phone when it is blank.
            phoneDisplay = PhoneNumberConverter.PhoneNumber(place.Phone);
            PinTitle = place.Title ?? LabelResources.GarnoVel;
            // Address1 is preferred, and Address is used when Address1 is null.
            PinSubTitle = place.Address1 ?? place.Address;
            AddressLine1 = PinSubTitle;
            AddressLine2 = place.Address2;
            Location = new Location(Latitude, Longitude);

            var zip = FormatHelper.FormatZipCode(place.Zipcode);
            // This path keys on place.Branch, while LoadMyBranchInfo keys on MyBranch.BranchId.
            var saveKey = String.Format("{0}, {1}", place.Branch, zip);
            SaveKey = saveKey;

            Title = PinTitle;
            branchInfo = place;

            FinishCreate();
        }

        public override bool HandleBackPressed(Xamarin.Forms.Page page)
        {
            // On the root page, back toggles the menu and returns true without leaving the page or
            // clearing isDisplaying.
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }

            isDisplaying = false;

            return base.HandleBackPressed(page);
        }

        public override void HandleClose()
        {
            isDisplaying = false;
            base.HandleClose();
        }

        public override void InitPage()
        {
            base.InitPage();

            Logger.Trace("InitPage", "InitPage");


            isDisplaying = true;

            RefreshData();
        }

        public override void Refresh()
        {
            base.Refresh();
            Logger.Trace("Refreshing", "Refresh");

            isDisplaying = true;
            // For another branch, discarding branchInfo makes RefreshData search again through
            // SaveKey. The own-branch path reloads from App.Instance with no network call.
            if (!isMyBranch)
            {
                branchInfo = null;
                RefreshData();
            }
            else
            {
                if (App.Instance.BranchLocation != null)
                {
                    branchInfo = App.Instance.BranchLocation;
                    LoadMyBranchInfo();
                    PopulateBranchDetails();
                }
            }
        }

        public event EventHandler OnBranchSelected;

        private void FinishCreate()
        {

            Locations = new List<IMapLocationInfo>();
            Locations.Add(this);

            OnSelected = () =>
            {
                if (!isDisplaying)
                {
                    OnBranchSelected?.Invoke(this, new EventArgs());
                }
            };
        }

        void LoadMyBranchInfo()
        {
            // Coordinates come from BranchLocation but address, phone and title come from
            // MyBranch, so both must be set. A null or non-numeric coordinate string makes
            // Double.Parse throw.
            Latitude = Double.Parse(App.Instance.BranchLocation.Latitude, CultureInfo.InvariantCulture);
            Longitude = Double.Parse(App.Instance.BranchLocation.Longitude, CultureInfo.InvariantCulture);
            Location = new Location(Latitude, Longitude);

            AddressLine1 = App.Instance.MyBranch.Address1;
            AddressLine2 = App.Instance.MyBranch.Address2;

            var zip = FormatHelper.FormatZipCode(App.Instance.MyBranch.ZipCode);
            var location = String.Format("{0}, {1}", App.Instance.MyBranch.BranchId, zip);
            SaveKey = location;
            PhoneDisplay = PhoneNumberConverter.PhoneNumber(App.Instance.MyBranch.PhoneNumber);
            PinTitle = App.Instance.MyBranch.BranchTitle ?? LabelResources.GarnoVel;
            PinSubTitle = TitleResources.MyBranch;

            Title = isMyBranch ? LabelResources.MenuMyBranch : LabelResources.GarnoVel;
        }

        private void getDirections()
        {
            try
            {
                // Without stored coordinates there is nothing to route to, so the method returns
                // silently.
                if (branchInfo == null || branchInfo.Latitude == null || branchInfo.Longitude == null) return;
                var whereTo = string.Format("{0},{1}", branchInfo.Latitude, branchInfo.Longitude);
                var service = GetServiceString();
                // Builds a maps query on the platform's maps host, from the device's current
                // location to the branch's raw "lat,lon" strings. A platform other than iOS or
                // Android leaves the host segment empty.
                var link = string.Format("http://maps.{0}.com/maps?saddr={1}&daddr={2}",
                    service, "Current%20Location", whereTo);

                Analytics.SendEvent("Directions", "Get Directions", "Message", "Get directions to a branch");

                Launcher.OpenAsync(new Uri(link));
            }
            catch (Exception exc)
            {
                Core.Logging.Logger.LogException(exc);
            }
        }

        private string GetServiceString()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return "apple";
                case Device.Android:
                    return "google";
                default:
                    return "";
            }
        }

        private async void callPhone()
        {
            await PhoneDialerHelper.CallPhone(PhoneDisplay);
        }

        /// <summary>
        /// Searches only when branchInfo is null and SaveKey is set. A failed search leaves
        /// branchInfo null, so PopulateBranchDetails returns without changes.
        /// </summary>
        private async void RefreshData()
        {
            
            using (UserDialogs.Instance.Loading())
            {
                if (branchInfo == null && !String.IsNullOrEmpty(SaveKey))
                {
                    // SaveKey is cut at the first comma, and "{" characters are removed from the
                    // result before it is used as the search term.
                    string fixedLocation = SaveKey.Split(',')[0].Replace("{", "").Replace("{", "");

                    var response = await SecurityAPI.Instance.SearchBranch(fixedLocation);

                    if (response.Success)
                    {
                        Logger.Trace("info : " + response.Data.Address, "RefreshData");
                        branchInfo = response.Data;
                    }
                }
            }

            PopulateBranchDetails();
        }

        private void PopulateBranchDetails()
        {
            
            if (branchInfo == null) return;
            if(DaysOfWeek == null)
            DaysOfWeek = new List<string> { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };

            // Day slots are filled only when hours are present. Otherwise any earlier values stay
            // as they were.
            if (branchInfo.Hours != null && branchInfo.Hours.Count > 0)
            {
                Day1Name = L(DaysOfWeek[0]);
                // Hours are looked up by the English day name, which matches the DayofWeek values
                // in the data.
                Day1Hours = GetHours(DaysOfWeek[0]);
                Day2Name = L(DaysOfWeek[1]);
                Day2Hours = GetHours(DaysOfWeek[1]);
                Day3Name = L(DaysOfWeek[2]);
                Day3Hours = GetHours(DaysOfWeek[2]);
                Day4Name = L(DaysOfWeek[3]);
                Day4Hours = GetHours(DaysOfWeek[3]);
                Day5Name = L(DaysOfWeek[4]);
                Day5Hours = GetHours(DaysOfWeek[4]);
                Day6Name = L(DaysOfWeek[5]);
                Day6Hours = GetHours(DaysOfWeek[5]);
                Day7Name = L(DaysOfWeek[6]);
                Day7Hours = GetHours(DaysOfWeek[6]);

                // The loop runs i from 1 to 7 to match the Day1 to Day7 property names.
                for (int i = 1; i < 8; i++)
                {
                    OnPropertyChanged($"Day{i}Name");
                    OnPropertyChanged($"Day{i}Hours");
                }

                
            }

            // The fallback phone is the raw branchInfo.Phone, without PhoneNumberConverter
            // formatting.
            if (string.IsNullOrWhiteSpace(PhoneDisplay))
            {
                PhoneDisplay = branchInfo.Phone;
            }

            if (string.IsNullOrWhiteSpace(AddressLine1))
            {
                AddressLine1 = branchInfo.Address;
                AddressLine2 = branchInfo.Address1;
            }
        }

        private string GetHours(string day)
        {
            if (branchInfo.Hours != null && branchInfo.Hours.Count > 0)
            {
                // Takes the first entry whose DayofWeek equals the English day name. A day with no
                // entry is shown as closed, the same as IsClosed.
                var hours = branchInfo.Hours.Where(h => h.DayofWeek == day).FirstOrDefault();
                if (hours == null || hours.IsClosed) return L("Closed");

                // Times are formatted with the current culture's "t" short time pattern. For
                // example, Open "09:00" and Close "17:30" give "9:00 AM - 5:30 PM" under en-US.
                return DateTime.Today.Add(GetTime(hours.Open)).ToString("t") + " - " + DateTime.Today.Add(GetTime(hours.Close)).ToString("t");
            }

            return L("Closed");
        }

        private TimeSpan GetTime(string time)
        {
            // A blank time becomes TimeSpan.Zero, which shows as midnight. Text that
            // TimeSpan.Parse cannot read throws FormatException.
            if (!string.IsNullOrWhiteSpace(time))
            {
                return TimeSpan.Parse(time);
            }

            return new TimeSpan();
        }
    }
}

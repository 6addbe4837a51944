/*
 * Code-behind for a map page. One button moves the map to a location from the platform
 * ILocationService, another asks the map to zoom to the user, and a bindable LastKnownLocation
 * moves the map whenever its bound value changes.
 */
using System;

using Core.Logging;
using Core.Services;
using Core.Views;

using GarnoVel.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.Views
{
    [XamlFilePath("Views/FindABranchPage.xaml")]
    public partial class FindABranchPage : ExtendedContentPage
    {

        public FindABranchPage()
        {
            InitializeComponent();
        }

        void gotoCurrentLocationClicked(object sender, EventArgs e)
        {
            var locSvc = DependencyService.Get<ILocationService>();
            if (locSvc != null)
            {
                // The flag is cleared around the assignment and set again after it, so it is
                // always true on exit.
                map.ZoomToLocation = false;
                map.Location = locSvc.GetLocation();
                map.ZoomToLocation = true;
            }
        }

       

        void Handle_Clicked(object sender, EventArgs e)
        {
            map.ZoomToUser();
        }

        /// <summary>
        /// The property binds two-way by default, and its change callback copies the new value,
        /// including null, straight into the map's Location.
        /// </summary>
        public static readonly BindableProperty LastKnownLocationProperty =
            BindableProperty.Create(
                "LastKnownLocation",
                typeof(Core.Services.Location),
                typeof(FindABranchPage),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: (bindable, oldVal, newVal) =>
                    (bindable as FindABranchPage).GotoLocation(newVal as Core.Services.Location));

        public Core.Services.Location LastKnownLocation
        {
            get { return (Core.Services.Location)GetValue(LastKnownLocationProperty); }
            set { SetValue(LastKnownLocationProperty, value); }
        }

        void GotoLocation(Core.Services.Location loc) =>
            map.Location = loc;
    }
}

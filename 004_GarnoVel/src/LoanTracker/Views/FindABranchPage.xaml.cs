/*
 * Page code-behind that moves its map: one button centres it on the platform location service's
 * position, another zooms to the user, and a two-way bindable location property recentres it on
 * change.
 */
using System;
using Xamarin.Forms;
using Core.Views;
using Core.Services;

namespace GarnoVel.LoanTracker.Views
{
	public partial class FindABranchPage : ExtendedContentPage
	{
		public FindABranchPage()
		{
			InitializeComponent();
		}

		void gotoCurrentLocationClicked(object sender, EventArgs e)
		{
            var loc = DependencyService.Get<ILocationService>();
            // Get yields null when no platform implementation is registered; the click then does
            // nothing.
            if (loc != null)
            {
                // Zoom is disabled before assigning the location and re-enabled after, so keep
                // this order.
                map.ZoomToLocation = false;
                map.Location = loc.GetLocation();
                map.ZoomToLocation = true;

            }
        }

        /// <summary>
        /// Each change, including from a two-way binding, calls GotoLocation; null reaches the map
        /// unchanged.
        /// </summary>
        public static readonly BindableProperty LastKnownLocationProperty = BindableProperty.Create
        (
           propertyName: nameof(LastKnownLocation),
           returnType: typeof(Core.Services.Location),
           declaringType: typeof(FindABranchPage),
           defaultValue: default(Core.Services.Location),
           defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: (bindable, oldVal, newVal) => (bindable as FindABranchPage).GotoLocation(newVal as Core.Services.Location)
        );

        void Handle_Clicked(object sender, EventArgs e)
        {
            map.ZoomToUser();
        }

        public Core.Services.Location LastKnownLocation
		{
			set {  SetValue (LastKnownLocationProperty, value); }
            get { return (Core.Services.Location)GetValue(LastKnownLocationProperty); }
		}

		void GotoLocation(Core.Services.Location loc)
		{
			map.Location = loc;
		}
	}
}

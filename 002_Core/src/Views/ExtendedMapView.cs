/*
 * Drives map movement and pin refresh from bindable properties. Location and ZoomToLocation share
 * one change callback, ZoomToLocationIfSet, so the map moves whichever of the two is set last.
 * ZoomTo then builds a fixed-radius span, moves the region and raises OnZoomIn. SourceChanged
 * moves the collection-changed handler from the old source to the new one. The code here adds no
 * pins itself; OnPinsChanged is its only signal that Source changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Core.Services;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Core.Views
{
    /// <summary>
    /// Map showing a pin per Source item. Setting Location (or turning ZoomToLocation on) moves the map
    /// there while ZoomToLocation is set; changes in the Source collection raise OnPinsChanged.
    /// </summary>
    public class ExtendedMapView : Map
    {
        /// <summary>
        /// Radius in miles around the centre, so each zoom shows a span about 20 miles across.
        /// </summary>
        const double ZoomMiles = 10;

        public static readonly BindableProperty SourceProperty = ExtendedContentPage.Prop<IEnumerable<IMapLocationInfo>, ExtendedMapView>((b, o, n) => ((ExtendedMapView)b).SourceChanged(o, n));
        public static readonly BindableProperty LocationProperty = ExtendedContentPage.Prop<Location, ExtendedMapView>((b, o, n) => ((ExtendedMapView)b).ZoomToLocationIfSet());
        /// <summary>
        /// Two-way, so a MapCenter value set on the view flows back to the bound source.
        /// </summary>
        public static readonly BindableProperty MapCenterProperty = BindableProperty.Create(nameof(MapCenter), typeof(Location), typeof(ExtendedMapView), null, BindingMode.TwoWay);
        /// <summary>
        /// Turning this on while Location is already set zooms at once. Turning it off leaves the
        /// map where it is.
        /// </summary>
        public static readonly BindableProperty ZoomToLocationProperty = ExtendedContentPage.Prop<bool, ExtendedMapView>((b, o, n) => ((ExtendedMapView)b).ZoomToLocationIfSet());
        public static readonly BindableProperty ShowInfoLinkProperty = ExtendedContentPage.Prop<bool, ExtendedMapView>();

        public event EventHandler<string> OnSearch;
        public event EventHandler OnPinsChanged;
        public event EventHandler<MapSpan> OnZoomIn;

        public IEnumerable<IMapLocationInfo> Source { get => (IEnumerable<IMapLocationInfo>)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Location Location { get => (Location)GetValue(LocationProperty); set => SetValue(LocationProperty, value); }
        public Location MapCenter { get => (Location)GetValue(MapCenterProperty); set => SetValue(MapCenterProperty, value); }
        public bool ZoomToLocation { get => (bool)GetValue(ZoomToLocationProperty); set => SetValue(ZoomToLocationProperty, value); }
        public bool ShowInfoLink { get => (bool)GetValue(ShowInfoLinkProperty); set => SetValue(ShowInfoLinkProperty, value); }

        /// <summary>Centres the map on the device's location.</summary>
        public void ZoomToUser() => ZoomTo(DependencyService.Get<ILocationService>()?.GetLocation());

        void ZoomToLocationIfSet()
        {
            if (ZoomToLocation && Location != null)
                ZoomTo(Location);
        }

        void ZoomTo(Location location)
        {
            if (location == null)
                return;
            var span = MapSpan.FromCenterAndRadius(new Position(location.Latitude, location.Longitude), Distance.FromMiles(ZoomMiles));
            MoveToRegion(span);
            // Raised after MoveToRegion with the same span, so handlers see the region already
            // requested.
            OnZoomIn?.Invoke(this, span);
        }

        void SourceChanged(object oldSource, object newSource)
        {
            // Detaching from the old collection stops its later changes from firing OnPinsChanged
            // for a source no longer bound.
            if (oldSource is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= ItemsChanged;
            if (newSource is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += ItemsChanged;
            // Raised for every new value, null included. A plain list or array gives only this one
            // notice, since it has no CollectionChanged event to follow.
            OnPinsChanged?.Invoke(this, EventArgs.Empty);
        }

        void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => OnPinsChanged?.Invoke(this, EventArgs.Empty);
    }
}

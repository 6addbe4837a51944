/*
 * Draws the Forms ExtendedMapView on a native Google map as markers, one per IMapLocationInfo in
 * its Source. It handles search, zoom and marker taps. The renderer subscribes to the Forms map's
 * events in OnElementChanged. It receives the GoogleMap in OnMapReady and then redraws all flags
 * whenever the source, the pins or the first visible region change. Marker taps are matched back
 * to their flag by position and title, and the flag's OnSelected action is called.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Maps.Android;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Core.Models;
using Xamarin.Forms.Maps;
using Core.Services;
using Core.Views;
using Android.Views;
using Android.Content;
using Core;
using AndroidX.Fragment.App;
using Core.Logging;
using GarnoVel.LoanTracker.Droid;
using GarnoVel.Droid.Map;

[assembly: ExportRenderer(typeof(ExtendedMapView), typeof(FlagMapRenderer))]
namespace GarnoVel.Droid.Map
{
    /// <summary>
    /// The GoogleMap field stays null until OnMapReady, so every handler that uses it must run
    /// after that or check it first.
    /// </summary>
    public class FlagMapRenderer : MapRenderer, GoogleMap.IInfoWindowAdapter, IOnMapReadyCallback, GoogleMap.IOnMarkerClickListener, GoogleMap.IOnInfoWindowClickListener
    {
        private GoogleMap map;
        private ExtendedMapView formsMap;
        /// <summary>
        /// Set once flags have been drawn, so later VisibleRegion changes only report the map
        /// center back.
        /// </summary>
        bool isDrawn = false;

        void FormsMap_OnZoomIn(object sender, MapSpan e)
        {
            if (map != null)
            {
                // Always zooms to level 11 around the requested span's center; the span's size is
                // ignored.
                var _cameraUpdate = CameraUpdateFactory.NewLatLngZoom(new LatLng(e.Center.Latitude, e.Center.Longitude), 11);
                map.AnimateCamera(_cameraUpdate);
            }
        }

        public FlagMapRenderer() : base(Android.App.Application.Context)
        {
 
        }


        /// <summary>
        /// Handlers are moved from the old Forms element to the new one, so events from a replaced
        /// map no longer reach this renderer.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Maps.Map> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                // The map is only set once OnMapReady has run.
                if (map != null)
                    map.InfoWindowClick -= Map_InfoWindowClick;
                if (formsMap != null)
                {
                    formsMap.OnSearch -= Map_OnSearch;
                    formsMap.OnPinsChanged -= MapPinsChanged;
                }

            }

            if (e.NewElement != null)
            {
                formsMap = (ExtendedMapView)e.NewElement;

                formsMap.OnSearch += Map_OnSearch;
                formsMap.OnPinsChanged += MapPinsChanged;
                formsMap.OnZoomIn += FormsMap_OnZoomIn;
            }
        }

        /// <summary>
        /// Geocodes the search text and pans, without zooming, to the first result. When nothing is
        /// found, the camera stays where it is.
        /// </summary>
        private async void Map_OnSearch(object sender, string e)
        {
            var results = await new Geocoder().GetPositionsForAddressAsync(e);
            if (results != null && results.Count() > 0)
            {
                var position = results.First();
                map.AnimateCamera(CameraUpdateFactory.NewLatLng(new LatLng(position.Latitude, position.Longitude)));
            }
        }

        private void Map_InfoWindowClick(object sender, GoogleMap.InfoWindowClickEventArgs e)
        {
            Logger.Trace("Info clicked", "Map_InfoWindowClick");
        }

        /// <summary>
        /// Removing the handler before adding it keeps a repeated OnMapReady from subscribing
        /// twice. The pins are drawn at once, because Source may have been set before the map
        /// existed.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            map = googleMap;

            map.InfoWindowClick -= Map_InfoWindowClick;
            map.InfoWindowClick += Map_InfoWindowClick;
            map.SetOnInfoWindowClickListener(this);
            Logger.Trace("---------------   MAP IS READY   ------------------", "OnMapReady");
            MapPinsChanged(null, null);

            if (formsMap.ZoomToLocation)
            {
                formsMap.ZoomToUser();
            }
        }

        /// <summary>
        /// Returning true consumes the tap, so Google Maps skips its default centering and info
        /// window for markers that match a flag.
        /// </summary>
        public bool OnMarkerClick(Marker marker)
        {
            Logger.Trace("Info contents?", "OnMarkerClick");
            var flag = GetFlagForMarker(marker);
            if (flag != null)
            {
                flag.OnSelected?.Invoke();
                return true;
            }

            return false;
        }

        /// <summary>
        /// The coordinates are compared with exact double equality. This works because getMarker
        /// builds each marker from the flag's own values. When two flags share a position and
        /// title, the first one is returned.
        /// </summary>
        public IMapLocationInfo GetFlagForMarker(Marker marker)
        {
            if (formsMap != null && formsMap.Source != null)
            {
                return formsMap.Source.FirstOrDefault(x => x.Latitude == marker.Position.Latitude && x.Longitude == marker.Position.Longitude && x.PinTitle == marker.Title);
            }
            return null;
        }

        /// <summary>
        /// Reads the position from the map itself, not from the argument, and copies it into the
        /// Forms map's MapCenter.
        /// </summary>
        public void OnCameraChange(CameraPosition position)
        {
            Logger.Trace("I got a camera change!!! ---------------------", "OnCameraChange");
            var loc = new Core.Services.Location(map.CameraPosition.Target.Latitude, map.CameraPosition.Target.Longitude);

            formsMap.MapCenter = loc;
        }

        public void OnInfoWindowClick(Marker marker)
        {
            // When no flag matches, GetFlagForMarker returns null and nothing is selected.
            this.GetFlagForMarker(marker)?.OnSelected?.Invoke();
        }

        /// <summary>
        /// Returning null here and from GetInfoWindow leaves Google Maps to draw its default info
        /// window.
        /// </summary>
        public Android.Views.View GetInfoContents(Marker marker)
        {
            Logger.Trace("Info contents?", "GetInfoContents");
            return null;
        }

        public Android.Views.View GetInfoWindow(Marker marker)
        {
            Logger.Trace("Info window?", "GetInfoWindow");
            return null;
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            Logger.Trace("Map property changed : " + e.PropertyName, "OnElementPropertyChanged");
            // The first visible-region change with a source draws the flags; other changes only
            // report the camera center back to the Forms map.
            if (e.PropertyName.Equals("VisibleRegion") && map != null)
            {
                if (!isDrawn && formsMap.Source != null)
                {
                    ShowFlags();
                    isDrawn = true;
                }
                else
                {
                    var loc = new Core.Services.Location(map.CameraPosition.Target.Latitude, map.CameraPosition.Target.Longitude);
                    formsMap.MapCenter = loc;
                }
            }

            // A new Source array means the old markers are stale, so everything is drawn again.
            if (e.PropertyName.Equals("Source") && map!= null)
            {
                ShowFlags();
            }

            Logger.Trace(" map property changed: " + e.PropertyName, "OnElementPropertyChanged");
        }

        /// <summary>
        /// Called with null arguments from OnMapReady, so it must not depend on sender or e.
        /// </summary>
        private void MapPinsChanged(object sender, EventArgs e)
        {
            if (map != null && formsMap != null && formsMap.Source != null)
            {
                ShowFlags();
            }
        }

        /// <summary>
        /// Zooms to the user only when both location zoom and zooming are enabled on the Forms map.
        /// </summary>
        void zoomToRegion()
        {
            if (formsMap != null && formsMap.ZoomToLocation && formsMap.HasZoomEnabled)
            {
                formsMap.ZoomToUser();
            }
        }

        /// <summary>
        /// Clears every marker and re-adds one per non-null item, so markers for removed flags
        /// disappear. Skipped null entries leave no gap.
        /// </summary>
        protected void ShowFlags()
        {
            map.Clear();

            foreach (var item in formsMap.Source)
            {
                if (item != null)
                    map.AddMarker(getMarker(item));
            }
            isDrawn = true;
        }

        /// <summary>
        /// The anchor (0.5, 0.75) puts the geographic point at the icon's horizontal center, three
        /// quarters of the way down. A missing subtitle becomes a single space. Every pin uses the
        /// Sold drawable.
        /// </summary>
        public MarkerOptions getMarker(IMapLocationInfo flag)
        {
            var marker = new MarkerOptions();

            var position = new LatLng(flag.Latitude, flag.Longitude);

            marker.SetPosition(position);
            marker.SetTitle(flag.PinTitle);
            marker.SetSnippet(flag.PinSubTitle ?? " ");
            marker.Anchor(0.5f, 0.75f);
            marker.SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.Sold));
     
            return marker;
        }

    }
}

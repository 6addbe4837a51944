/*
 * Tracks the device's last reasonably accurate position and raises OnLocationUpdated whenever a
 * new one is accepted. The constructor starts a continuous listener and a one-shot fetch. Both
 * feed updateLocation, which drops readings with accuracy above 50 and otherwise replaces
 * lastLocation. The static Instance is whichever object was constructed last, or a new one if none
 * exists.
 */
using System;
using System.Threading.Tasks;
using Core.Services;
using Xam.Forms.Labs.Droid.Services.Geolocation;
using Xam.Forms.Labs.Services.Geolocation;
using Core;
using Core.Logging;
using Core.Helpers;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.LocationService))]
namespace Core.Droid.Services
{
    public class LocationService : ILocationService
    {
        public event EventHandler<Location> OnLocationUpdated;
        public bool IsServiceAvailable { get; private set; }

        private static LocationService instance;
        Geolocator locator;
        Location lastLocation;

        //ctor
        public LocationService()
        {
            instance = this;

            locator = new Geolocator() { DesiredAccuracy = 10.0 };

            // When location is unavailable or switched off, permissions are requested, but the
            // listener below still starts.
            IsServiceAvailable = locator.IsGeolocationAvailable && locator.IsGeolocationEnabled;

            if (!IsServiceAvailable)
            {
                Logger.Trace("Trying to get locations");
                PermissionsHelper.RequestPermissions(ePermission.Location, ePermission.Storage);
            }

            //Setup a background listener - updates the lastLocation
            locator.PositionChanged += HandlePositionChanged;
            locator.StartListening(10000, 30.0);


            // One-shot fetch on a background thread with a 10-second timeout, so a position can
            // arrive before the first change event.
            Task.Run(async () =>
            {
                var position = await locator.GetPositionAsync(timeoutMilliseconds: 10000);

                if (position != null)
                {
                    updateLocation(position);
                }
            });

            Logger.Trace("here we goes");
        }

        /// <summary>
        /// Rechecks availability and, if location is usable now, fetches a position once; it does
        /// not restart the listener.
        /// </summary>
        public void ResetPermissions()
        {
            IsServiceAvailable = locator.IsGeolocationAvailable && locator.IsGeolocationEnabled;

            if (!IsServiceAvailable)
            {
                return;
            }

            Task.Run(async () =>
            {
                var position = await locator.GetPositionAsync(timeoutMilliseconds: 10000);

                if (position != null)
                {
                    updateLocation(position);
                }
            });
        }

        void HandlePositionChanged(object sender, PositionEventArgs e)
        {
            updateLocation(e.Position);
        }


        void updateLocation(Position p)
        {
            // Readings with accuracy above 50 are dropped: 35 is kept, 60 is ignored, and 50
            // itself is accepted.
            if (p != null)
            {
                //Only update if accuracy is decent
                if (p.Accuracy > 50)
                {
                    Logger.Trace("I got a location, but the accuracy was CRAP : " + p.Accuracy);
                    return;
                }


                lastLocation = new Location(p.Latitude, p.Longitude) { Accuracy = p.Accuracy };
                Logger.Trace(lastLocation.ToString());

                if (OnLocationUpdated != null)
                {
                    // Raised on whatever thread delivered the position, which may be a background
                    // thread.
                    OnLocationUpdated(this, lastLocation);
                }
            }
        }

        #region Public stuff
        /// <summary>
        /// Before any reading is accepted, this returns a new default Location rather than null.
        /// </summary>
        public Location GetLocation() => lastLocation ?? new Location();

        //Init automatically in ctor
        public void Init()
        {
            // Does nothing when an instance exists, which is always the case once any constructor
            // has run.
            if (instance == null)
            {
                instance = new LocationService();
            }
        }

        public static LocationService Instance
        {
            get
            {
                if (instance == null) instance = new LocationService();

                return instance;
            }
        }

        /// <summary>
        /// Returns -1 when either location is null; otherwise the distance comes from
        /// Position.DistanceFrom.
        /// </summary>
        public double getDistanceBetween(Location loc1, Location loc2)
        {
            if (loc1 == null || loc2 == null)
            {
                return -1;
            }

            Position p1 = new Position();
            p1.Latitude = loc1.Latitude;
            p1.Longitude = loc1.Longitude;

            Position p2 = new Position()
            {
                Latitude = loc2.Latitude,
                Longitude = loc2.Longitude
            };

            return p1.DistanceFrom(p2);
        }
        #endregion
    }
}

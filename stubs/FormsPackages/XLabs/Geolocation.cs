// Stand-in for XLabs (Xam.Forms.Labs.Services.Geolocation): the shared position types.
using System;

namespace Xam.Forms.Labs.Services.Geolocation
{
    /// <summary>
    /// Only latitude, longitude and accuracy are here, while XLabs' Position also has altitude,
    /// heading, speed and a timestamp.
    /// </summary>
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Accuracy { get; set; }

        /// <summary>Great-circle distance in metres.</summary>
        public double DistanceFrom(Position other)
        {
            const double r = 6371000, rad = Math.PI / 180;
            double dLat = (other.Latitude - Latitude) * rad, dLon = (other.Longitude - Longitude) * rad;
            var a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Latitude * rad) * Math.Cos(other.Latitude * rad) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * r * Math.Asin(Math.Sqrt(a));
        }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position) { Position = position; }
        public Position Position { get; private set; }
    }
}

/*
 * Shapes for geocode and place-detail replies: the status and results of a reply, and for each
 * result its address, location, contact details and opening hours. HoursOfOperation finds the
 * period for a given day. GooglePlaceTime turns its compact time text into a TimeSpan.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoVel.LoanTracker.Models
{
    public class GooglePlaceGeoCodeResponse
    {
        public string Status { get; set; }
        public List<GooglePlaceGeoCodeResult> Results { get; set; }
        /// <summary>
        /// Compares Status with "OK" ignoring case, so "ok" also counts as success and a null
        /// Status gives false.
        /// </summary>
        public bool IsSuccessful => "OK".Equals(Status, StringComparison.OrdinalIgnoreCase);
    }

    public class GooglePlaceDetailResponse
    {
        public string Status { get; set; }
        public GooglePlaceGeoCodeResult Result { get; set; }
        public bool IsSuccessful => "OK".Equals(Status, StringComparison.OrdinalIgnoreCase);
    }

    public class GooglePlaceGeometry
    {
        public GooglePlaceLocation Location { get; set; }
        public string Location_type { get; set; }
    }

    public class GooglePlaceLocation
    {
        public double? Lat { get; set; }
        public double? Lng { get; set; }
    }

    public class GooglePlaceGeoCodeResult
    {
        public string Formatted_address { get; set; }
        public string Place_id { get; set; }
        public List<string> Types { get; set; }
        public GooglePlaceGeometry Geometry { get; set; }
        public string Name { get; set; }
        public string International_phone_number { get; set; }
        public string Phone_number { get; set; }
        public string Url { get; set; }
        public string WebSite { get; set; }
        public HoursOfOperation Opening_hours { get; set; }
        public string Vicinity { get; set; }
    }

    public class HoursOfOperation
    {
        public bool? Open_now { get; set; }
        public List<GooglePlacePeriod> Periods { get; set; }

        /// <summary>
        /// Returns the first period whose Open.Day equals day, or null when none matches; Close is
        /// not checked.
        /// </summary>
        public GooglePlacePeriod GetByDay(int day)
        {
            return Periods.FirstOrDefault(x => x.Open.Day == day);
        }
    }

    public class GooglePlacePeriod
    {
        public GooglePlaceTime Open { get; set; }
        public GooglePlaceTime Close { get; set; }
    }

    public class GooglePlaceTime
    {
        public int Day { get; set; }
        public string Time { get; set; }

        /// <summary>
        /// A null or blank Time gives a zero TimeSpan. Otherwise a colon goes before the last two
        /// characters, so "0930" becomes "09:30" and parses to 9 hours 30 minutes.
        /// </summary>
        public TimeSpan GetTime()
        {
            if(!string.IsNullOrWhiteSpace(Time))
            {
                var srt = Time;
                // A string of two characters or fewer is parsed as it is, with no colon added.
                if(Time.Length > 2)
                {
                    var idx = Time.Length - 2;
                    srt = srt.Insert(idx, ":");
                }
                return TimeSpan.Parse(srt);
            }

            return new TimeSpan();
        }
    }

    /// <summary>
    /// Keeps one day's opening and closing times as text with a closed flag, separate from the
    /// TimeSpan parsing above.
    /// </summary>
    public class Hour
    {
        public bool IsClosed { get; set; }
        public string DayofWeek { get; set; }
        public string Open { get; set; }
        public string Close { get; set; }
    }
}

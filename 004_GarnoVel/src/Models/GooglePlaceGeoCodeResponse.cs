/*
 * Holds geocode and place-detail replies: status, address, coordinates, contact fields and opening
 * hours. Either reply counts as successful only when its Status equals "OK" in any letter case.
 * Opening hours are split into periods, and each period's open and close times are a day number
 * plus a time string that GetTime turns into a TimeSpan.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoVel.Models
{
	public class GooglePlaceGeoCodeResponse
    {
        public string Status { get; set; }
        public List<GooglePlaceGeoCodeResult> Results { get; set; }
		public bool IsSuccessful
		{
			get
			{
				// Equals is called on the literal, so a null Status gives false instead of
				// throwing.
				return "OK".Equals(Status, StringComparison.OrdinalIgnoreCase);
			}
		}
	}

    public class GooglePlaceDetailResponse
    {
        public string Status { get; set; }
        public GooglePlaceGeoCodeResult Result { get; set; }
		public bool IsSuccessful
		{
			get
			{
				return "OK".Equals(Status, StringComparison.OrdinalIgnoreCase);
			}
		}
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
		/// Returns the first period that opens on the given day, or null when none does; a null
		/// Periods list makes FirstOrDefault throw.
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

		public TimeSpan GetTime()
		{
			if (!string.IsNullOrWhiteSpace(Time))
			{
				var time = Time;
				// A colon goes before the last two characters, so "0930" becomes "09:30", nine
				// hours thirty minutes; a string of two characters or fewer is parsed without a
				// colon.
				if (Time.Length > 2)
				{
					var colonPosition = Time.Length - 2;
					time = time.Insert(colonPosition, ":");
				}
				return TimeSpan.Parse(time);
			}

			// Null, empty or blank Time yields a zero TimeSpan.
			return new TimeSpan();
		}
    }
}

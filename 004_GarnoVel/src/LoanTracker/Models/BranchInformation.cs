/*
 * Carries one branch location as returned by the SecurityAPI branch searches, including its
 * address, contact numbers and opening hours.
 */
using System.Collections.Generic;

namespace GarnoVel.LoanTracker.Models
{
    public class BranchInformation
    {
        /// <summary>
        /// Coordinates and Distance arrive as strings, so callers must parse them before using them
        /// in any numeric or map calculation.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Address { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zipcode { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Distance { get; set; }
        public string Marker { get; set; }
        public string Branch { get; set; }
        public List<Hour> Hours { get; set; }
    }
}

/*
 * Result of a branch search: an optional center point, the radius, zip code and type as text, and
 * the list of matching BranchInformation entries.
 */
using System;
using System.Collections.Generic;

namespace GarnoVel.LoanTracker.Models
{
    public class SearchBranchResults
    {
        public double? CenterLat { get; set; }
        public double? CenterLon { get; set; }
        public string Radius { get; set; }
        public string ZipCode { get; set; }
        public string Type { get; set; }
        public List<BranchInformation> Branches { get; set; }
    }
}

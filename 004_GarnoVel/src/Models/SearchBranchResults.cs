/*
 * Zip-code branch search reply: the search center, radius, zip code and type, and the branches
 * found.
 */
using System.Collections.Generic;

namespace GarnoVel.Models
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

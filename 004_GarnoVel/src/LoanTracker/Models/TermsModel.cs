/*
 * TermsResponse returns term ids with their HTML text. UserAcceptedTermsRequest sends one accepted
 * term id with an IP address.
 */
using System.Collections.Generic;

namespace GarnoVel.LoanTracker.Models
{
    public class TermsResponse
    {
        public List<int> TermIds { get; set; }
        public string TermsHtml { get; set; }
    }

    public class UserAcceptedTermsRequest
    {
        public int TermId { get; set; }
        public string IpAddress { get; set; }
    }
}

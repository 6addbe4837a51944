/*
 * Bundles a loan application id with its branch and customer ids and an access token.
 */
using System;

namespace GarnoVel.LoanTracker.Models
{
    public class LoanApplicationModel
    {
        public int ApplicationId { get; set; }
        public int BranchId { get; set; }
        public int CustomerId { get; set; }
        public string AccessToken { get; set; }
    }
}

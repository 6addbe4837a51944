/*
 * Describes a stored document by its branch, an optional account id, its name, creation time and
 * envelope id.
 */
using System;

namespace GarnoVel.LoanTracker.Models
{
    public class DocumentResponse
    {
        public string BranchId { get; set; }
        public int? AccountId { get; set; }
        public string Name { get; set; }
        public DateTime CreatedOn { get; set; }
        public string EnvelopeId { get; set; }
    }
}

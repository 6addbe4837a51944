/*
 * Holds one branch's address, phone, title and id, and builds a short label from its city, state
 * and id.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class BranchModel
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string PhoneNumber { get; set; }
        public string BranchTitle { get; set; }
        public string BranchId { get; set; }

        /// <summary>
        /// Joins City, State and BranchId, so City "Reno", State "NV" and BranchId "12" give "Reno,
        /// NV (12)"; a null part adds nothing.
        /// </summary>
        public string GetDescription()
        {
            return City + ", " + State + " (" + BranchId + ")";
        }
    }
}

/*
 * Document states; Selected and UploadFailed use 100 and 101, set apart from states 1 to 4.
 */
namespace GarnoVel.LoanTracker.Models
{
    public enum DocumentStatus
    {
        YetToUpload = 1, 
        Uploaded = 2,
        Approved = 3,
        Rejected = 4,
        Selected = 100,
        UploadFailed = 101
    }
}

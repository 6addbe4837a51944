/*
 * Extends BaseApiResponse with a Data list of strings, which stays null unless it is set.
 */
using Core;
using System.Collections.Generic;

namespace GarnoVel.LoanTracker.Models
{
    public class ErrorResponse : BaseApiResponse
    {
        public List<string> Data
        {
            get; set;
        }
    }
}

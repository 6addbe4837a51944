/*
 * Enum with two values, IdNumber (0) and ApplicationId (1).
 */
using System;

namespace GarnoVel.LoanTracker.Models
{
    public enum RequestType
    {
        IdNumber, ApplicationId
    }
}

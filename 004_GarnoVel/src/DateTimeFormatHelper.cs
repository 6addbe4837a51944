/*
 * Turns a DateTime into a current-culture short date ("d"), or a localized not-available label
 * when it equals default. Unspecified values are first marked UTC, which changes no digits.
 */
using System;

using GarnoVel.LoanTracker.i18n;

namespace GarnoVel
{
    public static class DateTimeFormatHelper
    {
        public static string GetDesc(this DateTime date)
        {
            if (date.Kind == DateTimeKind.Unspecified)
            {
                // We know our date is UTC, so change it...
                date = DateTime.SpecifyKind(date, DateTimeKind.Utc);
            }
            if (date == default(DateTime))
            {
                return LabelResources.NotAvailable;
            }
            return date.ToString("d");
        }//func
    }
}

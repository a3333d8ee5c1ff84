/*
 * Converts a DateTime into the clock time of a named facility zone by mapping a short zone label
 * to a system time zone ID and letting TimeZoneInfo do the conversion. A missing label or one it
 * does not know leaves the value untouched, so unrecognised input comes back as it went in.
 */
using System;

namespace WeltaZo.Plugins.Helpers
{
    /// <summary>
    /// Adjust the facility time
    /// </summary>
    public static class FacilityTimeHelper
    {
        /// <summary>
        /// Convert a <see cref="DateTime"/> 't' into it's equivenent comparable
        /// time zone
        /// </summary>
        public static DateTime ConvertToFacilityTime(DateTime t, string timeZone)
        {
            // A null or empty label skips every lookup and falls through to return t as given.
            if (!string.IsNullOrEmpty(timeZone))
            {
                // Matching is exact and case-sensitive, so "central" or " Central" match no case
                // and also return t unchanged.
                switch (timeZone)
                {
                    case "Alaska":
                        {
                            // ConvertTime reads t.Kind to pick the source zone: Utc is taken as
                            // UTC, and Local and Unspecified as the machine's local zone.
                            return TimeZoneInfo.ConvertTime(t,
                                                            TimeZoneInfo.FindSystemTimeZoneById("Alaskan Standard Time"));
                        }


                    case "Mountain":
                        {
                            return TimeZoneInfo.ConvertTime(t,
                                                            TimeZoneInfo.FindSystemTimeZoneById("Mountain Standard Time"));
                        }


                    case "Central":
                        {
                            return TimeZoneInfo.ConvertTime(t,
                                                            TimeZoneInfo.FindSystemTimeZoneById("Central Standard Time"));
                        }

                    case "Pacific":
                        {
                            return TimeZoneInfo.ConvertTime(t,
                                                            TimeZoneInfo.FindSystemTimeZoneById("Pacific Standard Time"));
                        }

                    // Both labels share one target zone ID.
                    case "Hawaii":
                    case "Hawaii-Aleutian":
                        {
                            return TimeZoneInfo.ConvertTime(t,
                                                            TimeZoneInfo.FindSystemTimeZoneById("Hawaiian Standard Time"));
                        }

                    case "Eastern":
                        {
                            return TimeZoneInfo.ConvertTime(t,
                                                            TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time"));
                        }
                }
            }

            return t;
        }
    }
}

/*
 * Maps a two-letter US state code to a Windows TimeZoneInfo in two steps. GetTimeZoneName turns
 * the code into a "US/..." name, and GetTimeZoneInfo matches that name's suffix to a system
 * time-zone ID. Each listed code gets exactly one zone, and any other input gets the Central name.
 * For example, "CO" becomes "US/Mountain", which ends with "Mountain" and resolves to "Mountain
 * Standard Time".
 */
using System;
using WeltaZo.Data;

namespace Shipping.Common
{
    internal static class StateTimeZones
    {
        /// <summary>
        /// Gets the appropriate timezone info for the specified state
        /// </summary>
        public static TimeZoneInfo GetTimeZoneInfo(string stateCode)
        {
            // A null or unlisted code still yields a name here, because the switch's default
            // returns "US/Central".
            string timeZoneName = GetTimeZoneName(stateCode);

            // Suffixes are tested in order and the first match wins. Every name GetTimeZoneName
            // returns ends with exactly one of these suffixes.
            if (timeZoneName.EndsWith("Alaska"))
            {
                // These are Windows time-zone IDs. FindSystemTimeZoneById throws
                // TimeZoneNotFoundException when the host has no zone with that ID.
                return TimeZoneInfo.FindSystemTimeZoneById("Alaskan Standard Time");
            }
            else if (timeZoneName.EndsWith("Mountain"))
            {
                return TimeZoneInfo.FindSystemTimeZoneById("Mountain Standard Time");
            }
            else if (timeZoneName.EndsWith("Central"))
            {
                return TimeZoneInfo.FindSystemTimeZoneById("Central Standard Time");
            }
            else if (timeZoneName.EndsWith("Pacific"))
            {
                return TimeZoneInfo.FindSystemTimeZoneById("Pacific Standard Time");
            }
            else if (timeZoneName.EndsWith("Hawaii"))
            {
                return TimeZoneInfo.FindSystemTimeZoneById("Hawaiian Standard Time");
            }
            else if (timeZoneName.EndsWith("Eastern"))
            {
                return TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");
            }
            else if (timeZoneName.EndsWith("Michigan"))
            {
                // Michigan has its own name in the mapping but resolves to the same zone as
                // "Eastern".
                return TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");
            }
            else
            {
                return TimeZoneInfo.FindSystemTimeZoneById("UTC");
            }
        }

        /// <summary>
        /// Derives the timezone for the state code provided
        /// </summary>
        public static string GetTimeZoneName(string stateCode)
        {
            // Matching is exact and case-sensitive across 51 codes (the 50 states plus DC), so
            // "tx", " TX" or a null code fall through to the default. Each state maps to one zone
            // even where it spans several.
            switch (stateCode)
            {
                case "AL":
                    return "US/Central";
                case "AK":
                    return "US/Alaska";
                case "AZ":
                    return "US/Mountain";
                case "AR":
                    return "US/Central";
                case "CA":
                    return "US/Pacific";
                case "CO":
                    return "US/Mountain";
                case "CT":
                    return "US/Eastern";
                case "DE":
                    return "US/Eastern";
                case "FL":
                    return "US/Eastern";
                case "GA":
                    return "US/Eastern";
                case "HI":
                    return "US/Hawaii";
                case "ID":
                    return "US/Mountain";
                case "IL":
                    return "US/Central";
                case "IN":
                    return "US/Eastern";
                case "IA":
                    return "US/Central";
                case "KS":
                    return "US/Central";
                case "KY":
                    return "US/Eastern";
                case "LA":
                    return "US/Central";
                case "ME":
                    return "US/Eastern";
                case "MD":
                    return "US/Eastern";
                case "MA":
                    return "US/Eastern";
                case "MI":
                    return "US/Michigan";
                case "MN":
                    return "US/Central";
                case "MS":
                    return "US/Central";
                case "MO":
                    return "US/Central";
                case "MT":
                    return "US/Mountain";
                case "NE":
                    return "US/Central";
                case "NV":
                    return "US/Pacific";
                case "NH":
                    return "US/Eastern";
                case "NJ":
                    return "US/Eastern";
                case "NM":
                    return "US/Mountain";
                case "NY":
                    return "US/Eastern";
                case "NC":
                    return "US/Eastern";
                case "ND":
                    return "US/Central";
                case "OH":
                    return "US/Eastern";
                case "OK":
                    return "US/Central";
                case "OR":
                    return "US/Pacific";
                case "PA":
                    return "US/Eastern";
                case "RI":
                    return "US/Eastern";
                case "SC":
                    return "US/Eastern";
                case "SD":
                    return "US/Central";
                case "TN":
                    return "US/Central";
                case "TX":
                    return "US/Central";
                case "UT":
                    return "US/Mountain";
                case "VT":
                    return "US/Eastern";
                case "VA":
                    return "US/Eastern";
                case "WA":
                    return "US/Pacific";
                case "DC":
                    return "US/Eastern";
                case "WV":
                    return "US/Eastern";
                case "WI":
                    return "US/Central";
                case "WY":
                    return "US/Mountain";
                // Any unlisted value, including territories, null or lower-case codes, becomes
                // Central rather than raising an error.
                default:
                    return "US/Central";
            }
        }
    }
}

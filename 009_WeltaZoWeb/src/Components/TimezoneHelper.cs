/*
 * Static helpers for converting and displaying times between Windows system time zone ids, such as
 * the six U.S. zones listed below, using TimeZoneInfo.ConvertTimeBySystemTimeZoneId.
 */
using System;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Helper Class For Timezone
    /// </summary>
    public static class TimezoneHelper
    {
        /// <summary>
        /// America TimeZone 
        /// </summary>
        /// <returns>String[]</returns>
        public static string[] GetSupportedTimezones()
        {
            // A new array is built on each call, so a caller may change it without affecting
            // others.
            return new string[] {
                "Eastern Standard Time",
                "Central Standard Time",
                "Mountain Standard Time",
                "Pacific Standard Time",
                "Alaskan Standard Time",
                "Hawaiian Standard Time"};

        }
        /// <summary>
        /// ConvertTimeBySystemTimeZoneId
        /// </summary>
        /// <returns>DateTime</returns>
        public static DateTime Convert(DateTime inputdate, string inputtimezone, string outputtimezone)
        {
            // An unknown id makes TimeZoneInfo throw TimeZoneNotFoundException.
            return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(inputdate, inputtimezone, outputtimezone);
        }

        /// <summary>
        /// Short Name For TimeZone
        /// </summary>
        /// <returns>string</returns>
        public static string GetShortName(string timezone)
        {
            if (string.IsNullOrEmpty(timezone))
            {
                return "";
            }
            // The short name is the first space-separated word, so "Pacific Standard Time" gives
            // "Pacific".
            string[] list = timezone.Split(' ');
            if (list is null || list.Length == 0)
            {
                return "";
            }

            return list[0];
        }

        /// <summary>
        /// Get Date Time With Timezone
        /// </summary>
        /// <returns>String</returns>
        public static string DisplayDateTimeWithTimezone(string inputDate, string shipmentTimezone, string siteTimezone,
            string formatString = "MM/dd/yyyy HH:mm:ss", bool displayTimezone = false)
        {
            if (string.IsNullOrEmpty(inputDate))
            {
                return string.Empty;
            }
            // When either zone is missing, the parsed date is only reformatted, with no conversion
            // and no suffix even if displayTimezone is set.
            if (string.IsNullOrEmpty(shipmentTimezone) || string.IsNullOrEmpty(siteTimezone))
            {
                return DateTime.Parse(inputDate).ToString(formatString);
            }
            // DateTime.Parse uses the current culture and throws FormatException on text it cannot
            // read. The time then moves from the shipment zone to the site zone. For example,
            // 10:00:00 in Eastern Standard Time becomes 07:00:00 for a Pacific Standard Time site,
            // and displayTimezone appends "(Pacific)" with no space.
            DateTime convertedDate =
                TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.Parse(inputDate),
                shipmentTimezone, siteTimezone);
            if (displayTimezone == true)
            {
                return convertedDate.ToString(formatString) + "(" + GetShortName(siteTimezone) + ")";
            }
            return convertedDate.ToString(formatString);
        }


    }
}

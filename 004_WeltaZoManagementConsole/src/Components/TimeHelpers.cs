/*
 * Turns the gap between two timestamps into a short English phrase for display, from seconds up to
 * years.
 */
using System;

// ReSharper disable once CheckNamespace
namespace WeltaZo.ManagementConsole.Components
{
    public static class TimeHelpers
    {
        public static string GetTimeSince(DateTime currentTime, DateTime pastTime)
        {

            // An unset (MinValue) time, or a past time later than the current one, yields an empty
            // string.
            if (currentTime == DateTime.MinValue || pastTime == DateTime.MinValue)
                return string.Empty;
            if (currentTime < pastTime)
                return string.Empty;

            // On the same calendar date: under a minute gives seconds, under an hour gives
            // minutes, and anything longer gives the clock time; a 90-second gap gives "1 minutes
            // ago.".
            if (currentTime.Date == pastTime.Date)
            {
                TimeSpan currSpan = currentTime.TimeOfDay;
                TimeSpan pastSpan = pastTime.TimeOfDay;
                TimeSpan diff = currSpan.Subtract(pastSpan);
                if (diff.TotalMinutes < 1)
                    return diff.Seconds + " seconds ago.";
                if (diff.Hours < 1)
                    return diff.Minutes + " minutes ago.";
                return "Today at " + pastTime.ToString("h:mm tt") + ".";
            }
            // Days are counted between dates only, so 23:59 to 00:01 on the next day gives
            // "Yesterday".
            if ((currentTime.Date - pastTime.Date).Days == 1)
            {
                return "Yesterday at " + pastTime.ToString("h:mm tt") + ".";
            }
            if ((currentTime.Date - pastTime.Date).Days < 365)
            {
                int diffDays = (currentTime.Date - pastTime.Date).Days;
                if (diffDays == 1)
                    return diffDays + " day ago.";
                return diffDays + " days ago.";
            }
            // Counts whole years in 365-day blocks, so 400 days gives 1 and 730 gives 2.
            int years = ((currentTime.Date - pastTime.Date).Days/365);
            if (years == 1)
                return (years) + " year ago.";

            return (years) + " years ago.";
        }
    }
}

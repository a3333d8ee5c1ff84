using System;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Helper class for time related stuff.
    /// </summary>
    public sealed class TimeHelpers
    {
        private TimeHelpers()
        {
        }

        static TimeHelpers()
        {
        }

        /// <summary>Gets a friendly time snippet 
        /// like "3 minutes ago.", "Yesterday at 10 AM." or "3 years ago.".</summary>
        /// <param name="currentTime">The current time.</param>
        /// <param name="pastTime">The past time.</param>
        public static string GetFriendlyTimeSince(DateTime currentTime, DateTime pastTime)
        {
            // Don't go further if it's equal to min value - will crash either way!
            if (currentTime == DateTime.MinValue || pastTime == DateTime.MinValue)
                return string.Empty;

            // A past time later than the current time gets a fixed answer instead of a negative
            // span.
            if (currentTime < pastTime)
                return "Recently.";

            // Same day.
            if (currentTime.Date == pastTime.Date)
            {
                // The same minute? (i.e. 3 seconds ago)
                TimeSpan current = currentTime.TimeOfDay;
                // The dates match here, so only the time of day is compared. The difference can't
                // be negative, because the check above already returned.
                TimeSpan past = pastTime.TimeOfDay;
                // Minutes and Hours are components, not totals. Within one day Days is zero, so
                // Hours < 1 means under an hour: 0:59:30 gives "59 minutes ago.".
                TimeSpan timeSpanDifference = current.Subtract(past);

                // On the same minute... (Same range, 30 seconds will be in the "1 minute" range)
                if (timeSpanDifference.Minutes < 1)
                    return timeSpanDifference.Seconds + " seconds ago.";

                // On the same hour... (Same rage, 30 minutes will be in the "1 hour" range)
                if (timeSpanDifference.Hours < 1)
                    return timeSpanDifference.Minutes + " minutes ago.";

                // Reached only when at least a full hour has passed on the same day.
                return "Today at " + pastTime.ToString("h:mm tt") + ".";
            }

            // Yesterday?
            if (currentTime.Date.Subtract(pastTime.Date).Days == 1)
                return "Yesterday at " + pastTime.ToString("h:mm tt") + ".";

            // Maybe some days ago?
            if (currentTime.Date.Subtract(pastTime.Date).Days < 365)
                return currentTime.Date.Subtract(pastTime.Date).Days + " days ago.";

            // Some years ago?
            return (currentTime.Date.Subtract(pastTime.Date).Days / 365) + " years ago.";
        }
    }
}

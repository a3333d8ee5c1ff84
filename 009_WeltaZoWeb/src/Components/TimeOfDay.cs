using System;
using System.Collections.Generic;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Generates time of day information.
    /// </summary>
    public sealed class TimeOfDay
    {
        static TimeOfDay() { }
        private TimeOfDay() { }

        /// <summary>
        /// Gets a list of 15 minute time of day intervals as strings.
        /// Format: HH:mm (Hour of day: Minutes)
        /// </summary>
        public static IEnumerable<string> TimeOfDayIncrements()
        {
            return TimeOfDayIncrements(TimeInterval.QuarterHour);
        }

        /// <summary>
        /// Gets a list of specified minute time intervals.
        /// </summary>
        /// <param name="interval">The time interval.</param>
        public static IEnumerable<string> TimeOfDayIncrements(TimeInterval interval)
        {
            var times = new List<string>();

            // Loop through the day in given intervals, adding time strings.
            // Today's date is used here just for the hour and minute for time.
            // Instead of hard-coding intervals here, use an enum. (Same value as number here).

            DateTime time = DateTime.Today;
            // The loop stops once a step crosses midnight, so the last entry is the final step
            // before 24:00. Quarter hours give 96 entries, from "00:00" to "23:45".
            while (time.Date == DateTime.Today.Date)
            {
                times.Add(time.ToString("HH:mm"));
                // The enum value is used directly as the step in minutes.
                time = time.AddMinutes((int)interval);
            }

            return times;
        }

        /// <summary>
        /// Time intervals.
        /// </summary>
        public enum TimeInterval
        {
            QuarterHour = 15,
            HalfHour = 30,
            Hour = 60
        }
    }
}

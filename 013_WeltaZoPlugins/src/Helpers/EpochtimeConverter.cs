using System;

namespace WeltaZo.Plugins.Helpers
{
    /// <summary>
    ///  A simple epoch time converter class
    /// </summary>
    public sealed class EpochtimeConverter
    {
        static EpochtimeConverter() { }
        private EpochtimeConverter() { }

        /// <summary>
        /// Shortcut method to convert a <see cref="DateTime"/> to epoch time
        /// </summary>
        /// <param name="datetime">A normal <see cref="DateTime"/> to convert</param>
        /// <returns>The epoch time equivalent</returns>
        public static long ConvertToEpochTime(DateTime datetime)
        {
            if (datetime.Kind == DateTimeKind.Utc)
            {
                return (datetime.Ticks / TimeSpan.TicksPerMillisecond) - EPOCH_MILLISECONDS;
            }
            var utcDateTime = datetime.ToUniversalTime();
            return (utcDateTime.Ticks / TimeSpan.TicksPerMillisecond) - EPOCH_MILLISECONDS;
        }

        /// <summary>
        /// Converts an epoch time into normal <see cref="DateTime"/> format
        /// </summary>
        /// <param name="epochTime">The epoch time to convert</param>
        /// <returns>An equivalent <see cref="DateTime"/></returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the time is out of range</exception>
        public static DateTime FromEpochTime(long epochTime)
        {
            if (epochTime < MIN_EPOCH_MILLISECONDS || epochTime > MAX_EPOCH_MILLISECONDS)
                throw new ArgumentOutOfRangeException("Invalid epoch time");

            return new DateTime((epochTime + EPOCH_MILLISECONDS) * TimeSpan.TicksPerMillisecond, DateTimeKind.Utc).ToLocalTime();
        }

        private const long EPOCH_MILLISECONDS = 62135596800000L;

        private const long MIN_EPOCH_MILLISECONDS = -62135596800000L;

        private const long MAX_EPOCH_MILLISECONDS = 253402300799999L;
    }
}

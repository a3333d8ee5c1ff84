using System;
using System.Linq;

namespace WeltaZo.Utilities
{
    /// <summary>
    /// Converts between DateTime and Unix epoch milliseconds. 62135596800000 is the number of
    /// milliseconds from 0001-01-01 to 1970-01-01.
    /// </summary>
    internal sealed class DateTimeConverter
    {
        /// <summary>
        /// Converts DateTime to Unix Epoch time in milliseconds. This method will convert the passed in Date to UTC date then convert it to epoch time.
        /// </summary>
        /// <param name="datetime">DateTime to convert.</param>
        /// <returns>Returns the Unix Epoch time in milliseconds. Epoch Time count the number of milliseconds since January 1, 1970, 00:00:00 GMT.</returns>
        public static long ToEpochTime(DateTime datetime)
        {
            if (datetime.Kind == DateTimeKind.Utc)
            {
                // One tick is 100 ns, so dividing by 10000 gives milliseconds. Example:
                // 1970-01-01T00:00:00Z has 621355968000000000 ticks, which gives 0.
                return ((datetime.Ticks / 10000) - 62135596800000);
            }
            else
            {
                // Unspecified-kind values are treated as local time by ToUniversalTime, so the
                // result depends on the server's time zone.
                return ((datetime.ToUniversalTime().Ticks / 10000) - 62135596800000);
            }
        }

        /// <summary>
        /// Converts epoch time in milliseconds to a DateTime structure
        /// </summary>
        /// <param name="epochTime">Epoch Time in milliseconds</param>
        /// <returns>Returns a DateTime structure that has been constructed from epochTime.</returns>
        /// <remarks>Will create a DateTime with Kind == DateTimeKind.Local</remarks>
        public static DateTime FromEpochTime(long epochTime)
        {
            // The bounds are DateTime.MinValue and MaxValue in epoch milliseconds. Checking them
            // first prevents an overflow or an exception from the constructor.
            if (epochTime >= -62135596800000 &&
                epochTime <= 253402300799999)
            {
                // The value is built as UTC, then shifted to the server's local zone.
                return new DateTime(
                        ((epochTime + 62135596800000) * 10000),
                        System.DateTimeKind.Utc
                    ).ToLocalTime();
            }
            else
            {
                throw new ArgumentOutOfRangeException("Invalid epoch time");
            }
        }

        /// <summary>
        /// Converts epoch time in milliseconds to a DateTime structure
        /// </summary>
        /// <param name="epochTime">Epoch Time in milliseconds</param>
        /// <returns>Returns a DateTime structure that has been constructed from epochTime.</returns>
        /// <remarks>Will create a DateTime with Kind == DateTimeKind.Utc</remarks>
        public static DateTime FromEpochTimeAsUTC(long epochTime)
        {
            if (epochTime >= -62135596800000 &&
                epochTime <= 253402300799999)
            {
                // Same conversion as FromEpochTime, but the result stays in UTC.
                return new DateTime(
                        ((epochTime + 62135596800000) * 10000),
                        System.DateTimeKind.Utc
                    );
            }
            else
            {
                throw new ArgumentOutOfRangeException("Invalid epoch time");
            }
        }

    }
}

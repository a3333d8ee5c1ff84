using System;

namespace WeltaZo.Utility
{
    /// <summary>
    /// Unix time of a date and time, as the FSD web service reads it: milliseconds since
    /// 1970-01-01 UTC. A time without a kind counts as local time.
    /// </summary>
    internal static class UnixTime
    {
        public static long ToUnixTime(this DateTime value)
        {
            return new DateTimeOffset(value.Kind == DateTimeKind.Utc ? value : DateTime.SpecifyKind(value, DateTimeKind.Local)).ToUnixTimeMilliseconds();
        }

        public static DateTime FromUnixTime(long milliseconds)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime;
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;

namespace at
{
    internal static class CommonExtensions
    {
        #region Dictionary<K,V>

        public static v GetValueOrDefault<k, v>(this IDictionary<k, v> dict, k key, v defaultValue = default(v))
        {
            v ret;
            // A missing key returns defaultValue without adding it to the dictionary.
            if (!dict.TryGetValue(key, out ret))
                return defaultValue;
            else
                return ret;
        }

        #endregion

        #region DateTime

        public static int GetIso8601WeekOfYear(this DateTime dt)
        {
            var day = (int)dt.DayOfWeek;
            // Maps Sunday=0..Saturday=6 to Monday=0..Sunday=6.
            day--;
            if (day < 0)
                day = 6;

            // Shift back to Monday of the same ISO week, then forward to its Thursday; the
            // Thursday's year owns the week. Example: Sunday 2021-01-03 gives Thursday 2020-12-31,
            // day 366, week 53.
            var thursday = dt.AddDays(3 - day);
            return (thursday.DayOfYear - 1) / 7 + 1;
        }

        #endregion

        /// <summary>
        /// A decimal from its text, read with the invariant culture; text that is not a number gives 0.
        /// </summary>
        public static decimal ToD(this string value)
        {
            decimal result;
            return decimal.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : 0m;
        }

        /// <summary>
        /// Null for null or empty text, else the text itself.
        /// </summary>
        public static string NullIfEmpty(this string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}

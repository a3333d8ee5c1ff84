using System;
using System.Linq;

namespace WeltaZo.Plugins.Helpers
{
    /// <summary>
    /// Reads flags that are kept as text or as database values.
    /// </summary>
    public static class StringsAndNumbers
    {
        /// <summary>
        /// True for 1, y, yes, on or t (any case, spaces trimmed) and for anything bool.TryParse
        /// reads as true; false for everything else, null and DBNull included.
        /// </summary>
        public static bool GetIndicator(this object value)
        {
            string text = Convert.ToString(value).Trim();
            bool result;
            return new[] { "1", "y", "yes", "on", "t" }.Contains(text, StringComparer.InvariantCultureIgnoreCase)
                || (bool.TryParse(text, out result) && result);
        }
    }
}

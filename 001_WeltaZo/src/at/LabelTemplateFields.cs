using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace at
{
    /// <summary>
    /// The values of a label template's {Name} placeholders, by name.
    /// </summary>
    internal interface qa
    {
        Dictionary<string, string> qb();
    }

    /// <summary>
    /// Fills a label template with the values of its data.
    /// </summary>
    internal static class qc
    {
        /// <summary>
        /// The template with each {Name} placeholder replaced by its value; a placeholder the data
        /// has no value for prints empty.
        /// </summary>
        public static string qd(string template, qa data)
        {
            Dictionary<string, string> values = data.qb();
            return Regex.Replace(template, @"\{(\w+)\}", match =>
            {
                string value;
                return values.TryGetValue(match.Groups[1].Value, out value) ? value ?? string.Empty : string.Empty;
            });
        }
    }
}

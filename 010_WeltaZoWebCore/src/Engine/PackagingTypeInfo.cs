/*
 * Splits packaging text such as "2 Bags" into a leading integer count and a trailing description.
 * It formats the pair back as "count description" only when both parts are usable.
 */
using System;
using System.Text.RegularExpressions;

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// The packaging type object.
    /// </summary>
    internal sealed class PackagingTypeInfo
    {
        public PackagingTypeInfo()
        {

        }

        public Int32 Quantity { get; set; }

        public String Description { get; set; }

        /// <summary>
        /// Parses a string of 2 Bags into the quantity and description.
        /// </summary>
        /// <param name="packagingType"></param>
        /// <returns></returns>
        public static PackagingTypeInfo Parse(string packagingType)
        {
            if (!String.IsNullOrWhiteSpace(packagingType))
            {

                // The pattern is anchored only at the start, so "3 Boxes, wrapped" matches "
                // Boxes" for desc and drops everything from the comma on.
                Regex packagingRegex = new Regex("^(?<qty>[0-9]+)(?<desc>[ a-zA-Z0-9]+)");
                Match match = packagingRegex.Match(packagingType.Trim());
                if (match.Success)
                {
                    Int32 quantityCount;
                    // Group 1 is qty and group 2 is desc. TryParse fails when the digits exceed
                    // Int32, which gives the empty result below.
                    if (Int32.TryParse(match.Groups[1].Value, out quantityCount))
                    {
                        String defaultValue = match.Groups[2].Value ?? String.Empty;
                        return new PackagingTypeInfo {Quantity = quantityCount, Description = defaultValue.Trim() };
                    }
                }

            }
            // Null, blank or unmatched input yields Quantity 0 and a null Description, which
            // IsValid rejects.
            return new PackagingTypeInfo();
            
        }

        public Boolean IsValid
        {
            get
            {
                return (Quantity > 0 && !String.IsNullOrWhiteSpace(Description));
            }
        }

        public override string ToString()
        {
            if (IsValid)
            {
                return String.Format("{0} {1}", Quantity, Description);
            }
            // Invalid info gives null rather than an empty string.
            return null;
        }

    }
}

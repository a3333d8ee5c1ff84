/*
 * Converts TotalizeOption values to and from their Description attribute text. It reads the
 * attribute on the enum field, searches members by that text, and lists all the descriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Plugins.Helpers
{
    public class EnumUtils
    {
        public static string StringValueOf(Enum value)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            else
            {
                // A member without a DescriptionAttribute maps to an empty string.
                return string.Empty;
            }
        }

        public static TotalizeOption enumValueOf(string value)
        {
            foreach (string name in Enum.GetNames(typeof(TotalizeOption)))
            {
                // The match is exact and case-sensitive. If two members share a description, the
                // first in GetNames order wins.
                if (EnumUtils.StringValueOf((TotalizeOption)Enum.Parse(typeof(TotalizeOption), name)).Equals(value))
                {
                    return (TotalizeOption)Enum.Parse(typeof(TotalizeOption), name);
                }
            }

            // Text that matches no description falls back to Type1.
            return TotalizeOption.Type1;
        }

        public static List<string> TotalizeOptionList()
        {
            List<string> getTotalLst = new List<string>();
            TotalizeOption[] gtArray = (TotalizeOption[])Enum.GetValues(typeof(TotalizeOption));
            foreach (TotalizeOption e in gtArray)
            {
                getTotalLst.Add(EnumUtils.StringValueOf(e));
            }
            return getTotalLst;
        }
    }
}

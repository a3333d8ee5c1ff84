/*
 * Adds enum helpers. ToFriendlyName returns a member's Description attribute text or else its
 * plain name, and BindEnum fills a DropDownList with one entry per enum value using that text.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;

namespace WeltaZo.Web
{
    /// <summary>
    /// Extension methods for enumerations.
    /// </summary>
    public static class ExtensionMethods
    {
        public static string ToFriendlyName(this Enum genericEnum)
        {
            // A value with no single named member, such as an undefined number, finds no member
            // and falls back to ToString().
            var memberInfo = genericEnum.GetType().GetMember(genericEnum.ToString());
            if (memberInfo != null && memberInfo.Length > 0)
            {
                var attrs = memberInfo[0].GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                if (attrs != null && attrs.Count() > 0)
                {
                    return ((System.ComponentModel.DescriptionAttribute)attrs.ElementAt(0)).Description;
                }
            }

            return genericEnum.ToString();
        }

        /// <summary>
        /// Each list item shows the friendly name but carries the member name, not the number, as
        /// its value. A TEnum that is not an enum throws ArgumentException.
        /// </summary>
        public static void BindEnum<TEnum>(this System.Web.UI.WebControls.DropDownList list) where TEnum : struct
        {
            Type type = typeof(TEnum);
            if (!type.IsEnum)
            {
                throw new ArgumentException("Type is not an Enumeration");
            }

            foreach (object value in Enum.GetValues(type))
            {
                string name = ((Enum)value).ToFriendlyName();
                list.Items.Add(new System.Web.UI.WebControls.ListItem(name, value.ToString()));
            }
        }
    }
}

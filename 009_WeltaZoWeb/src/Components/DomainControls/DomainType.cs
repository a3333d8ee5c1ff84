/*
 * Enumerates the kinds of value a domain control can hold, from plain and formatted text through a
 * Y/N indicator, dates and numbers to lists. Each member carries a Description attribute holding
 * its readable label, for example "Text - Email" for TextEmail.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace WeltaZo.Web.Components.DomainControls
{
    public enum DomainType
    {
        [Description("Text")]
        Text,
        [Description("Text - Address")]
        TextAddress,
        [Description("Text - Phone Number")]
        TextPhone,
        [Description("Text - Email")]
        TextEmail,
        [Description("Text - Money")]
        TextMoney,
        [Description("Y/N Indicator")]
        Indicator,
        [Description("Date")]
        Date,
        [Description("Numeric")]
        Numeric,
        [Description("Numeric - 1")]
        Numeric1,
        [Description("Numeric - 2")]
        Numeric2,
        [Description("Numeric - 3")]
        Numeric3,
        [Description("Numeric - 4")]
        Numeric4,
        [Description("Numeric - 8")]
        Numeric8,
        [Description("Alpha Numeric - 1")]
        AlphaNumeric1,
        [Description("Alpha Numeric - 2")]
        AlphaNumeric2,
        [Description("Alpha Numeric - 3")]
        AlphaNumeric3,
        [Description("Alpha Numeric - 4")]
        AlphaNumeric4,
        [Description("Alpha Numeric - 8")]
        AlphaNumeric8,
        /// <summary>
        /// No member sets an explicit value, so they count up from Text as 0 and CountryList comes
        /// out as 18 and CustomList as 19; inserting a member earlier shifts every later number.
        /// </summary>
        [Description("Country List")]
        CountryList,
        [Description("Custom List")]
        CustomList
    }
}

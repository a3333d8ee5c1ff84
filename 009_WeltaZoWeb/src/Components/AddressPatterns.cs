/*
 * Classifies ship-to addresses on a dsBaseClass: whether they resolve to U.S. domestic state and
 * zip data, whether that data marks a military or territory destination that needs a CN22 form,
 * and whether any address line starts with a post office box. The dsBaseClass overloads read the
 * ShipTo fields and pass them to the string overloads. A null address gives false or null.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;

namespace WeltaZo.Web.Components
{
    sealed internal class AddressPatterns
    {
        static AddressPatterns()
        {

        }

        private AddressPatterns()
        {

        }

        /// <summary>
        /// Returns true for the Military category, and for Territory except the two states below.
        /// An unresolved state or a null address gives false.
        /// </summary>
        public static bool IsShipToMilitaryOrTerritoryWithCn22(dsBaseClass address)
        {
            if (!(address is null))
            {
                var state = GetDomesticStateInfo(address.ShipToCountry, address.ShipToState, address.ShipToZip);
                
                if (!(state is null))
                {
                    if (state.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.Military)
                    {
                        return true;
                    }
                    // The PR and VI test reads the raw ShipToState field with an ordinal,
                    // case-sensitive match, not the parsed state info.
                    if (state.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.Territory)
                    {
                        // PR,VI are U.S. Territories but are not required to populate the CN22 form.
                        if (address.ShipToState == "PR" || address.ShipToState == "VI")
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets domestic state information.
        /// </summary>
        public static StandardPostalServiceStateZipCodeInfo GetDomesticStateInfo(dsBaseClass address)
        {
            if (address != null)
            {
                return GetDomesticStateInfo(address.ShipToCountry, address.ShipToState, address.ShipToZip);
            }
            return null;
        }

        /// <summary>
        /// Gets domestic state information.
        /// </summary>
        public static StandardPostalServiceStateZipCodeInfo GetDomesticStateInfo(string country, string state, string zipCode)
        {
            StandardPostalServiceStateZipCodeInfo info;
            // HasValue passes if any one value is non-empty, but IsUnitedStates also needs a
            // non-empty country that resolves to US. State and zip are then left to TryParse, and
            // a failed parse returns null.
            if (HasValue(country, state, zipCode) && IsUnitedStates(country))
            {
                // It it valid postal domestic code
                if (StandardPostalServiceStateZipCodeInfo.TryParse(state, zipCode, out info))
                {
                    return info;
                }
            }
            return null;
        }

        public static bool IsUnitedStates(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                var countryInfo = CountryHelper.GetCountryInfo(value, false);
                // Any country form that CountryHelper resolves is accepted. The resolved
                // two-letter code is compared to US ignoring case, and an unknown country gives
                // false.
                if (!(countryInfo is null) && string.Compare(countryInfo.IsoAlpha2, "US", true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsPoBox(dsBaseClass address)
        {
            return !(address is null) ? IsPoBox(address.ShipToAddress1, address.ShipToAddress2, address.ShipToAddress3, true) : false;
        }

        public static bool IsPoBox(string addressLine1, string addressLine2, string addressLine3, bool ignoreCase)
        {
            // From the start of the line, the regex needs P, an optional dot, optional whitespace,
            // O, an optional dot, optional whitespace, BOX and then one more character. So "P.O.
            // Box 12" matches but a bare "PO BOX" does not. With ignoreCase false, P, O and B must
            // be upper case, while the O and X of BOX may be either case.
            if (HasValue(addressLine1, addressLine2, addressLine3))
            {
                // 用正则表达式来判定是否是邮政信箱
                Regex poBoxRegex = new Regex(@"^P\.?\s?O\.?\s?B[Oo][Xx].", ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
                String poBox = "POST OFFICE BOX";
                // addresss1
                if (!string.IsNullOrEmpty(addressLine1))
                {
                    // Lines are tried in the order 1, 2, 3, and the first match returns true. Null
                    // or empty lines are skipped.
                    if (poBoxRegex.IsMatch(addressLine1) || addressLine1.StartsWith(poBox, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
                // addresss2
                if (!string.IsNullOrEmpty(addressLine2))
                {
                    if (poBoxRegex.IsMatch(addressLine2) || addressLine2.StartsWith(poBox, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
                // addresss3
                if (!string.IsNullOrEmpty(addressLine3))
                {
                    if (poBoxRegex.IsMatch(addressLine3) || addressLine3.StartsWith(poBox, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks whether any of the values is not empty.
        /// </summary>
        private static bool HasValue(params string[] values)
        {
            // Returns false for a null or empty array. Whitespace-only strings count as values.
            if (null != values && values.Count() > 0)
            {
                return values.Any(x => !string.IsNullOrEmpty(x));
            }
            return false;
        }
    }
}

/*
 * Static pass/fail checks on a shipment's reference addresses: each takes a qZ context and returns
 * true to pass and false to fail. In every rule, a null shipment or a null address array passes.
 * The first three rules check every shipper or sold-to address. The rest apply only when
 * ShipmentReferenceLookup finds a reference named "DALSALOR Access Point", and then inspect the
 * first ShipTo address. The rules share no state and can run in any order.
 */
using System.Linq;

using WeltaZo.Integration.DataObjects.Shipping;
using App.Shipping.Support;
using qg;

namespace ase
{
    /// <summary>
    /// Generic set of address rules applying to multiple sites
    /// </summary>
    internal static class AddressRules
    {
        /// <summary>
        /// The shipper reference address requires Company Name
        /// </summary>
        public static bool ShipToAbpCompanyName(qZ context)
        {
            if (context.Shipment == null || context.Shipment.ReferenceAddresses == null)
            {
                return true;
            }

            // An empty array has no offending address, so the rule passes.
            if (context.Shipment.ReferenceAddresses.Length == 0)
            {
                return true;
            }

            // Any looks for a violation, so every shipper address must have a name, not just the
            // first; passed is true when one is missing, hence the negation below. For example,
            // shipper addresses "Acme" and "" make Any true, and the rule returns false.
            var passed = context.Shipment.ReferenceAddresses
                .Any(item => item.AddressType == AddressType.Shipper && string.IsNullOrEmpty(item.CompanyName));

            return passed == false;
        }

        /// <summary>
        /// The sold-to reference address requires Company Name
        /// </summary>
        public static bool ShipToAbpContactName(qZ context)
        {
            if (context.Shipment == null || context.Shipment.ReferenceAddresses == null)
            {
                return true;
            }

            if (context.Shipment.ReferenceAddresses.Length == 0)
            {
                return true;
            }

            // This checks CompanyName on sold-to addresses. IsNullOrEmpty lets a name of only
            // spaces pass, unlike the access-point rules, which use IsNullOrWhiteSpace.
            var passed = context.Shipment.ReferenceAddresses
                .Any(item => item.AddressType == AddressType.SoldTo && string.IsNullOrEmpty(item.CompanyName));

            return passed == false;
        }

        /// <summary>
        /// The sold-to reference address requires an e-mail address or a fax number
        /// </summary>
        public static bool ShipToAbpPhone(qZ context)
        {
            if (context.Shipment == null || context.Shipment.ReferenceAddresses == null)
            {
                return true;
            }

            if (context.Shipment.ReferenceAddresses.Length == 0)
            {
                return true;
            }

            // A sold-to address fails only when both e-mail and fax are empty; either one alone is
            // enough.
            var passed = context.Shipment.ReferenceAddresses
                .Any(item => item.AddressType == AddressType.SoldTo && string.IsNullOrEmpty(item.EmailAddress) && string.IsNullOrEmpty(item.FaxNumber));

            return passed == false;
        }

        /// <summary>
        /// Shipping to a DALSALOR Access Point requires Company Name
        /// </summary>
        public static bool ShipToAbpAddressLine1(qZ context)
        {
            if (context.Shipment?.ReferenceAddresses == null)
            {
                return true;
            }

            var abpRuleEngine = new ShipmentReferenceLookup(context.Shipment);
            // The rule applies only when the shipment carries a "DALSALOR Access Point" reference
            // value; otherwise every address passes unchecked.
            if (abpRuleEngine.FindByName("DALSALOR Access Point") != null)
            {
                // Only the first ShipTo address is checked and any later ones are ignored; having
                // no ShipTo address fails the rule.
                Address address = context.Shipment.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ShipTo);
                if (address == null || string.IsNullOrWhiteSpace(address.CompanyName))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Shipping to a DALSALOR Access Point requires Address Line 1
        /// </summary>
        public static bool ShipToAbpAddressLine(qZ context)
        {
            if (context.Shipment?.ReferenceAddresses == null)
            {
                return true;
            }

            var abpRuleEngine = new ShipmentReferenceLookup(context.Shipment);
            if (abpRuleEngine.FindByName("DALSALOR Access Point") != null)
            {
                // A line of only whitespace counts as missing, as does an absent ShipTo address.
                Address address = context.Shipment.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ShipTo);
                if (address == null || string.IsNullOrWhiteSpace(address.AddressLine1))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Shipping to a DALSALOR Access Point requires City Name
        /// </summary>
        public static bool ShipToAbpCityName(qZ context)
        {
            if (context.Shipment?.ReferenceAddresses == null)
            {
                return true;
            }

            var abpRuleEngine = new ShipmentReferenceLookup(context.Shipment);
            if (abpRuleEngine.FindByName("DALSALOR Access Point") != null)
            {
                // The same first-ShipTo lookup as the other access-point rules; a blank or
                // whitespace city fails.
                Address address = context.Shipment.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ShipTo);
                if (address == null || string.IsNullOrWhiteSpace(address.City))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Shipping to a DALSALOR Access Point in the US or Puerto Rico requires State Name
        /// </summary>
        public static bool ShipToAbpStateName(qZ context)
        {
            if (context.Shipment?.ReferenceAddresses == null)
            {
                return true;
            }

            var abpRuleEngine = new ShipmentReferenceLookup(context.Shipment);
            if (abpRuleEngine.FindByName("DALSALOR Access Point") != null)
            {
                Address address = context.Shipment.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ShipTo);
                // A state is required only for United States or Puerto Rico destinations, but a
                // missing address makes both halves true and fails. For example, Canada with a
                // blank state passes, while United States with state "  " fails.
                if ((address == null || RatingLookups.CountryLookup.IsUnitedStates(address.CountryName) || RatingLookups.CountryLookup.IsPuertoRico(address.CountryName)) &&
                    (address == null || string.IsNullOrWhiteSpace(address.State)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Shipping to a DALSALOR Access Point requires any State name to be one of the values from DALSALOR
        /// </summary>
        public static bool ShipToAbpStateNameAsPerDALSALOR(qZ context)
        {
            if (context.Shipment?.ReferenceAddresses == null)
            {
                return true;
            }

            var abpRuleEngine = new ShipmentReferenceLookup(context.Shipment);
            if (abpRuleEngine.FindByName("DALSALOR Access Point") != null)
            {
                Address address = context.Shipment.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ShipTo);
                // Without a ShipTo address there is no state to compare, so the rule fails.
                if (address == null)
                {
                    return false;
                }

                // For a US country the state must be a recognised state or territory code, and a
                // null state is checked as an empty string. Any other country except Puerto Rico
                // passes whatever its state holds.
                if (RatingLookups.CountryLookup.IsUnitedStates(address.CountryName))
                {
                    return RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsUsStateOrTerritory(address.State ?? string.Empty);
                }
                else if (RatingLookups.CountryLookup.IsPuertoRico(address.CountryName))
                {
                    // For a Puerto Rico country, the state field itself must also be recognised as
                    // Puerto Rico.
                    return RatingLookups.CountryLookup.IsPuertoRico(address.State ?? string.Empty);
                }
            }

            return true;
        }

        /// <summary>
        /// Shipping to a DALSALOR Access Point requires Postal Code
        /// </summary>
        public static bool ShipToAbpPostalCode(qZ context)
        {
            if (context.Shipment?.ReferenceAddresses == null)
            {
                return true;
            }

            var abpRuleEngine = new ShipmentReferenceLookup(context.Shipment);
            if (abpRuleEngine.FindByName("DALSALOR Access Point") != null)
            {
                Address address = context.Shipment.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ShipTo);
                // Whitespace-only postal codes fail just like empty ones.
                if (address == null || string.IsNullOrWhiteSpace(address.PostalCode))
                {
                    return false;
                }
            }

            return true;
        }
    }
}

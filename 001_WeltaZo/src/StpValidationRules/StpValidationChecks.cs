/*
 * Static predicates on a validation context, each returning true when its rule passes. All four
 * pass when the context or its shipment is null. When the ship-to address is null, only the
 * contact-name check fails. The rule sets register these methods as delegates and attach a message
 * to each.
 */
using System;
using System.Linq;
using qg;

namespace StpValidationRules
{
    internal sealed class StpValidationChecks
    {
        private StpValidationChecks()
        { }

        static StpValidationChecks()
        { }

        #region Public Methods
        /// <summary>
        /// Fails only for a United States address with a valid state code other than PR or VI, and
        /// fewer than 10 digits. Only digits are counted. "555-1234" has 7 digits and fails, while
        /// "(555) 123-4567" has 10 and passes. A missing phone number passes.
        /// </summary>
        public static bool IsPhoneValid(qZ context)
        {
            if (context == null || context.Shipment == null)
                return true;

            if (context.Shipment.ShipToAddress == null)
                return true;

            if (string.IsNullOrEmpty(context.Shipment.ShipToAddress.PhoneNumber))
                return true;
            
            if (string.Compare(context.Shipment.ShipToAddress.CountryName, "United States", true) == 0 &&
                RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsValidUsStateCode(context.Shipment.ShipToAddress.State) &&
                string.Compare(context.Shipment.ShipToAddress.State, "PR", true) != 0 &&
                string.Compare(context.Shipment.ShipToAddress.State, "VI", true) != 0 &&
                context.Shipment.ShipToAddress.PhoneNumber.Count(Char.IsDigit) < 10)
                return false;

            return true;
        }

        public static bool IsContactNameValid(qZ context)
        {
            if (context == null || context.Shipment == null)
                return true;

            if (context.Shipment.ShipToAddress == null)
                return false;

            if (string.IsNullOrEmpty(context.Shipment.ShipToAddress.ContactName))
                return false;

            return true;
        }

        /// <summary>
        /// A country that matches none of the three names requires export data. For example,
        /// "Canada" with no ShipmentExport fails. A null country also lands in this branch, because
        /// the first compare against null is non-zero.
        /// </summary>
        public static bool IsExportRequired(qZ context)
        {
            if (context == null || context.Shipment == null)
                return true;

            if (context.Shipment.ShipToAddress == null)
                return true;

            if (string.Compare(context.Shipment.ShipToAddress.CountryName, "united states", true) != 0
                && string.Compare(context.Shipment.ShipToAddress.CountryName, "puerto rico", true) != 0
                && string.Compare(context.Shipment.ShipToAddress.CountryName, "virign islands (u.s.)", true) != 0)
                return context.Shipment.ShipmentExport != null;
            else if (context.Shipment.ShipToAddress.CountryName.ToLower() == "united states" &&
                    RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsMilitaryOrTerritory(context.Shipment.ShipToAddress.State))
            {
                if (string.Compare(context.Shipment.ShipToAddress.State, "VI", true) == 0
                    || string.Compare(context.Shipment.ShipToAddress.State, "PR", true) == 0)
                {
                    return true;
                }

                return context.Shipment.ShipmentExport != null;
            }
            else
                return true;
        }

        /// <summary>
        /// Only export shipments need a commodity. A null list or an empty array on the package
        /// then fails, and one or more entries pass.
        /// </summary>
        public static bool HasPackageCommodity(qZ context)
        {
            if (context == null || context.Shipment == null || context.Package == null)
                return true;

            if (context.Shipment.ShipmentExport == null)
                return true;

            if (context.Package.PackageCommodityList != null &&
                context.Package.PackageCommodityList.Length > 0)
                return true;

            return false;
        }
        #endregion
    }
}

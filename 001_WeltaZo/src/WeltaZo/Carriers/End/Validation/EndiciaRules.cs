namespace WeltaZo.Carriers.End.Validation {
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using WeltaZo.Carriers.Common.Validation;
    using WeltaZo.Carriers.Rating.Geography;
#endif
    using qg;

    internal sealed class EndiciaRules {
        private EndiciaRules() { }

        public static bool HasShipToContact(qZ context) {
            // A missing context or shipment passes. Only a missing address or an empty contact
            // name fails.
            if (context == null || context.Shipment == null) {
                return true;
            }

            if (context.Shipment.ShipToAddress == null) {
                return false;
            }

            if (string.IsNullOrEmpty(context.Shipment.ShipToAddress.ContactName)) {
                return false;
            }

            return true;
        }

        public static bool HasRequiredShipmentExport(qZ context) {
            if (context == null || context.Shipment == null) {
                return true;
            }

            if (context.Shipment.ShipToAddress == null) {
                return true;
            }

            // Country names are compared case-insensitively against these exact spellings. Any
            // other name, including a null name, requires export data.
            if (string.Compare(context.Shipment.ShipToAddress.CountryName, "united states", true) != 0 && string.Compare(context.Shipment.ShipToAddress.CountryName, "puerto rico", true) != 0 && string.Compare(context.Shipment.ShipToAddress.CountryName, "virign islands (u.s.)", true) != 0) {
                return context.Shipment.ShipmentExport != null;
            }

            // United States addresses in a territory need export data, except VI and PR. Every
            // other United States state passes.
            if (context.Shipment.ShipToAddress.CountryName.ToLower() == "united states" && RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsUsTerritoryCode(context.Shipment.ShipToAddress.State)) {
                if (string.Compare(context.Shipment.ShipToAddress.State, "VI", true) == 0 || string.Compare(context.Shipment.ShipToAddress.State, "PR", true) == 0) {
                    return true;
                }

                return context.Shipment.ShipmentExport != null;
            }

            return true;
        }

        public static bool HasPackageCommodities(qZ context) {
            // Commodities are required only when export data exists. A null or empty commodity
            // list then fails.
            if (context == null || context.Shipment == null || context.Package == null) {
                return true;
            }

            if (context.Shipment.ShipmentExport == null) {
                return true;
            }

            if (context.Package.PackageCommodityList != null && context.Package.PackageCommodityList.Length > 0) {
                return true;
            }

            return false;
        }
    }
}

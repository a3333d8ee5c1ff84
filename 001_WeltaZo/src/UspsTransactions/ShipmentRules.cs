namespace UspsTransactions
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using Shared.Geography;
    using Rules;
#endif
    using qg;
    using WeltaZo.Integration.DataObjects;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Resources;
    using System.Linq;

    /// <summary>
    /// Static shipment and package checks; each returns true (pass) when the context, shipment or
    /// package it needs is null.
    /// </summary>
    internal sealed class ShipmentRules {
        private ShipmentRules() { }
        public static bool LengthPresent(qg.qZ context) {
            if (context == null || context.Shipment == null || context.Package == null) return true;
            // Dimensions are required only when the requested service item is a SiteService; any
            // other service passes.
            if (!(context.Shipment.RequestedService.Item is WeltaZo.Integration.DataObjects.Shipping.SiteService)) return true;
            return context.Package.Length > 0;
        }
        public static bool WidthPresent(qg.qZ context) {
            if (context == null || context.Shipment == null || context.Package == null) return true;
            if (!(context.Shipment.RequestedService.Item is WeltaZo.Integration.DataObjects.Shipping.SiteService)) return true;
            return context.Package.Width > 0;
        }
        public static bool HeightPresent(qg.qZ context) {
            if (context == null || context.Shipment == null || context.Package == null) return true;
            if (!(context.Shipment.RequestedService.Item is WeltaZo.Integration.DataObjects.Shipping.SiteService)) return true;
            return context.Package.Height > 0;
        }
        public static bool ExportPresent(qg.qZ context) {
            if (context == null || context.Shipment == null) return true;
            // Export details are required only when the state counts as a US state, with PR and VI
            // exempt; any other state passes.
            if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsValidUsStateCode(context.Shipment.ShipToAddress.State)) {
                // The state comparison ignores case, so "pr" is exempt too.
                if (context.Shipment.ShipToAddress.State.Equals("PR", System.StringComparison.InvariantCultureIgnoreCase)) return true;
                if (context.Shipment.ShipToAddress.State.Equals("VI", System.StringComparison.InvariantCultureIgnoreCase)) return true;
                return context.Shipment.ShipmentExport != null;
            }
            return true;
        }
        public static bool DescriptionOfGoodsPresent(qg.qZ context) {
            if (context == null || context.Shipment == null) return true;
            // Same destination rule as ExportPresent; an empty description fails just as a null
            // one does.
            if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsValidUsStateCode(context.Shipment.ShipToAddress.State)) {
                if (context.Shipment.ShipToAddress.State.Equals("PR", System.StringComparison.InvariantCultureIgnoreCase)) return true;
                if (context.Shipment.ShipToAddress.State.Equals("VI", System.StringComparison.InvariantCultureIgnoreCase)) return true;
                if (context.Shipment.ShipmentExport != null && !string.IsNullOrEmpty(context.Shipment.ShipmentExport.DescriptionOfGoods))
                    return true;
                return false;
            }
            return true;
        }
        public static bool ExportReasonPresent(qg.qZ context) {
            if (context == null || context.Shipment == null) return true;
            // Same destination rule as ExportPresent; an empty export reason fails just as a null
            // one does.
            if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsValidUsStateCode(context.Shipment.ShipToAddress.State)) {
                if (context.Shipment.ShipToAddress.State.Equals("PR", System.StringComparison.InvariantCultureIgnoreCase)) return true;
                if (context.Shipment.ShipToAddress.State.Equals("VI", System.StringComparison.InvariantCultureIgnoreCase)) return true;
                if (context.Shipment.ShipmentExport != null && !string.IsNullOrEmpty(context.Shipment.ShipmentExport.ReasonForExport))
                    return true;
                return false;
            }
            return true;
        }
        public static bool CommoditiesPresent(qg.qZ context) {
            if (context == null || context.Shipment == null || context.Package == null) return true;
            // Commodity lines are required only when the shipment carries export data.
            if (context.Shipment.ShipmentExport == null) return true;
            if (context.Package.PackageCommodityList == null || context.Package.PackageCommodityList.Length == 0)
                return false;
            return true;
        }

        public static bool CommodityCountWithinLimit(qg.qZ context) {
            if (context == null || context.Shipment == null || context.Package == null) return true;
            if (context.Shipment.ShipmentExport == null) return true;
            // An empty list passes here because CommoditiesPresent already reports it; this keeps
            // one error per cause.
            if (context.Package.PackageCommodityList == null || context.Package.PackageCommodityList.Length == 0) return true;
            // The 30-line cap applies only when the state counts as a US state; other destinations
            // have no cap. Example: 31 lines to such a state fails.
            return !RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsValidUsStateCode(context.Shipment.ShipToAddress.State) || context.Package.PackageCommodityList.Count() <= 30;
        }
    }
}

/*
 * Static predicates, each of which checks one rule against the context and returns false only when
 * that rule is broken. Most of them return true when the data they need is absent. Most rules read
 * context.gE. The dimension and dangerous-goods rules also build a
 * DhlCarrierIntegration.DhlServiceRules from context.bX and the requested SiteService code, either
 * to learn whether the service is a waybill service or to look up a limit. DhlShipValidators
 * registers these methods by method group and pairs each one with a message key.
 */
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Dhl.ShipValidation
{
    internal sealed class DhlPackageValidators
    {
        static DhlPackageValidators()
        {
        }
        /// <summary>
        /// The private constructor keeps callers outside the class from creating instances, since
        /// every member is static.
        /// </summary>
        private DhlPackageValidators()
        {
        }

        /// <summary>
        /// Validates that the package weight is less than dangerous good permitted weight 
        /// </summary>
        public static bool ValidateDangerousGoodsWeight(qg.qZ context)
        {
            if (context == null || context.gC == null || context.gE == null || context.gE.SpecialServices == null)
                return true;

            var list = new App.Shipping.Support.ShipmentReferenceLookup(context.gE);
            if (list == null)
                return true;

            // Only a package carrying a "Dangerous Goods" special service is checked. Without one,
            // the rule passes.
            var specialService = list.FindByName("Dangerous Goods");
            if (specialService != null)
            {
                SiteService siteService = context.gC.RequestedService.Item as SiteService;
                if (siteService == null)
                    return true;

                var request = new DhlCarrierIntegration.DhlServiceRules(context.bX, siteService.SiteServiceCode);                
                // GetSurchargeRate, called with the dangerous-goods option value, supplies the
                // permitted weight. A null result leaves this rule passing, and
                // ValidateDangerousGoodsOption reports that case instead.
                decimal? permitedWeight = request.GetSurchargeRate(specialService.OptionValue);

                if (permitedWeight.HasValue)
                {
                    // The limit is inclusive: with a limit of 30, an ActualWeight of 30 passes and
                    // 30.5 fails.
                    return context.gE.ActualWeight <= permitedWeight.Value;
                }
            }

            return true;

        }

        /// <summary>
        /// Validates that the package has dangerous good permitted weight 
        /// </summary>
        public static bool ValidateDangerousGoodsOption(qg.qZ context)
        {
            if (context == null || context.gC == null || context.gE == null || context.gE.SpecialServices == null)
                return true;

            var list = new App.Shipping.Support.ShipmentReferenceLookup(context.gE);
            if (list == null)
                return true;

            var specialService = list.FindByName("Dangerous Goods");
            if (specialService != null)
            {
                SiteService siteService = context.gC.RequestedService.Item as SiteService;
                if (siteService == null)
                    return true;

                var request = new DhlCarrierIntegration.DhlServiceRules(context.bX, siteService.SiteServiceCode);
                decimal? permitedWeight = request.GetSurchargeRate(specialService.OptionValue);

                // This is the same lookup as in ValidateDangerousGoodsWeight, but here only the
                // presence of a value matters: the option fails when GetSurchargeRate returns null
                // for this service.
                return permitedWeight.HasValue;

            }

            return true;

        }

        /// <summary>
        /// Validates that a parcel has Commodity list available for Internation Shipment.Do not block the request for Domestic shipment.
        /// </summary>
        public static bool ValidateCommodityList(qg.qZ context)
        {
            // Only shipments with a ShipmentExport are checked, so requests without one are never
            // blocked here.
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;

            // With export data present, a null or empty commodity list on context.gE fails the
            // rule.
            if (context.gE.PackageCommodityList == null || context.gE.PackageCommodityList.Length == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Validates valid package length
        /// </summary>
        public static bool ValidateLength(qg.qZ context)
        {
            if (context == null || context.gE == null)
                return true;


            SiteService siteService = context.gC.RequestedService.Item as SiteService;
            if (siteService == null)
                return true;

            var request = new DhlCarrierIntegration.DhlServiceRules(context.bX, siteService.SiteServiceCode);

            // The minimum of 1 applies only to waybill services. For them a length of 0 fails,
            // while other services accept any length.
            if (request.IsWaybillService && context.gE.Length < 1)
                return false;


            return true;
        }

        /// <summary>
        /// Validates valid Width 
        /// </summary>
        public static bool ValidateWidth(qg.qZ context)
        {
            if (context == null || context.gE == null)
                return true;

            SiteService siteService = context.gC.RequestedService.Item as SiteService;
            if (siteService == null)
                return true;

            var request = new DhlCarrierIntegration.DhlServiceRules(context.bX, siteService.SiteServiceCode);

            // The same rule as ValidateLength, applied to Width.
            if (request.IsWaybillService && context.gE.Width < 1)
                return false;


            return true;
        }

        /// <summary>
        /// Validates valid package height
        /// </summary>
        public static bool ValidateHeight(qg.qZ context)
        {
            if (context == null || context.gE == null)
                return true;


            SiteService siteService = context.gC.RequestedService.Item as SiteService;
            if (siteService == null)
                return true;

            var request = new DhlCarrierIntegration.DhlServiceRules(context.bX, siteService.SiteServiceCode);

            // The same rule, applied to Height.
            if (request.IsWaybillService && context.gE.Height < 1)
                return false;

            return true;
        }

        /// <summary>
        /// Validates that a Harmonized Code is present for all commodities.
        /// </summary>
        public static bool ValidateHarmonizedCode(qg.qZ context)
        {
            // An absent or empty commodity list passes. Otherwise every commodity needs a code.
            if (context == null || context.gE == null || context.gE.PackageCommodityList == null || context.gE.PackageCommodityList.Length == 0)
                return true;

            foreach (var commodity in context.gE.PackageCommodityList)
            {
                // Both null and empty string fail. A whitespace-only code passes, because
                // IsNullOrEmpty does not trim.
                if (string.IsNullOrEmpty(commodity.HarmonizedCode))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Validates that an InvoiceLineNumber does not exceed 200 for any commodity item.
        /// </summary>
        public static bool ValidateInvoiceLineNumber(qg.qZ context)
        {
            if (context == null || context.gE == null || context.gE.PackageCommodityList == null || context.gE.PackageCommodityList.Length == 0)
                return true;

            foreach (var commodity in context.gE.PackageCommodityList)
            {
                // The limit is inclusive: line number 200 passes and 201 fails.
                if (commodity.InvoiceLineNumber > 200)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Validate Commodity Value.
        /// </summary>
        public static bool ValidateCommodityValues(qg.qZ context)
        {
            // Unlike ValidateHarmonizedCode, this rule needs no empty-array guard: the loop simply
            // doesn't run and the rule passes.
            if (context == null || context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            foreach (var commodity in context.gE.PackageCommodityList)
            {
                // Zero counts as invalid, so each commodity must have a strictly positive value.
                if (commodity.CommodityValue <= decimal.Zero)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Validate Commodity Quantity.
        /// </summary>
        public static bool ValidateCommodityQuantity(qg.qZ context)
        {
            if (context == null || context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            foreach (var commodity in context.gE.PackageCommodityList)
            {
                // The first commodity with a zero or negative quantity fails the whole package.
                if (commodity.CommodityQuantity <= 0)
                    return false;                
            }

            return true;
        }
    }
}

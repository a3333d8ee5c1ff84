/*
 * Shipment-level DHL rules, each a static predicate over the context that returns false when its
 * rule is broken; most return true when the data or lookups they need are missing. Several rules
 * build DhlCarrierIntegration.DhlServiceRules from a site name and a service code to ask whether
 * the requested service is a waybill service. The two service-enabled rules also fetch the
 * account's DhlAccountProperties through at.dD.dK.eA and GetAccountByIdentifier. Special services
 * are read through App.Shipping.Support.ShipmentReferenceLookup, either by enumeration or by
 * FindByName. ValidateDeclaredValue falls back to ValidateCommodityValue, so the declared value
 * can come from a customs-value entry or from the commodity totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Dhl;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace WeltaZo.Carriers.Dhl.ShipValidation
{
    /// <summary>
    /// Dhl shipping validators applicable for both Express and Ecommerce. (Excluding Request object validations)
    /// </summary>
    internal sealed class DhlShipmentValidators
    {
        /// <summary>
        /// The private constructor keeps callers outside the class from creating instances; every
        /// member is static.
        /// </summary>
        private DhlShipmentValidators()
        {
        }

        static DhlShipmentValidators()
        {
        }

        /// <summary>
        /// Validates the contract service used for single piece shipments.
        /// </summary>
        public static bool ValidateSinglePieceContractService(qg.qZ context)
        {
            if (context == null || context.gC == null)
                return true;        

            SiteService siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
                return true;

            // This rule takes the site name from gC.ShipmentIdentifier.SiteName, where the other
            // rules pass context.bX.
            DhlCarrierIntegration.DhlServiceRules processedRequest = new DhlCarrierIntegration.DhlServiceRules(context.gC.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);        

            // A non-waybill service fails as soon as any package is Open, Shipped or
            // ReturnShipped. Packages with other statuses are ignored, and a null package list
            // passes.
            if (!processedRequest.IsWaybillService &&
                (context.gC.Packages != null) && context.gC.Packages.Any(x => x.Status == PackageStatus.Open || x.Status == PackageStatus.Shipped || x.Status == PackageStatus.ReturnShipped))
                return false;

            return true;
        }

        /// <summary>
        /// Validates the site service id (Express vs Ecommerce vs other) is enabled by account.Do not block the request if the site service requested is not in the account's list.
        /// </summary>
        public static bool ValidateEcommerceServiceEnabled(qg.qZ context)
        {
            if (context == null || string.IsNullOrEmpty(context.bX) || context.gC == null ||  context.gC.RequestedService == null || context.gC.SiteAccount == null)
                return true;
            

            SiteService siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
                return true;

            // A null result from this lookup, or account properties that are not
            // DhlAccountProperties, leave the rule passing.
            var packageAccount = at.dD.dK.eA(context.bX);

            if (packageAccount == null)
                return true;

            var accModel = packageAccount.GetAccountByIdentifier(context.gC.SiteAccount).AccountProperties.Item as DhlAccountProperties;

            if (accModel == null)
                return true;
            var processedRequest = new DhlCarrierIntegration.DhlServiceRules(context.bX, siteService.SiteServiceCode);

            // Fails only when a non-waybill service is paired with an Iz account.
            // ValidateExpressServiceEnabled checks the opposite pairing.
            if (!processedRequest.IsWaybillService && accModel.AccountType == DhlAccountType.Iz)
                return false;

            return true;
        }

        /// <summary>
        /// Validates the site service id (Express vs Ecommerce vs other) is enabled by account.Do not block the request if the site service requested is not in the account's list.
        /// </summary>
        public static bool ValidateExpressServiceEnabled(qg.qZ context)
        {
            if (context == null || string.IsNullOrEmpty(context.bX) || context.gC == null || context.gC.RequestedService == null || context.gC.SiteAccount == null)
                return true;
            

            SiteService siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
                return true;

            var packageAccount = at.dD.dK.eA(context.bX);

            if (packageAccount == null)
                return true;

            var accModel = packageAccount.GetAccountByIdentifier(context.gC.SiteAccount).AccountProperties.Item as DhlAccountProperties;

            if (accModel == null)
                return true;
            var processedRequest = new DhlCarrierIntegration.DhlServiceRules(context.bX, siteService.SiteServiceCode);

            // Fails only for a waybill service on an IA account.
            if (processedRequest.IsWaybillService && accModel.AccountType == DhlAccountType.IA)
                return false;

            return true;

        }

        /// <summary>
        /// Validates that the ShipmentExport object is present with the required fields of a valid ship request.
        /// </summary>
        public static bool ValidateShipmentExport(qg.qZ context)
        {
            if (context == null || context.gC == null)
                return true;

            // Country names are compared after ToLower, so any casing of "United States" matches.
            // Traced through both returns, every United States destination needs a ShipmentExport
            // whether or not the state is military or a territory, and every other country passes.
            if (context.gC.ShipToAddress.CountryName.ToLower() == "united states" && RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsMilitaryOrTerritory(context.gC.ShipToAddress.State))            
                return context.gC.ShipmentExport != null; // Valid State in US
            return context.gC.ShipToAddress.CountryName.ToLower()!= "united states" || context.gC.ShipmentExport != null;
        }

        /// <summary>
        /// Validates that the the exporter identification number is present with the required fields of a valid intl ship request.
        /// </summary>
        public static bool ValidateExporterIdentification(qg.qZ context)
        {
            if (context == null || context.gC == null || context.gC.ShipmentExport == null)
                return true;


            SiteService siteService = context.gC.RequestedService.Item as SiteService;
            if (siteService == null)
                return true;
            
            // Exporter identification is required only for waybill services shipping outside the
            // United States. This lookup is keyed on siteService.CarrierServiceCode.
            var request = new DhlCarrierIntegration.DhlServiceRules(context.bX, siteService.CarrierServiceCode);

            return !request.IsWaybillService || context.gC.ShipToAddress.CountryName.ToLower() == "united states" || context.gC.ShipmentExport.ExporterIdentificationNumber != null;
        }

        /// <summary>
        /// Validates that shipment has valid declared value special service
        /// </summary>
        public static bool ValidateDeclaredValue(qg.qZ context)
        {
            if (context == null || context.gC == null)
                return true;

            // Without export data, no declared value is required.
            if (context.gC.ShipmentExport == null)
                return true;

            SiteService siteService = context.gC.RequestedService.Item as SiteService;
            // Only service type code "P" is checked; a missing SiteService or any other type
            // passes.
            if (siteService == null || siteService.ServiceTypeCode != "P")
                return true;

            if (context.gC.SpecialServices != null && context.gC.SpecialServices.Length > 0)
            {            
                foreach (var s in new App.Shipping.Support.ShipmentReferenceLookup(context.gC))
                {                
                    // The name match ignores case. A "Customs Value" entry ends in success only if
                    // Amount parses to a positive decimal: "150" passes, while "0" or "abc" keep
                    // the search going and may end in the commodity fallback.
                    if (string.Compare(s.ServiceName, "Customs Value", true) == 0)
                    {                    
                        decimal value = new decimal();                    
                        if (decimal.TryParse(s.Amount, out value) && value > decimal.Zero)
                        {
                            return true;
                        }
                    }
                }
            }

            // No usable customs value was found, so the shipment passes only if its commodities
            // carry a positive total.
            return ValidateCommodityValue(context);
        }

        /// <summary>
        /// Validates that shipment has valid commodity value
        /// </summary>
        public static bool ValidateCommodityValue(qg.qZ context)
        {
            if (context == null || context.gC == null || context.gC.Packages == null)
                return true;

            SiteService siteService = context.gC.RequestedService.Item as SiteService;
            if (siteService == null || siteService.ServiceTypeCode != "P")
                return true;
            
            // Commodities from all packages are flattened into one list. Packages with a null
            // commodity list contribute nothing.
            var commodityList = new List<PackageCommodity>();

            foreach (var package in context.gC.Packages)
            {
                if (package.PackageCommodityList != null)
                {
                    foreach (var commodity in package.PackageCommodityList)
                    {
                        commodityList.Add(commodity);
                    }
                }
            }

            // Unlike the package-level commodity rules, having no commodities at all fails here.
            if (commodityList.Count == 0)
                return false;

            // Only the total matters, so lines can offset each other. Value 10 with quantity 2
            // plus value -5 with quantity 1 gives 15 and passes, while value 10 with quantity 0
            // gives 0 and fails.
            if (commodityList.Sum(x => x.CommodityValue* x.CommodityQuantity) <= decimal.Zero)
                return false;

            return true;
        }

        /// <summary>
        /// Validates that the payment account number is present with the required fields of a valid intl ship request.
        /// </summary>
        public static bool ValidateDutyAndTaxBilling(qg.qZ context)
        {
            if (context == null || context.gC == null || context.gC.SpecialServices == null || context.gC.SpecialServices.Length <= 0)
                return true;

            foreach (var package in new App.Shipping.Support.ShipmentReferenceLookup(context.gC))
            {
                // The name match ignores case, but OptionValue must equal "T" exactly. Only that
                // option requires SecondValue, so an empty SecondValue with any other option
                // passes.
                if (string.Compare(package.ServiceName, "Duty and Tax Billing Options", true) == 0 && package.OptionValue == "T" && string.IsNullOrEmpty(package.SecondValue))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Validates the registration numbers (EOR, VAT/GST, FTZ) given as special services.
        /// </summary>
        public static bool ValidateRegistrationNumbers(qg.qZ context)
        {
            if (context == null || context.gC == null || context.gC.SpecialServices == null || context.gC.SpecialServices.Length <= 0)
                return true;

            var list = new App.Shipping.Support.ShipmentReferenceLookup(context.gC);
            // Each of the three registration entries is optional. When one is present, its
            // SecondValue must resolve to a country through ResolveCountry, or the rule fails.
            var specialService = list.FindByName("EOR - Economic Operator Registration ID");

            if (specialService != null)
            {
                if (RatingLookups.CountryLookup.ResolveCountry(specialService.SecondValue) == null)
                    return false;
            }

            specialService = list.FindByName("VAT - VAT/GST Registration");

            if (specialService != null)
            {
                if (RatingLookups.CountryLookup.ResolveCountry(specialService.SecondValue) == null)
                    return false;
            }

            specialService = list.FindByName("FTZ - Free Trade Zone ID");

            if (specialService != null)
            {
                if (RatingLookups.CountryLookup.ResolveCountry(specialService.SecondValue) == null)
                    return false;
            }


            return true;
        }
    }
}

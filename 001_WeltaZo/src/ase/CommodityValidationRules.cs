/*
 * Static pass/fail rules for the commodities of an export shipment: each method takes a qg.qZ
 * context and returns false when its rule is broken, true otherwise. Each method starts with guard
 * checks on context.gC and context.gE that return true when the data the rule needs is missing, so
 * absent data counts as a pass, not a failure. Most rules then scan
 * context.gE.PackageCommodityList and stop at the first offending commodity; a few instead check
 * package lists, counts, or summed weight and value. The methods share no state and can be called
 * in any order. Many are gated on the AES filing status being FileinOwn or NAFTA, on a commodity's
 * SEDRequired flag, on the ship-from country, or on a "Paperless NAFTA C/O" special service.
 */
using WeltaZo.Integration.DataObjects.Shipping;
using System.Linq;

namespace ase
{
    /// <summary>
    /// Holds only static rule methods; each is a predicate whose false result marks the failing
    /// rule.
    /// </summary>
    internal sealed class CommodityValidationRules
    {
        /// <summary>
        /// The private constructor stops instances from being created, since every member is
        /// static.
        /// </summary>
        private CommodityValidationRules()
        {
        }

        /// <summary>
        /// Passes when at least one package in context.gC.Packages has a non-empty
        /// PackageCommodityList; fails when every package's list is null or empty.
        /// </summary>
        public static bool HasAnyPackageCommodities(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (!context.gC.Packages.Any(x => x.PackageCommodityList != null && x.PackageCommodityList.Length > 0))
                return false;
            return true;
        }

        /// <summary>
        /// Caps the commodity count in context.gE for certain site services; any non-SiteService
        /// requested service, or an empty commodity list, passes without further checks.
        /// </summary>
        public static bool IsCommodityCountWithinSiteLimit(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE.PackageCommodityList == null || context.gE.PackageCommodityList.Length == 0)
                return true;
            if (!(context.gC.RequestedService.Item is SiteService))
                return true;
            
            // The is-check above guarantees that this cast to SiteService succeeds; the inspector
            // is built from the shipment's site name and that service's code.
            var siteService = new SiteServiceInspector(context.gC.ShipmentIdentifier.SiteName, ((SiteService)context.gC.RequestedService.Item).SiteServiceCode);
            // The five-commodity cap applies only when both the SurePost flag and the dHL check on the
            // ship-to state hold. Six commodities fail, and five pass.
            if (siteService.IsSpDalsalorUsps && RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsMilitaryOrTerritory(context.gC.ShipToAddress.State) && context.gE.PackageCommodityList.Count() > 5)
                return false;

            return true;
        }

        /// <summary>
        /// Requires CountryOfManufacture on every commodity when the AES filing status is FileinOwn
        /// or NAFTA; a null status matches neither value, so it passes.
        /// </summary>
        public static bool HasCountryOfManufactureForAesFiling(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            if (context.gC.ShipmentExport.AESFilingStatus != AESFilingStatus.FileinOwn && context.gC.ShipmentExport.AESFilingStatus != AESFilingStatus.NAFTA)
                return true;

            // Stops at the first commodity with a null or empty CountryOfManufacture.
            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if (string.IsNullOrEmpty(commodity.CountryOfManufacture))
                    return false;

            return true;
        }

        /// <summary>
        /// Requires CountryOfManufacture on every commodity when the commodity origin type is
        /// Unknown, NotOfUSOrigin or NotOfUSOriginCananda.
        /// </summary>
        public static bool HasCountryOfManufactureForForeignOrigin(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            if (context.gC.ShipmentExport.CommodityOrigin == null || !context.gC.ShipmentExport.CommodityOrigin.Type.HasValue)
                return true;
            // Origin types are compared by their member names through ToString. Unknown triggers
            // this check and also the harmonized-code check for US origin.
            if (context.gC.ShipmentExport.CommodityOrigin.Type.ToString() != CommodityOriginType.Unknown.ToString() &&
                context.gC.ShipmentExport.CommodityOrigin.Type.ToString() != CommodityOriginType.NotOfUSOrigin.ToString() &&
                context.gC.ShipmentExport.CommodityOrigin.Type.ToString() != CommodityOriginType.NotOfUSOriginCananda.ToString())
                return true;

            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if (string.IsNullOrEmpty(commodity.CountryOfManufacture))
                    return false;

            return true;
        }

        /// <summary>
        /// Requires CountryOfManufacture on every commodity when the shipment's total declared
        /// value is zero.
        /// </summary>
        public static bool HasCountryOfManufactureForZeroValue(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            decimal commodityTotalValue = 0;
            // Sums value times quantity. For example, 2 × 0 + 3 × 0 gives 0 and 1 × 10 + 1 × -10
            // also gives 0, so both trigger the check; 1 × 10 alone gives 10 and passes.
            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                commodityTotalValue += commodity.CommodityValue * commodity.CommodityQuantity;

            // An empty commodity list sums to 0 but has nothing to check, so it passes.
            if (commodityTotalValue == 0.00m)
                foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                    if (string.IsNullOrEmpty(commodity.CountryOfManufacture))
                        return false;

            return true;
        }

        /// <summary>
        /// Requires HarmonizedCode on every commodity when the origin type is Unknown or
        /// OfUSOrigin, matched by member name; any other origin type passes.
        /// </summary>
        public static bool HasHarmonizedCodeForUsOrigin(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            if (context.gC.ShipmentExport.CommodityOrigin == null || !context.gC.ShipmentExport.CommodityOrigin.Type.HasValue)
                return true;
            if (context.gC.ShipmentExport.CommodityOrigin.Type.ToString() != CommodityOriginType.Unknown.ToString() &&
                context.gC.ShipmentExport.CommodityOrigin.Type.ToString() != CommodityOriginType.OfUSOrigin.ToString())
                return true;

            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if (string.IsNullOrEmpty(commodity.HarmonizedCode))
                    return false;

            return true;
        }

        /// <summary>
        /// A commodity that has a LicenseExportNumber but no LicenseExceptionSymbol must also have
        /// a LicenseExpirationDate.
        /// </summary>
        public static bool HasLicenseExpirationDate(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            // Commodities that carry an exception symbol, or that lack a license number, are not
            // checked for an expiration date.
            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if (string.IsNullOrEmpty(commodity.LicenseExceptionSymbol) && !string.IsNullOrEmpty(commodity.LicenseExportNumber))
                    if (!commodity.LicenseExpirationDate.HasValue)
                        return false;
            return true;
        }

        /// <summary>
        /// A commodity whose LicenseExceptionSymbol is "agr" in any letter case must have an ECCN
        /// equal to "ear99", also case-insensitively.
        /// </summary>
        public static bool IsAgrLicenseExceptionEar99(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            // For example, symbol "AGR" with ECCN "EAR99" passes; "Agr" with a null ECCN or with
            // "3A001" fails; an empty symbol always passes.
            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if (!string.IsNullOrEmpty(commodity.LicenseExceptionSymbol) && commodity.LicenseExceptionSymbol.ToLower() == "agr" && (string.IsNullOrEmpty(commodity.ECCN) || commodity.ECCN.ToLower() != "ear99"))
                    return false;
            return true;
        }

        /// <summary>
        /// Fails when the summed commodity weight reaches the ceiling for the requested service.
        /// </summary>
        public static bool IsTotalWeightWithinLimit(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            var siteService = context.gC.RequestedService.Item as SiteService;
            var sirsit = new SiteServiceInspector(context.gC.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);
            // Each commodity adds quantity times per-unit weight. For example, 4 × 250 gives 1000,
            // which fails for a non-freight service, while 4 × 249.9 gives 999.6, which passes.
            var totalWeight = context.gE.PackageCommodityList.Sum(x => x.CommodityQuantity * x.CommodityWeight);
            // For a freight service, the ceiling is 100000. Otherwise it is 1000. Both comparisons use
            // >=, so a total exactly at the limit fails.
            if (sirsit.IsFreight)
            {
                if (totalWeight >= 100000m)
                    return false;
            }
            else if (totalWeight >= 1000)
                return false;
            return true;
        }

        /// <summary>
        /// Fails when any invoice line's total value exceeds 500000.
        /// </summary>
        public static bool IsInvoiceLineValueWithinLimit(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            // Any exception thrown while grouping or summing, such as a decimal overflow, is
            // caught here, and the method then falls through to true.
            try
            {
                // Commodities sharing the same InvoiceLineNumber, HarmonizedCode and PartNumber
                // form one line, so their values add up; the same part under a different line
                // number is counted separately.
                var totalListedLines = context.gE.PackageCommodityList.GroupBy(x => new { x.InvoiceLineNumber, x.HarmonizedCode, x.PartNumber });
                foreach (var listedLine in totalListedLines)
                {
                    // For example, 100 × 3000 plus 50 × 4000 in one group gives 500000, which
                    // passes; one more cent fails because the test is a strict greater-than.
                    var Total = listedLine.Sum(x => (decimal)x.CommodityQuantity * x.CommodityValue);
                    if (Total > 500000m)
                        return false;
                }
            }
            catch { }

            return true;
        }

        /// <summary>
        /// Each commodity flagged SEDRequired needs a positive SEDLineAmount.
        /// </summary>
        public static bool HasSedLineAmount(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
            {
                // A null SEDLineAmount is read as 0.00, so a required line with null, zero or a
                // negative amount fails.
                decimal counter = commodity.SEDLineAmount == null ? 0.00m : (decimal)commodity.SEDLineAmount;
                if (commodity.SEDRequired && counter <= 0.00m)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Requires a ScheduleBCode on a commodity that has a non-blank license exception symbol,
        /// when either the commodity is SEDRequired or the shipment files AES as FileinOwn or
        /// NAFTA.
        /// </summary>
        public static bool HasScheduleBCodeForLicenseException(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            // The nested conditional is true only when ShipmentExport and its AESFilingStatus are
            // both non-null and the status is FileinOwn or NAFTA. The || binds tighter than ?:, so
            // it stays inside the last branch.
            var shipmentExportPresent = context.gC.ShipmentExport == null ? false : context.gC.ShipmentExport.AESFilingStatus == null ? false : context.gC.ShipmentExport.AESFilingStatus.Value == AESFilingStatus.FileinOwn || context.gC.ShipmentExport.AESFilingStatus.Value == AESFilingStatus.NAFTA;
            // A whitespace-only exception symbol counts as absent, so such a commodity does not
            // need a ScheduleBCode.
            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if ((commodity.SEDRequired || shipmentExportPresent) && string.IsNullOrEmpty(commodity.ScheduleBCode) && !string.IsNullOrEmpty(commodity.LicenseExceptionSymbol) && commodity.LicenseExceptionSymbol.Trim().Length != 0)
                    return false;

            return true;
        }

        /// <summary>
        /// Requires a ScheduleBCode on every commodity that is SEDRequired, or on all commodities
        /// when the shipment files AES as FileinOwn or NAFTA.
        /// </summary>
        public static bool HasScheduleBCode(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            var shipmentExportPresent = context.gC.ShipmentExport == null ? false : context.gC.ShipmentExport.AESFilingStatus == null ? false : context.gC.ShipmentExport.AESFilingStatus.Value == AESFilingStatus.FileinOwn || context.gC.ShipmentExport.AESFilingStatus.Value == AESFilingStatus.NAFTA;
            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if ((commodity.SEDRequired || shipmentExportPresent) && string.IsNullOrEmpty(commodity.ScheduleBCode))
                    return false;

            return true;
        }

        /// <summary>
        /// Same gating as the Schedule B code check, but requires a ScheduleB1UOM instead.
        /// </summary>
        public static bool HasScheduleB1UnitOfMeasure(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            var shipmentExportPresent = context.gC.ShipmentExport == null ? false : context.gC.ShipmentExport.AESFilingStatus == null ? false : context.gC.ShipmentExport.AESFilingStatus.Value == AESFilingStatus.FileinOwn || context.gC.ShipmentExport.AESFilingStatus.Value == AESFilingStatus.NAFTA;
            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if ((commodity.SEDRequired || shipmentExportPresent) && string.IsNullOrEmpty(commodity.ScheduleB1UOM))
                    return false;

            return true;
        }

        /// <summary>
        /// Checks only a ScheduleB1UOM that is present; a missing unit is left to
        /// HasScheduleB1UnitOfMeasure.
        /// </summary>
        public static bool IsScheduleB1UnitOfMeasureValid(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
            {
                if (string.IsNullOrEmpty(commodity.ScheduleB1UOM))
                    continue;

                // The unit must exactly match one of these 33 codes. Equals is ordinal and
                // case-sensitive, so "KG" passes and "kg" fails.
                var validUoM = new string[] { "BBL", "CAR", "CKG", "CM2", "CTN", "CUR", "CYL", "DOZ", "DPC", "DPR", "FBM", "GCN", "GM", "GRS", "HUN", "KG", "KM3", "KTS", "L", "M", "M2", "M3", "MC", "NO", "PCS", "PFL", "PK", "PRS", "RBA", "SQ", "T", "THS", "X" };
                var validationResult = validUoM.FirstOrDefault(x => commodity.ScheduleB1UOM.Equals(x));
                if (validationResult == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Under the same SED or AES gating, ScheduleB1Quantity must be above zero.
        /// </summary>
        public static bool HasScheduleB1Quantity(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            var shipmentExportPresent = context.gC.ShipmentExport == null ? false : context.gC.ShipmentExport.AESFilingStatus == null ? false : context.gC.ShipmentExport.AESFilingStatus.Value == AESFilingStatus.FileinOwn || context.gC.ShipmentExport.AESFilingStatus.Value == AESFilingStatus.NAFTA;
            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if ((commodity.SEDRequired || shipmentExportPresent) && commodity.ScheduleB1Quantity <= 0)
                    return false;

            return true;
        }

        /// <summary>
        /// A second Schedule B unit is needed only when the commodity is SEDRequired and has a
        /// positive ScheduleB2Quantity.
        /// </summary>
        public static bool HasScheduleB2UnitOfMeasure(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if (commodity.SEDRequired && commodity.ScheduleB2Quantity > 0 && string.IsNullOrEmpty(commodity.ScheduleB2UOM))
                    return false;

            return true;
        }

        /// <summary>
        /// Applies the same missing-unit test as HasScheduleB2UnitOfMeasure, then checks any
        /// present ScheduleB2UOM against the same list as the first unit.
        /// </summary>
        public static bool IsScheduleB2UnitOfMeasureValid(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
            {
                if (commodity.SEDRequired && commodity.ScheduleB2Quantity > 0 && string.IsNullOrEmpty(commodity.ScheduleB2UOM))
                    return false;

                // When the second unit is absent but not required, there is nothing to check
                // against the list.
                if (string.IsNullOrEmpty(commodity.ScheduleB2UOM))
                    continue;

                var validUoM = new string[] { "BBL", "CAR", "CKG", "CM2", "CTN", "CUR", "CYL", "DOZ", "DPC", "DPR", "FBM", "GCN", "GM", "GRS", "HUN", "KG", "KM3", "KTS", "L", "M", "M2", "M3", "MC", "NO", "PCS", "PFL", "PK", "PRS", "RBA", "SQ", "T", "THS", "X" };
                var validationResult = validUoM.FirstOrDefault(x => commodity.ScheduleB2UOM.Equals(x));
                if (validationResult == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// When an SEDRequired commodity declares a ScheduleB2UOM, it must also have a positive
        /// ScheduleB1Quantity.
        /// </summary>
        public static bool HasScheduleB1QuantityForScheduleB2(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if (commodity.SEDRequired && !string.IsNullOrEmpty(commodity.ScheduleB2UOM) && commodity.ScheduleB1Quantity <= 0)
                    return false;

            return true;
        }

        /// <summary>
        /// Requires a positive CommodityWeight on each SEDRequired commodity, but only for
        /// shipments from the United States or Puerto Rico.
        /// </summary>
        public static bool HasCommodityWeightForSed(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gC == null || context.gC.ShipFromAddress == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            // The country name is lower-cased and compared with the full English names, so a code
            // such as "US" does not match and passes unchecked.
            if (!context.gC.ShipFromAddress.CountryName.ToLower().Equals("united states") && !context.gC.ShipFromAddress.CountryName.ToLower().Equals("puerto rico"))
                return true;

            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if (commodity.SEDRequired && commodity.CommodityWeight <= 0.00m)
                    return false;

            return true;
        }

        /// <summary>
        /// For the same two ship-from countries, a commodity whose CommodityCOType is exactly "1"
        /// or "2" must have a positive weight.
        /// </summary>
        public static bool HasCommodityWeightForCertificateOfOrigin(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gC == null || context.gC.ShipFromAddress == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            if (!context.gC.ShipFromAddress.CountryName.ToLower().Equals("united states") && !context.gC.ShipFromAddress.CountryName.ToLower().Equals("puerto rico"))
                return true;

            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if (!string.IsNullOrEmpty(commodity.CommodityCOType) && (commodity.CommodityCOType == "1" || commodity.CommodityCOType == "2") && commodity.CommodityWeight <= 0.00m)
                    return false;

            return true;
        }

        /// <summary>
        /// Under FileinOwn or NAFTA AES filing, each commodity needs either an export license
        /// number or a non-blank license exception symbol.
        /// </summary>
        public static bool HasExportLicenseOrException(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            if (context.gC.ShipmentExport.AESFilingStatus != null && (context.gC.ShipmentExport.AESFilingStatus == AESFilingStatus.FileinOwn || context.gC.ShipmentExport.AESFilingStatus == AESFilingStatus.NAFTA))
                foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                    if (string.IsNullOrEmpty(commodity.LicenseExportNumber))
                        if (string.IsNullOrEmpty(commodity.LicenseExceptionSymbol) || commodity.LicenseExceptionSymbol.Trim().Length == 0)
                            return false;
            return true;
        }

        /// <summary>
        /// Applies the same gating and the same required ScheduleBCode as HasScheduleBCode.
        /// </summary>
        public static bool HasScheduleBCodeForExport(qg.qZ context)
        {
            if (context.gC == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;

            var shipmentExportPresent = context.gC.ShipmentExport == null ? false : context.gC.ShipmentExport.AESFilingStatus == null ? false : context.gC.ShipmentExport.AESFilingStatus.Value == AESFilingStatus.FileinOwn || context.gC.ShipmentExport.AESFilingStatus.Value == AESFilingStatus.NAFTA;
            foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                if ((commodity.SEDRequired || shipmentExportPresent) && string.IsNullOrEmpty(commodity.ScheduleBCode))
                    return false;

            return true;
        }

        /// <summary>
        /// When the shipment has a "Paperless NAFTA C/O" special service, matched
        /// case-insensitively, every commodity needs a HarmonizedCode.
        /// </summary>
        public static bool HasHarmonizedCodeForNafta(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
                return true;
            // If several services carry that name, the commodity scan repeats for each of them
            // with the same result.
            foreach (SpecialService service in context.gC.SpecialServices)
                if (service.SpecialServiceName.Equals("Paperless NAFTA C/O", System.StringComparison.InvariantCultureIgnoreCase))
                    foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                        if (string.IsNullOrEmpty(commodity.HarmonizedCode))
                            return false;

            return true;
        }

        /// <summary>
        /// Under the same Paperless NAFTA C/O service, every commodity needs a ProducerOfGoodsCode.
        /// </summary>
        public static bool HasProducerOfGoodsForNafta(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
                return true;
            foreach (SpecialService service in context.gC.SpecialServices)
                if (service.SpecialServiceName.Equals("Paperless NAFTA C/O", System.StringComparison.InvariantCultureIgnoreCase))
                    foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                        if (string.IsNullOrEmpty(commodity.ProducerOfGoodsCode))
                            return false;

            return true;
        }

        /// <summary>
        /// Under the Paperless NAFTA C/O service, each commodity needs a CountryOfManufacture that
        /// is present and that RatingLookups.CountryLookup.ResolveCountry resolves to a non-null
        /// result.
        /// </summary>
        public static bool HasValidCountryOfManufactureForNafta(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
                return true;
            foreach (SpecialService service in context.gC.SpecialServices)
                if (service.SpecialServiceName.Equals("Paperless NAFTA C/O", System.StringComparison.InvariantCultureIgnoreCase))
                    foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                    {
                        // The empty check comes first so that ResolveCountry is called only with a
                        // non-empty value.
                        if (string.IsNullOrEmpty(commodity.CountryOfManufacture))
                            return false;
                        if (RatingLookups.CountryLookup.ResolveCountry(commodity.CountryOfManufacture) == null)
                            return false;
                    }

            return true;
        }

        /// <summary>
        /// Under the Paperless NAFTA C/O service, every commodity needs a non-empty NAFTANetCost
        /// string.
        /// </summary>
        public static bool HasNaftaNetCostForNafta(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
                return true;
            foreach (SpecialService service in context.gC.SpecialServices)
                if (service.SpecialServiceName.Equals("Paperless NAFTA C/O", System.StringComparison.InvariantCultureIgnoreCase))
                    foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                        if (string.IsNullOrEmpty(commodity.NAFTANetCost))
                            return false;

            return true;
        }

        public static bool NaftaCommodityRuleA(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
                return true;
            foreach (SpecialService service in context.gC.SpecialServices)
                if (service.SpecialServiceName.Equals("Paperless NAFTA C/O", System.StringComparison.InvariantCultureIgnoreCase))
                    foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                        break;

            return true;
        }

        public static bool NaftaCommodityRuleB(qg.qZ context)
        {
            if (context.gC == null || context.gC.ShipmentExport == null)
                return true;
            if (context.gE == null || context.gE.PackageCommodityList == null)
                return true;
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
                return true;
            foreach (SpecialService service in context.gC.SpecialServices)
                if (service.SpecialServiceName.Equals("Paperless NAFTA C/O", System.StringComparison.InvariantCultureIgnoreCase))
                    foreach (PackageCommodity commodity in context.gE.PackageCommodityList)
                        break;

            return true;
        }
    }
}

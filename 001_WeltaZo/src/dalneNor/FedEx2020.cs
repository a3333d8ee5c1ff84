/*
 * Turns carrier ship replies into stored rates, weights, tracking numbers, labels and documents,
 * and cancels shipments with the carrier. cpM pairs a service code with ship-side and rate-side
 * proxy enum values, and cqz builds a cache key from a service code. cxu walks the shipment's
 * closed and open packages in package-number order and calls crq.da once per package. It copies
 * shipment totals into shipmentResults.ni and package values into each ShipResult, while he and jc
 * settle the grand totals and the consolidation result. cxw asks crq.cK to cancel by master
 * tracking number and then voids the shipment's closed and open packages through hl, even when the
 * carrier call fails.
 */
using System;
using System.Linq;
using System.Text;
using at;
using crw;
using WeltaZo.Core;
using WeltaZo.Integration.Exceptions;

namespace dalneNor
{
    /// <summary>
    /// Plain holder that pairs one service code with the ship-proxy carrier, service, packaging,
    /// SmartPost indicia and tracking-id values and the matching rate-proxy values; the setters do
    /// no checks, so any value, null included, is stored as given.
    /// </summary>
    class cpM
    {
        private string carrierServiceCode;
        
        private WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.CarrierCodeType shipCarrierCode;
        
        private WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ServiceType shipServiceType;
        
        private WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.PackagingType shipPackagingType;
        
        /// <summary>
        /// Nullable, so "no indicia" stays distinct from the enum's default member.
        /// </summary>
        private System.Nullable<WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.SmartPostIndiciaType> shipSmartPostIndicia;
        
        private WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.TrackingIdType shipTrackingIdType;
        
        /// <summary>
        /// The rate fields use types from the Fxf.Transaction proxy namespace, not the Fdx.Fws ship
        /// namespace, so same-named enums on the two sides are separate types and each value has to
        /// be set on its own.
        /// </summary>
        private WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.CarrierCodeType rateCarrierCode;
        
        private WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.ServiceType rateServiceType;
        
        private WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.PackagingType ratePackagingType;
        
        private System.Nullable<WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.SmartPostIndiciaType> rateSmartPostIndicia;
        
        public string aDi {
            get {
                return this.carrierServiceCode;
            }
            set {
                this.carrierServiceCode = value;
            }
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.CarrierCodeType cqd {
            get {
                return this.shipCarrierCode;
            }
            set {
                this.shipCarrierCode = value;
            }
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ServiceType cqg {
            get {
                return this.shipServiceType;
            }
            set {
                this.shipServiceType = value;
            }
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.PackagingType cqj {
            get {
                return this.shipPackagingType;
            }
            set {
                this.shipPackagingType = value;
            }
        }
        
        public System.Nullable<WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.SmartPostIndiciaType> cxq {
            get {
                return this.shipSmartPostIndicia;
            }
            set {
                this.shipSmartPostIndicia = value;
            }
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.TrackingIdType cqa {
            get {
                return this.shipTrackingIdType;
            }
            set {
                this.shipTrackingIdType = value;
            }
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.CarrierCodeType cqp {
            get {
                return this.rateCarrierCode;
            }
            set {
                this.rateCarrierCode = value;
            }
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.ServiceType cqs {
            get {
                return this.rateServiceType;
            }
            set {
                this.rateServiceType = value;
            }
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.PackagingType cqv {
            get {
                return this.ratePackagingType;
            }
            set {
                this.ratePackagingType = value;
            }
        }
        
        public System.Nullable<WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.SmartPostIndiciaType> cxt {
            get {
                return this.rateSmartPostIndicia;
            }
            set {
                this.rateSmartPostIndicia = value;
            }
        }
    }
    
    /// <summary>
    /// Cache key made of two parts, the service code and the literal "fws.servicemap"; for code
    /// "ABC" the base receives {"ABC", "fws.servicemap"}.
    /// </summary>
    class cqz : App.Shipping.Support.CacheKey
    {
        private readonly string carrierServiceCode;
        
        public cqz(string carrierServiceCode) : 
                base(new string[] {
                        carrierServiceCode,
                        "fws.servicemap"})
        {
            this.carrierServiceCode = carrierServiceCode;
        }
        
        /// <summary>
        /// Read-only, because the code is fixed in the constructor.
        /// </summary>
        public string aDi {
            get {
                return this.carrierServiceCode;
            }
        }
    }

    /// <summary>
    /// Ship-result handler for one shipment; the three fields below are built once per instance
    /// from the requested service and the site account.
    /// </summary>
    class cxu : iX
    {
        /// <summary>
        /// Comes from an 'as' cast, so it is null when the requested service Item is not a
        /// SiteService.
        /// </summary>
        private readonly WeltaZo.Integration.DataObjects.Shipping.SiteService siteService;
        /// <summary>
        /// Its ky flag chooses ship-complete consolidation both in ConsolidateMultipackageShipment
        /// and in jc.
        /// </summary>
        private readonly cto serviceOptions;
        /// <summary>
        /// Keyed by site, service code and account number; gY uses it to fill in ship and dim
        /// weight when the carrier returns none.
        /// </summary>
        private readonly ctV packageWeights;

        /// <summary>
        /// The body reads the inherited gC, so it relies on base(shipment) having run first.
        /// </summary>
        public cxu(Shipment shipment) : base(shipment)
        {
            siteService = gC.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
            serviceOptions = new cto(gC.SiteName, siteService);
            packageWeights = new ctV(shipment.SiteName, siteService.SiteServiceCode, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
        }

        /// <summary>
        /// Does nothing unless ConsolidateMultipackageShipment says yes; otherwise sends one
        /// request per package and copies the reply data onto the shipment results and the package.
        /// </summary>
        protected override void gY(mT shipmentResults, WeltaZo.Integration.DataObjects.Shipping.ShipShipmentBehavior behavior)
        {
            var accessorials = new aR(gC.ShipmentInfo);
            var siteRead = dD.dK.eA(gC.SiteName);
            if (ConsolidateMultipackageShipment(siteRead, accessorials))
            {
                // Only Closed packages count toward this total, while the loop below also takes
                // Open ones; with closed packages of 10 and 5 and an open one of 3, the total
                // passed is 15 but three requests are sent.
                var totalShipWeight = gC.ShipmentInfo.Packages.Where(x => x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Closed).Sum(x => x.ActualWeight);
                // One crq, built from abq's account properties, serves every package request and
                // is disposed after the loop.
                using(var odp = new crq(abq))
                {
                    // Package 1 comes first, so the master tracking number it sets at the end of
                    // its iteration is what later packages pass to da.
                    foreach(var packageInfo in gC.ShipmentInfo.Packages.Where(x => x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Closed || x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Open).OrderBy(x => x.PackageIdentifier.PackageNumber))
                    {
                        // The first call passes whatever MasterTrackingNumber already holds,
                        // because nothing in this method sets it before package 1's reply.
                        var details = odp.da(gC, packageInfo, shipmentResults.ni.MasterTrackingNumber, totalShipWeight);

                        // shipment rating 
                        if (details.ShipmentRating != null && details.ShipmentRating.ShipmentRateDetails != null)
                        {
                            // Get the shipment list/published rating
                            var listShipmentRate = details.ShipmentRating.ShipmentRateDetails
                                .FirstOrDefault(x => x.RateType == WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ReturnedRateType.PAYOR_LIST_SHIPMENT);
                            // The shipment-level list rate is preferred; the package-level list
                            // rate is used only when the shipment level is absent.
                            if (listShipmentRate == null) listShipmentRate = details.ShipmentRating.ShipmentRateDetails
                                .FirstOrDefault(x => x.RateType == WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ReturnedRateType.PAYOR_LIST_PACKAGE);
                            if (listShipmentRate != null)
                            {
                                // Assigned on every iteration, so the grand totals end up holding
                                // the last package reply that carried a rate.
                                shipmentResults.ni.GrandTotalPubRate = listShipmentRate.TotalNetCharge.Amount;
                                // The account rate below may overwrite this weight, so the account
                                // billing weight wins when both are present.
                                if (listShipmentRate.TotalBillingWeight != null) shipmentResults.ni.TotalShipWeight = listShipmentRate.TotalBillingWeight.Value;                                
                            }
                            // Get the shipment account rating 
                            var acctShipmentRate = details.ShipmentRating.ShipmentRateDetails
                                .FirstOrDefault(x => x.RateType == WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT);
                            if (acctShipmentRate == null) acctShipmentRate = details.ShipmentRating.ShipmentRateDetails
                                .FirstOrDefault(x => x.RateType == WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
                            if (acctShipmentRate != null)
                            {
                                shipmentResults.ni.GrandTotalNegRate = acctShipmentRate.TotalNetCharge.Amount;
                                if (acctShipmentRate.TotalBillingWeight != null) shipmentResults.ni.TotalShipWeight = acctShipmentRate.TotalBillingWeight.Value;
                            }
                        }

                        if (details.ShipmentDocuments != null)
                        {
                            // Shipment-level documents are always attached to package 1, whatever
                            // package this reply was for.
                            cpp.cxl(gC.GetPackage(1), details.ShipmentDocuments);
                        }

                        // Grab the package related information
                        var label = new StringBuilder();
                        if (details.CompletedPackageDetails != null)
                        {
                            // Matches by text, so package 2 matches SequenceNumber "2" but not
                            // "02"; with no match, everything down to the package documents is
                            // skipped.
                            var packageDetails = details.CompletedPackageDetails.FirstOrDefault(x => x.SequenceNumber == packageInfo.PackageIdentifier.PackageNumber.ToString());
                            if (packageDetails != null)
                            {
                                if (packageDetails.PackageRating != null && packageDetails.PackageRating.PackageRateDetails != null)
                                {
                                    // Get the package list/published rating
                                    var listPackageRate = packageDetails.PackageRating.PackageRateDetails
                                        .FirstOrDefault(x => x.RateType == WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ReturnedRateType.PAYOR_LIST_PACKAGE);
                                    // List and account rates fill separate pub and neg fields, but
                                    // both write DimWeight and ShipWeight.
                                    if (listPackageRate != null)
                                    {
                                        packageInfo.ShipResult.ShipPubRate = listPackageRate.NetCharge.Amount;
                                        if (listPackageRate.DimWeight != null) packageInfo.ShipResult.DimWeight = listPackageRate.DimWeight.Value;
                                        if (listPackageRate.BillingWeight != null) packageInfo.ShipResult.ShipWeight = listPackageRate.BillingWeight.Value;
                                    }
                                    // Get the package account rating 
                                    var acctPackageRate = packageDetails.PackageRating.PackageRateDetails
                                        .FirstOrDefault(x => x.RateType == WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
                                    // Runs after the list rate, so its dim and billing weights
                                    // overwrite the list ones when present.
                                    if (acctPackageRate != null)
                                    {
                                        packageInfo.ShipResult.ShipNegRate = acctPackageRate.NetCharge.Amount;
                                        if (acctPackageRate.DimWeight != null) packageInfo.ShipResult.DimWeight = acctPackageRate.DimWeight.Value;
                                        if (acctPackageRate.BillingWeight != null) packageInfo.ShipResult.ShipWeight = acctPackageRate.BillingWeight.Value;
                                    }
                                    
                                }
                                if (packageDetails.TrackingIds != null)
                                {
                                    // Only the first tracking id is kept.
                                    packageInfo.ShipResult.TrackingNumber = packageDetails.TrackingIds.FirstOrDefault().TrackingNumber;
                                    
                                    // Master tracking number in the shipment list
                                    if (packageInfo.PackageIdentifier.PackageNumber == 1)
                                       shipmentResults.ni.MasterTrackingNumber = packageDetails.TrackingIds.FirstOrDefault().TrackingNumber;
                                }

                                // Get the return tracking #
                                if (packageDetails.OperationalDetail != null 
                                    && packageDetails.OperationalDetail.Barcodes != null 
                                    && packageDetails.OperationalDetail.Barcodes.StringBarcodes != null)
                                {
                                    // The return tracking number is the value of the FEDEX_1D
                                    // string barcode; if none is present the field is left as it
                                    // was.
                                    var barcode = packageDetails.OperationalDetail.Barcodes.StringBarcodes.FirstOrDefault(x => x.Type == WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.StringBarcodeType.FEDEX_1D);
                                    if (barcode != null) packageInfo.ShipResult.ReturnTrackingNumber = barcode.Value;
                                }
                                
                                // label
                                if (packageDetails.Label != null && packageDetails.Label.Parts != null)
                                {
                                    // Parts are joined in DocumentPartSequenceNumber order, each
                                    // decoded with Encoding.Default.
                                    foreach (var labelPart in packageDetails.Label.Parts.OrderBy(x => x.DocumentPartSequenceNumber))
                                    {
                                        if (labelPart.Image != null)
                                        {
                                            string data = Encoding.Default.GetString(labelPart.Image);
                                            label.Append(data);
                                        }
                                    }
                                    // Stores only the primary parts here; crZ.cln is called again
                                    // at the end with the same builder once COD and associated
                                    // parts have been appended.
                                    crZ.cln(packageInfo, WeltaZo.Integration.DataObjects.Shipping.LabelType.Primary, label.ToString());
                                }
                                // Might be a return label for COD, too.
                                if (packageDetails.CodReturnDetail != null && packageDetails.CodReturnDetail.Label != null && packageDetails.CodReturnDetail.Label.Parts != null)
                                {
                                    // COD return parts go into the same builder, after the primary
                                    // parts, not into a separate label.
                                    foreach (var labelPart in packageDetails.CodReturnDetail.Label.Parts.OrderBy(x => x.DocumentPartSequenceNumber))
                                    {
                                        if (labelPart.Image != null)
                                        {
                                            string data = Encoding.Default.GetString(labelPart.Image);
                                            label.Append(data);
                                        }
                                    }
                                }

                                // Fill in ship and dim weight from the calculated package weight where the carrier returned none.
                                var calculatedWeight = this.packageWeights.Mv(packageInfo.ShipDateTime.Date, packageInfo.ActualWeight,
                                    packageInfo.Length, packageInfo.Width, packageInfo.Height);
                                // A null result leaves both weights as they are.
                                if (calculatedWeight != null)
                                {
                                    // Zero is read as "not returned"; with a carrier billing
                                    // weight of 0 and a calculated ship weight of 12, ShipWeight
                                    // becomes 12, but a carrier value of 8 is kept.
                                    if (packageInfo.ShipResult.ShipWeight == 0) packageInfo.ShipResult.ShipWeight = calculatedWeight.ShipWeight;
                                    if (packageInfo.ShipResult.DimWeight == 0) packageInfo.ShipResult.DimWeight = calculatedWeight.DimWeight;
                                }

                                // Runs after the weights are settled, so jd receives the filled-in
                                // values.
                                jd(shipmentResults, packageInfo, siteService);

                                if (packageDetails.PackageDocuments != null)
                                {
                                    // Package documents go to their own package, unlike shipment
                                    // documents, which go to package 1.
                                    cpp.cxl(packageInfo, packageDetails.PackageDocuments);
                                }
                            }
                        }

                        // Edge case where they send back a separate ZPL file for the additional label
                        if (details.AssociatedShipments != null)
                        {
                            // Sits outside the packageDetails block, so associated ZPLII labels
                            // are appended even when no completed package detail matched.
                            foreach (var associatedShipment in details.AssociatedShipments)
                            {
                                if (associatedShipment != null 
                                    && associatedShipment.Label != null
                                    && associatedShipment.Label.ImageType == WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ShippingDocumentImageType.ZPLII)
                                {
                                    // Unlike the other label parts, these are taken in array order
                                    // without sorting.
                                    foreach (var labelPart in associatedShipment.Label.Parts)
                                    {
                                        if (labelPart.Image != null)
                                        {
                                            string data = Encoding.Default.GetString(labelPart.Image);
                                            label.Append(data);
                                        }
                                    }
                                }
                            }
                        }

                        // Skipped when no image bytes were found, so no empty label is stored.
                        if (label.Length > 0)
                        {
                            crZ.cln(packageInfo, WeltaZo.Integration.DataObjects.Shipping.LabelType.Primary, label.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether multipackage handling applies; cqB.aLi() chooses between the explicit
        /// country and ship-complete checks and cxf.cxg's rule.
        /// </summary>
        private bool ConsolidateMultipackageShipment(WeltaZo.Integration.Managers.Site site, aR accessorials)
        {
            // Consolidate if the shipment destination is international or the ship complete flag was specified.
            if (cqB.aLi())
            {
                // Compares the site's lA country name, ignoring case; any other name returns true.
                if (!site.lA.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase)) return true; // International
                // Ship complete needs the ky option, more than one label package and no "Total
                // Shipment Weight" accessorial; three packages with ky set and no such accessorial
                // give true, while a single package gives false.
                if (serviceOptions.ky && gC.ShipmentInfo.PackageCountForLabels > 1 && !accessorials.aS("Total Shipment Weight")) return true; // Ship complete

                // No user request to consolidate, so multipackage shipments don't apply.
                return false;
            }
            else
            {
                // Inverts cxf.cxg, so a true from it means no consolidation here.
                return !cxf.cxg(site, accessorials, serviceOptions, gC.ShipmentInfo.PackageCountForLabels);
            }
        }

        /// <summary>
        /// Fills each grand total from the other through czT; the second call reads the pub total
        /// the first call has just written, so swapping the two lines changes what it receives.
        /// </summary>
        protected override void he(mT shipmentResults)
        {
            shipmentResults.ni.GrandTotalPubRate = cyZ.czy.czT(shipmentResults.ni.GrandTotalPubRate, shipmentResults.ni.GrandTotalNegRate);
            shipmentResults.ni.GrandTotalNegRate = cyZ.czy.czT(shipmentResults.ni.GrandTotalNegRate, shipmentResults.ni.GrandTotalPubRate);

            // Lazy query over packages with a result that are Closed, Open or VoidCancel; it is
            // only enumerated by Sum below.
            var validPackages = gC.ShipmentInfo.Packages.Where(x => x.ShipResult != null
                && (x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Closed ||
                    x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Open ||
                    x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.VoidCancel));

            // Compute ship weight if not already populated
            if (shipmentResults.ni.TotalShipWeight == 0) shipmentResults.ni.TotalShipWeight = validPackages.Sum(x => x.ShipResult.ShipWeight);

        }

        

        /// <summary>
        /// Unlike ConsolidateMultipackageShipment, it only checks ky or a site country other than
        /// United States, not the package count or accessorials.
        /// </summary>
        protected override void jc(mT shipmentResults, hK consolidationResult)
        {
            var siteRead = dD.dK.eA(gC.SiteName);
            if (serviceOptions.ky || !siteRead.lA.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
            {
                var validPackages = gC.ShipmentInfo.Packages.Where(x => x.ShipResult != null
                    && (x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Closed ||
                        x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Open ||
                        x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.VoidCancel));
                // Overwrites the total unconditionally, replacing any carrier billing weight with
                // the sum of package ship weights.
                shipmentResults.ni.TotalShipWeight = validPackages.Sum(x => x.ShipResult.ShipWeight);
                consolidationResult.id = true;
                consolidationResult.ia = true;
                consolidationResult.ig = shipmentResults.ni.ShippingService;
                consolidationResult.@is = shipmentResults.ni.GrandTotalPubRate;
                consolidationResult.iv = shipmentResults.ni.GrandTotalNegRate;
                // After copying the service and both grand totals into the consolidation result,
                // the rate type is set to per-pound.
                consolidationResult.hX = hK.ConsolidateRateType.PerPound;
            }
        }

        #region Protected

        /// <summary>
        /// Looks up the site account on every read; when the account has no properties it falls
        /// back to cvG.YS.crL, and an Item of another type gives null through the 'as' cast.
        /// </summary>
        protected virtual WeltaZo.Integration.DataObjects.Management.FdxAccountProperties abq
        {
            get
            {
                var account = dD.dK.eA(gC.SiteName).mh(gC.ShipmentInfo.SiteAccount);
                return account.AccountProperties == null || account.AccountProperties.Item == null
                    ? cvG.YS.crL(account)
                    : account.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.FdxAccountProperties;
            }
        }

        #endregion
    }
    /// <summary>
    /// Void handler: tries one carrier cancel by master tracking number and then voids the local
    /// packages.
    /// </summary>
    class cxw : jh
    {
        public override void hk(WeltaZo.Core.Shipment shipment)
        {
            // Null info, Void or Cancelled status, or no package list means no carrier call, only
            // the local void.
            if (shipment.ShipmentInfo == null || shipment.ShipmentInfo.ShipmentStatus == WeltaZo.Integration.DataObjects.Shipping.ShipmentStatus.Void || shipment.ShipmentInfo.ShipmentStatus == WeltaZo.Integration.DataObjects.Shipping.ShipmentStatus.Cancelled || shipment.ShipmentInfo.Packages == null)
            {
                VoidRemainingPackages(shipment);
                return;
            }

            // Without a master tracking number there is nothing to cancel at the carrier.
            if (shipment.ShipmentInfo.ShipResult == null || String.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber))
            {
                VoidRemainingPackages(shipment);
                return;
            }

            var siteRead = dD.dK.eA(shipment.ShipmentInfo.SiteAccount.SiteName);
            var siteService = shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
            // The account is found by carrier abbreviation, account name and account number, and
            // its properties are cast with 'as'.
            var account = siteRead.mm(siteService.CarrierAbbreviation, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.FdxAccountProperties;

            try
            {
                using (var odp = new crq(account))
                {
                    // Uses the same crq class as shipping, here built from the looked-up account
                    // and disposed right after the cancel.
                    odp.cK(siteService, shipment.ShipmentInfo.ShipResult.MasterTrackingNumber);
                }
            }
            catch (WeltaZoException dsEx)
            {
                // Only WeltaZoException is wrapped, with code 900 and the original as inner
                // exception; any other exception propagates as it is.
                throw new WeltaZoInstructionException("FedEx Void request was not completed. If needed, contact the carrier to complete the transaction.", 900, dsEx);
            }
            finally
            {
                // Runs on success, on the wrapped throw and on any other exception, so local
                // packages are voided even when the carrier cancel fails.
                VoidRemainingPackages(shipment);
            }
        }
        /// <summary>
        /// Voids the shipment's Closed and Open packages one at a time by package number through a
        /// single hl instance; packages in other states are left alone.
        /// </summary>
        private void VoidRemainingPackages(Shipment shipment)
        {
            // Needed because the early-exit path in hk can reach here with null info or a null
            // package list.
            if (shipment.ShipmentInfo == null || shipment.ShipmentInfo.Packages == null) return;

            var voidPackages = new hl();
            foreach (var p in shipment.ShipmentInfo.Packages.Where(x => x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Closed || x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Open))
            {
                voidPackages.hk(shipment, p.PackageIdentifier.PackageNumber);
            }
        }
    }
}

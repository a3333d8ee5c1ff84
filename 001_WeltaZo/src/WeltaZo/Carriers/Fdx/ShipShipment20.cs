/*
 * Ships one shipment through the carrier's open-shipment web service and copies the carrier's
 * reply into the audit results and into the shipment's own packages.
 * SetTotalRateAccessorialAmounts picks one of two paths with RequireSegmentedRequest. The
 * segmented path creates an open shipment with the first eligible package, adds the rest, then
 * confirms with the last one. The simple path confirms only the last package. Both paths may wait
 * for an asynchronous job, then hand the CompletedShipmentDetail to ProcessShipmentResults, which
 * writes rates, weights, tracking numbers, labels and documents onto the Shipment inherited from
 * the base class.
 */
#region

using System;
using System.Linq;
using WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using Shipment = WeltaZo.Core.Shipment;

#endregion

namespace WeltaZo.Carriers.Fdx
{
    /// <summary>
    /// Shipping Module for FedEx Open Ship 21
    /// </summary>
    class ShipShipment20 : at.ShippingBindingDalsalorInformation
    {
        /// <summary>
        /// Taken from the shipment's requested service in the constructor and passed on to
        /// DoRegisterConsolidation for every confirmed package.
        /// </summary>
        private readonly SiteService ServiceInfo;
        /// <summary>
        /// Its ctC value is the final answer of RequireSegmentedRequest once none of the country or
        /// reference checks has decided.
        /// </summary>
        private readonly crw.cto utils;
        private readonly LN.WeightCalculator helpers;

        /// <summary>
        /// Primary Constructor
        /// </summary>
        public ShipShipment20(Shipment shipment) : base(shipment)
        {
            // The requested service item must be a SiteService. The "as" cast otherwise yields
            // null, and the constructor dereferences ServiceInfo two statements later.
            ServiceInfo = Shipment.ShipmentInfo.RequestedService.Item as SiteService;

            utils = new crw.cto(Shipment.SiteName, ServiceInfo);

            helpers = new LN.WeightCalculator(shipment.SiteName, ServiceInfo.SiteServiceCode,
                shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
        }

        #region Process Shipment Methods
        /// <summary>
        /// Ships the shiping based upon the shipment given into the constructor
        /// </summary>
        /// <param name="shipmentResults">Processed shipment info</param>
        /// <param name="behavior"></param>
        protected override void SetTotalRateAccessorialAmounts(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipShipmentBehavior behavior)
        {
            #region Ship and process with fws
            // Both branches write into the same shipmentResults. They differ only in how packages
            // reach the carrier before confirmation.
            if (RequireSegmentedRequest())
            {
                this.ProcessShipmentSegmentedRequest(shipmentResults, behavior);
            }
            else
            {
                this.ProcessShipmentSimpleRequest(shipmentResults, behavior);
            }
            #endregion
        }

        /// <summary>
        /// The checks run in a fixed order, so the country checks outrank the reference check. For
        /// example, a US site whose origin reference address is in Canada returns true even when a
        /// "Total Shipment Weight" reference is present.
        /// </summary>
        protected virtual bool RequireSegmentedRequest()
        {
            // Built before the early returns but read only by the reference-name check further
            // down.
            var um = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo);

            // The site address's country name is compared as text with "United States", ignoring
            // case. Any other spelling of the same country counts as non-US and selects the
            // segmented path.
            if (!at.dD.dK.eA(Shipment.SiteName).SiteAddress.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            if (Shipment.ShipmentInfo.ReferenceAddresses != null)
            {
                // Only the first reference address typed as Origin is examined. An origin with an
                // empty country name does not force the segmented path.
                var address = Shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Origin);
                if (address != null)
                {
                    if (!string.IsNullOrEmpty(address.CountryName) && RatingLookups.CountryLookup.ResolveCountry(address.CountryName).IsoAlpha2 != "US")
                    {
                        return true;
                    }
                }
            }

            // A reference named "Total Shipment Weight" selects the simple path, but only for US
            // origins that passed the checks above.
            if (um.ContainsName("Total Shipment Weight"))
            {
                return false;
            }

            return this.utils.ctC;
        }

        protected void ProcessShipmentSimpleRequest(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipShipmentBehavior behavior)
        {
            // The simple path confirms only the package numbered by TotalPackages, the last one,
            // and takes the rest of the shipment from Shipment.
            var package = Shipment.GetPackage(Shipment.TotalPackages);

            // The client is disposed when the using block ends, including when the exception below
            // is thrown.
            using (var client = new Fws.V21.FedExServiceTranslator(FdxAccountProperties))
            {
                var result = client.ConfirmOpenShipment(Shipment, package);

                // Only FAILURE and ERROR count as failure. Any other highest severity goes on to
                // read the completed shipment detail.
                if (result.HighestSeverity != NotificationSeverityType.FAILURE && result.HighestSeverity != NotificationSeverityType.ERROR)
                {
                    // When the carrier queues the confirmation, the thread blocks for a fixed 15
                    // seconds. The results are then read once, by JobId, for the same package.
                    if (result.AsynchronousProcessingResults.Any(x => x == AsynchronousProcessingResultType.ASYNCHRONOUSLY_PROCESSED))
                    {
                        // wait to check for the job
                        System.Threading.Thread.Sleep(15000);

                        var jsonResult = client.GetConfirmOpenShipmentResults(Shipment, package, result.JobId);

                        ProcessShipmentResults(shipmentResults, jsonResult.CompletedShipmentDetail);
                    }
                    else
                    {
                        ProcessShipmentResults(shipmentResults, result.CompletedShipmentDetail);
                    }
                }
                else
                {
                    // Only the first notification's message is reported, with " (FWS)" appended so
                    // the source of the error is visible.
                    throw new Integration.Exceptions.CarrierModuleException(result.Notifications[0].Message + " (FWS)");
                }
            }
        }

        /// <summary>
        /// The open shipment is built in package-number order, so the first package opens the
        /// shipment and receives the master tracking number.
        /// </summary>
        protected void ProcessShipmentSegmentedRequest(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipShipmentBehavior behavior)
        {
            using (var client = new Fws.V21.FedExServiceTranslator(FdxAccountProperties))
            {
                // The eligible packages are filtered and ordered by ElegiblePackagesToProcess. If
                // none qualify, the loop does nothing and ConfirmOpenShipment receives null from
                // LastOrDefault.
                var pckages = this.ElegiblePackagesToProcess();

                // The total is sent only with the first package. For example, eligible weights of
                // 10, 12.5 and 7.5 send 30 when the shipment is created.
                var totalWeight = pckages.Sum(x => x.ActualWeight);

                for (var i = 0; i < pckages.Length; i++)
                {
                    if (i == 0)
                    {
                        var masterTrackingNumber = "";

                        // CreateOpenShipment hands the master tracking number back through the out
                        // parameter.
                        client.CreateOpenShipment(this.Shipment, pckages[i], totalWeight, out masterTrackingNumber);

                        // The master number is written both to the results and to the shipment,
                        // because the later RegisterShipment calls receive only Shipment
                        // and the package.
                        shipmentResults.ShipResult.MasterTrackingNumber = masterTrackingNumber;
                        this.Shipment.ShipmentInfo.ShipResult.MasterTrackingNumber = masterTrackingNumber;
                    }
                    else
                    {
                        // Every later package is added to the open shipment that the first call
                        // created.
                        client.AddPackagesToOpenShipment(this.Shipment, pckages[i]);
                    }
                }

                // Confirmation names the last eligible package, matching the simple path's choice
                // of the last package.
                var result = client.ConfirmOpenShipment(Shipment, pckages.LastOrDefault());

                if (result.HighestSeverity != NotificationSeverityType.FAILURE && result.HighestSeverity != NotificationSeverityType.ERROR)
                {
                    if (result.AsynchronousProcessingResults.Any(x => x == AsynchronousProcessingResultType.ASYNCHRONOUSLY_PROCESSED))
                    {
                        // wait to check for the job
                        System.Threading.Thread.Sleep(15000);

                        var jsonResult = client.GetConfirmOpenShipmentResults(Shipment, pckages.LastOrDefault(), result.JobId);

                        ProcessShipmentResults(shipmentResults, jsonResult.CompletedShipmentDetail);
                    }
                    else
                    {
                        ProcessShipmentResults(shipmentResults, result.CompletedShipmentDetail);
                    }
                }
                else
                {
                    throw new Integration.Exceptions.CarrierModuleException(result.Notifications[0].Message + " (FWS)");
                }
            }
        }

        /// <summary>
        /// A package qualifies when it is Shipped or Closed and has no tracking number yet, that
        /// is, a null ShipResult or an empty TrackingNumber. Packages confirmed earlier are
        /// therefore left out. A null package list gives an empty array.
        /// </summary>
        protected virtual Package[] ElegiblePackagesToProcess()
        {
            if (Shipment.ShipmentInfo.Packages == null)
            {
                return Array.Empty<Package>();
            }

            return Shipment.ShipmentInfo.Packages
                .Where(x => (x.Status == PackageStatus.Shipped || x.Status == PackageStatus.Closed) && (x.ShipResult == null || (string.IsNullOrEmpty(x.ShipResult.TrackingNumber))))
                .OrderBy(x => x.PackageIdentifier.PackageNumber)
                .ToArray();
        }

        /// <summary>
        /// Gets FedEx account properties
        /// </summary>
        protected virtual FdxAccountProperties FdxAccountProperties
        {
            get
            {
                // The account is looked up again on every read of this property. Nothing is
                // cached, and each path reads it once to build its client.
                var settings = at.dD.dK.eA(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount);

                // When the account holds no typed properties, they come from DSFdx.FdxAccountData
                // instead. Otherwise an Item of another type makes the cast below return null.
                if (settings.AccountProperties == null || settings.AccountProperties.Item == null)
                {
                    return DSFdx.FdxAccountData.GetAccountProperties(settings);
                }

                return  settings.AccountProperties.Item as FdxAccountProperties;
            }
        }

        protected virtual void ProcessShipmentResults(
            WeltaZo.Integration.ShipmentAuditData shipmentResults, 
            CompletedShipmentDetail completedShipmentDetail)
        {
            #region Global Shipment Rate
            if (completedShipmentDetail.ShipmentRating != null 
                && completedShipmentDetail.ShipmentRating.ShipmentRateDetails != null)
            {
                // The shipment-level list rate is preferred. A package-level list entry in the
                // shipment details is the fallback.
                var publishedRate = completedShipmentDetail.ShipmentRating.ShipmentRateDetails
                                        .FirstOrDefault(x => x.RateType == ReturnedRateType.PAYOR_LIST_SHIPMENT);
                if (publishedRate == null)
                {
                    publishedRate = completedShipmentDetail.ShipmentRating.ShipmentRateDetails
                                        .FirstOrDefault(x => x.RateType == ReturnedRateType.PAYOR_LIST_PACKAGE);
                }

                if (publishedRate != null)
                {
                    shipmentResults.ShipResult.GrandTotalPubRate = publishedRate.TotalNetChargeWithDutiesAndTaxes.Amount;

                    if (publishedRate.TotalBillingWeight != null)
                    {
                        // TotalShipWeight is set here first and overwritten by the negotiated
                        // rate's billing weight when that is present, so the negotiated value
                        // wins.
                        shipmentResults.ShipResult.TotalShipWeight = publishedRate.TotalBillingWeight.Value;
                    }
                }

                var negotiatedRate = completedShipmentDetail.ShipmentRating.ShipmentRateDetails
                                        .FirstOrDefault(x => x.RateType == ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT);
                if (negotiatedRate == null)
                {
                    negotiatedRate = completedShipmentDetail.ShipmentRating.ShipmentRateDetails
                                        .FirstOrDefault(x => x.RateType == ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
                }

                if (negotiatedRate != null)
                {
                    shipmentResults.ShipResult.GrandTotalNegRate = negotiatedRate.TotalNetChargeWithDutiesAndTaxes.Amount;

                    if (negotiatedRate.TotalBillingWeight != null)
                    {
                        shipmentResults.ShipResult.TotalShipWeight = negotiatedRate.TotalBillingWeight.Value;
                    }
                }
            }
            #endregion

            #region Global Shipment Documents
            if (completedShipmentDetail.ShipmentDocuments != null)
            {
                // Shipment-level documents are stored against package 1.
                LegacyXmlServices.FwsOpenShipDocuments.SaveShippingDocuments(this.Shipment.GetPackage(1), completedShipmentDetail.ShipmentDocuments);
            }
            #endregion

            #region Process Package Results
            if (completedShipmentDetail.CompletedPackageDetails != null)
            {
                foreach (var completedPackageDetail in completedShipmentDetail.CompletedPackageDetails)
                {
                    // SequenceNumber is parsed with int.Parse to find the package. A non-numeric
                    // value throws a FormatException and stops the remaining packages.
                    var pkg = this.Shipment.GetPackage(int.Parse(completedPackageDetail.SequenceNumber));

                    #region Delivery Date
                    // The delivery date comes from the shipment-level operational detail, so every
                    // package gets the same date.
                    if (completedShipmentDetail.OperationalDetail != null
                        && completedShipmentDetail.OperationalDetail.DeliveryDateSpecified)
                    {
                        pkg.ShipResult.DeliveryDateTime = new PackageShipResultDeliveryDateTime()
                        {
                            Date = completedShipmentDetail.OperationalDetail.DeliveryDate
                        };
                    }
                    #endregion

                    #region Package Rate
                    if (completedPackageDetail.PackageRating != null && completedPackageDetail.PackageRating.PackageRateDetails != null)
                    {
                        // Only PAYOR_LIST_PACKAGE entries count at package level. No shipment-type
                        // fallback applies here.
                        var publishedRate = completedPackageDetail.PackageRating.PackageRateDetails
                            .FirstOrDefault(x => x.RateType == ReturnedRateType.PAYOR_LIST_PACKAGE);
                        if (publishedRate != null)
                        {
                            pkg.ShipResult.ShipPubRate = publishedRate.NetCharge.Amount;
                            if (publishedRate.DimWeight != null)
                            {
                                pkg.ShipResult.DimWeight = publishedRate.DimWeight.Value;
                            }
                            if (publishedRate.BillingWeight != null)
                            {
                                pkg.ShipResult.ShipWeight = publishedRate.BillingWeight.Value;
                            }
                        }

                        var negotiatedRate = completedPackageDetail.PackageRating.PackageRateDetails
                            .FirstOrDefault(x => x.RateType == ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
                        if (negotiatedRate != null)
                        {
                            // As at shipment level, the negotiated dim and billing weights
                            // overwrite the published ones when both exist.
                            pkg.ShipResult.ShipNegRate = negotiatedRate.NetCharge.Amount;
                            if (negotiatedRate.DimWeight != null)
                            {
                                pkg.ShipResult.DimWeight = negotiatedRate.DimWeight.Value;
                            }
                            if (negotiatedRate.BillingWeight != null)
                            {
                                pkg.ShipResult.ShipWeight = negotiatedRate.BillingWeight.Value;
                            }
                        }
                    }

                    pkg.ShipResult.ShipPubRate = new decimal[] { pkg.ShipResult.ShipPubRate, pkg.ShipResult.ShipNegRate }.FirstOrDefault(x => x != 0m);
                    pkg.ShipResult.ShipNegRate = new decimal[] { pkg.ShipResult.ShipNegRate, pkg.ShipResult.ShipPubRate }.FirstOrDefault(x => x != 0m);
                    #endregion

                    #region Labels and other documents
                    // Set before DoRegisterConsolidation runs, so the package already carries its
                    // tracking number when it is registered.
                    pkg.ShipResult.TrackingNumber = GetTrackingNumber(completedPackageDetail);

                    var sb = new System.Text.StringBuilder();

                    if (completedPackageDetail.Label != null && completedPackageDetail.Label.Parts != null)
                    {
                        // Label parts are joined in DocumentPartSequenceNumber order. Their bytes
                        // are decoded with the platform's default encoding and stored as text.
                        foreach (var part in completedPackageDetail.Label.Parts.OrderBy(x => x.DocumentPartSequenceNumber))
                        {
                            if (part.Image != null)
                            {
                                var img = System.Text.Encoding.Default.GetString(part.Image);
                                sb.Append(img);
                            }
                        }
                    }

                    // A COD return label is appended after the main label, so both end up in one
                    // stored label.
                    if (completedPackageDetail.CodReturnDetail != null
                        && completedPackageDetail.CodReturnDetail.Label != null
                        && completedPackageDetail.CodReturnDetail.Label.Parts != null)
                    {
                        foreach (var part in completedPackageDetail.CodReturnDetail.Label.Parts.OrderBy(x => x.DocumentPartSequenceNumber))
                        {
                            if (part.Image != null)
                            {
                                var img = System.Text.Encoding.Default.GetString(part.Image);
                                sb.Append(img);
                            }
                        }
                    }

                    base.DoRegisterConsolidation(shipmentResults, pkg, this.ServiceInfo);

                    if (completedPackageDetail.PackageDocuments != null)
                    {
                        LegacyXmlServices.FwsOpenShipDocuments.SaveShippingDocuments(pkg, completedPackageDetail.PackageDocuments);
                    }

                    // A label is stored only when at least one part had an image.
                    if (sb.Length > 0)
                    {
                        WeltaZo.Integration.Helpers.FreightLabelStorage.SavePackageLabel(pkg, LabelType.Thermal, sb.ToString());
                    }
                    #endregion
                }
            }
            #endregion

            #region Associated Shipments
            // Labels of associated shipments are collected separately from package labels, and
            // only ZPLII images are kept. Their parts are taken in array order, without sorting.
            var sb2 = new System.Text.StringBuilder();

            if (completedShipmentDetail.AssociatedShipments != null)
            {
                foreach (var associatedShipmentDetail in completedShipmentDetail.AssociatedShipments)
                {
                    if (associatedShipmentDetail != null && associatedShipmentDetail.Label != null)
                    {
                        if (associatedShipmentDetail.Label.ImageType == ShippingDocumentImageType.ZPLII)
                        {
                            foreach (var part in associatedShipmentDetail.Label.Parts)
                            {
                                if (part.Image != null)
                                {
                                    var img = System.Text.Encoding.Default.GetString(part.Image);
                                    sb2.Append(img);
                                }
                            }
                        }
                    }
                }
            }

            if (sb2.Length > 0)
            {
                // These labels are saved against package 1, as Thermal, after every package has
                // been processed.
                WeltaZo.Integration.Helpers.FreightLabelStorage.SavePackageLabel(this.Shipment.GetPackage(1), LabelType.Thermal, sb2.ToString());
            }
            #endregion
        }

        /// <summary>
        /// A FEDEX-typed id wins. Otherwise the first id that is not USPS is used. Only when all
        /// ids are USPS is the first one returned. For example, USPS id A followed by another
        /// non-FEDEX id B gives B. A null detail or an empty id list gives an empty string.
        /// </summary>
        protected virtual string GetTrackingNumber(
            CompletedPackageDetail cpd)
        {
            if (cpd != null && cpd.TrackingIds != null && cpd.TrackingIds.Length > 0)
            {
                if (cpd.TrackingIds.Any(x => x.TrackingIdType == TrackingIdType.FEDEX))
                {
                    return cpd.TrackingIds.First(x => x.TrackingIdType == TrackingIdType.FEDEX).TrackingNumber;
                }
                else if (cpd.TrackingIds.Any(x => x.TrackingIdType != TrackingIdType.USPS))
                {
                    return cpd.TrackingIds.First(x => x.TrackingIdType != TrackingIdType.USPS).TrackingNumber;
                }
                else
                {
                    return cpd.TrackingIds[0].TrackingNumber;
                }
            }
            return string.Empty;
        }

#endregion

        #region ShipDate
        /// <summary>
        /// Overrides the base step with an empty body, so this class makes no price adjustment
        /// here.
        /// </summary>
        protected override void DoAdjustAccountingPrices(WeltaZo.Integration.ShipmentAuditData shipmentResults)
        {
        }


        #endregion

        #region NotSupported

        /// <summary>
        /// Reports a successful consolidation without calling the carrier. It copies the
        /// shipment-level service and grand totals, which ProcessShipmentResults filled in on a
        /// completed ship, and uses the PerPound rate type.
        /// </summary>
        protected override void SetConsolidatingFeesAccessorialAmount(WeltaZo.Integration.ShipmentAuditData shipmentResults,
            at.ConsolidationResult consolidateResults)
        {
            consolidateResults.IsConsolidated = true;
            consolidateResults.IsSuccessful = true;
            consolidateResults.SiteService = shipmentResults.ShipResult.ShippingService;
            consolidateResults.ShipPubRate = shipmentResults.ShipResult.GrandTotalPubRate;
            consolidateResults.ShipNegRate = shipmentResults.ShipResult.GrandTotalNegRate;
            consolidateResults.RateType = at.ConsolidationResult.ConsolidateRateType.PerPound;
        }

        #endregion
    }
}

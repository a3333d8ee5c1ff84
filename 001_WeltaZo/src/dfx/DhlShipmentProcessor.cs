/*
 * Ships a DHL shipment: it first checks that the requested product is quoted for the route, then
 * submits it through DhlShipmentService and writes back tracking numbers, totals and labels. The
 * constructor resolves the site, carrier service, account and DHL account properties once and
 * fixes the label format. SetTotalRateAccessorialAmounts uses these for the service calls and, for
 * single-package shipments, sets the Processed flag and package id.
 * SetConsolidatingFeesAccessorialAmount reads that flag and id to decide whether to report the
 * shipment as consolidated. If shipping a single-package shipment fails, package 1 is voided
 * before the exception is rethrown.
 */
namespace dfx
{
    using System;
    using System.Collections.Generic;
    using WeltaZo.Integration.DataObjects.Shipping;
    using System.Linq;
    using WeltaZo.Carriers.Dhl.Proxy.Ship.Request;
    using at;
    using WeltaZo.Carriers.Dhl.Proxy.Ship.Response;
    using WeltaZo.Integration.DataObjects.Management;
    using Fz;
    using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

    internal class DhlShipmentProcessor : at.ShippingBindingDalsalorInformation
    {
        protected WeltaZo.Integration.Managers.Site site;

        protected Fz.CarrierServiceInfo carrierService;

        protected SiteService requestedSiteService;

        protected Account siteAccount;

        protected readonly DhlAccountProperties dhlProperties;

        protected WeltaZo.Core.Shipment currentShipment;

        protected LabelType labelType;

        /// <summary>
        /// The requested service must be a SiteService, and the matched account must carry
        /// DhlAccountProperties, because siteService and dhlProperties are dereferenced without
        /// null checks.
        /// </summary>
        public DhlShipmentProcessor(WeltaZo.Core.Shipment shipment) : base(shipment)
        {
            site = at.dD.dK.eA(shipment.SiteName);
            SiteService siteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;

            carrierService = Fz.CarrierServiceInfo.GetCarrierService(site.SiteName, siteService.SiteServiceCode);
            requestedSiteService = App.Shipping.Support.ShipmentHelpers.fW(site.FindWSService(siteService.SiteServiceCode));
            siteAccount = site.GetAccountByIdentifier(carrierService.CarrierAbbreviation, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            dhlProperties = siteAccount.AccountProperties.Item as DhlAccountProperties;
            currentShipment = shipment;
            // This must run after dhlProperties is assigned, because GetLabelType reads
            // AlwaysPdfLabels from it.
            labelType = GetLabelType(shipment.ShipmentInfo.ShippedAtWorkstation);
        }

        /// <summary>
        /// A result already marked Processed with a positive InternalPackageId is reported as not
        /// consolidated. Any other result is reported as consolidated and successful, with master
        /// tracking applied, package tracking off, the shipment totals as the rates and a per-pound
        /// rate type.
        /// </summary>
        protected override void SetConsolidatingFeesAccessorialAmount(WeltaZo.Integration.ShipmentAuditData shipmentResults, ConsolidationResult consolidationResult)
        {
            if (shipmentResults.Processed == true && shipmentResults.InternalPackageId > 0)
            {
                consolidationResult.IsConsolidated = false;
                return;
            }

            consolidationResult.IsConsolidated = true;
            consolidationResult.IsSuccessful = true;
            consolidationResult.SiteService = shipmentResults.ShipResult.ShippingService;
            consolidationResult.MasterTrackingNumber = shipmentResults.ShipResult.MasterTrackingNumber;
            consolidationResult.ApplyMasterTracking = true;
            consolidationResult.ApplyPackageTracking = false;
            consolidationResult.ShipPubRate = shipmentResults.ShipResult.TotalShipPubRate;
            consolidationResult.ShipNegRate = shipmentResults.ShipResult.TotalShipNegRate;
            consolidationResult.RateType = ConsolidationResult.ConsolidateRateType.PerPound;
        }

        /// <summary>
        /// No accounting price adjustment is made for these shipments.
        /// </summary>
        protected override void DoAdjustAccountingPrices(WeltaZo.Integration.ShipmentAuditData shipmentResults)
        {
        }

        protected override void SetTotalRateAccessorialAmounts(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipShipmentBehavior behavor)
        {
            bool isLocal = false;

            // Service type code P marks the shipment as local, and that flag is passed to both
            // validation and shipping.
            if (carrierService.ServiceTypeCode == "P") isLocal = true;

            var originAddress = currentShipment.ShipmentInfo.ShipFromAddress;

            var destinationAddress = currentShipment.ShipmentInfo.ShipToAddress;

            var additionalReferences = currentShipment.ShipmentInfo.ReferenceAddresses;

            // Only open, shipped and return-shipped packages are sent, while the commodities below
            // are gathered from every package regardless of status.
            var packages = currentShipment.ShipmentInfo.Packages.Where(x => x.Status == PackageStatus.Open || x.Status == PackageStatus.Shipped || x.Status == PackageStatus.ReturnShipped).ToArray();

            var tradePolicy = new App.Shipping.Support.ShipmentReferenceLookup(currentShipment.ShipmentInfo);

            var shipmentExport = currentShipment.ShipmentInfo.ShipmentExport;

            var commodities = currentShipment.ShipmentInfo.Packages.Where(x => x.PackageCommodityList != null).Select(x => x.PackageCommodityList).SelectMany(x => x).ToList();

            IEnumerable<DhlCarrierIntegration.DhlStringPair> referenceTypes = GetReferenceTypes();
            // Stays at -1 until a shipped package is seen; a recorded value of zero or less is
            // replaced by the next shipped package's id.
            int internalIdentifier = -1;

            using (dfx.DhlShipmentService dhlHelper = new dfx.DhlShipmentService(dhlProperties))
            {
                try
                {
                    // The declared value is computed from all commodities and passed to validation
                    // as a float.
                    decimal declaredValue = dhlHelper.GetDeclaredValue(commodities, tradePolicy);

                    var response = dhlHelper.ValidateShipment(isLocal, Convert.ToSingle(declaredValue), true, originAddress, destinationAddress, DateTime.Now, packages, tradePolicy);
                    // The quote must list the service's ServiceTypeCode among its
                    // GlobalProductCodes; otherwise a not-available-to-destination error naming
                    // the site service code is thrown, which also reaches the void in the catch
                    // below.
                    if (!DhlQuoteValidator.IsServiceAvailable(response, carrierService.ServiceTypeCode))
                    {
                        throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, requestedSiteService.SiteServiceCode);
                    }

                    // The reference id joins the order and shipment numbers; for example, order
                    // 1001 and shipment 2 give 1001-2.
                    var referenceId = currentShipment.OrderNumber + "-" + currentShipment.ShipmentNumber;
                    // The planned date is the date part of the first filtered package's ship time;
                    // with no open or shipped package, ElementAt throws.
                    DateTime plannedShippingDate = packages.ElementAt(0).ShipDateTime.Date;
                    var agentResults = dhlHelper.ApplyShipment(referenceId, plannedShippingDate, isLocal, site, siteAccount.AccountNumber, carrierService,
                        originAddress, destinationAddress, additionalReferences, packages, tradePolicy, shipmentExport, commodities, labelType, referenceTypes);

                    foreach (var pkg in currentShipment.ShipmentInfo.Packages)
                    {
                        if (pkg.Status == PackageStatus.Shipped || pkg.Status == PackageStatus.ReturnShipped)
                        {
                            // Package numbers act as 1-based indices into Pieces, and a package
                            // whose number exceeds the piece count keeps its existing tracking
                            // values.
                            if (agentResults.Pieces.Length >= pkg.PackageIdentifier.PackageNumber)
                            {
                                // For a single-package shipment, the airway bill becomes the
                                // tracking number and Pieces[0]'s license plate the return
                                // tracking. With several packages the roles swap: for example,
                                // package 2 gets Pieces[1].LicensePlate as tracking and the airway
                                // bill as return tracking.
                                if (currentShipment.TotalPackages == 1)
                                {
                                    var trackingNumber = agentResults.AirwayBillNumber;
                                    pkg.ShipResult.TrackingNumber = trackingNumber;
                                    pkg.ShipResult.ReturnTrackingNumber = agentResults.Pieces[0].LicensePlate;
                                    DhlIntegration.DhlDataAccess.UpdateTrackingNumber(pkg.InternalIdentifier, trackingNumber, agentResults.Pieces[0].LicensePlate);
                                }
                                else
                                {
                                    var trackingNumber = agentResults.Pieces[pkg.PackageIdentifier.PackageNumber - 1].LicensePlate;
                                    pkg.ShipResult.TrackingNumber = trackingNumber;
                                    pkg.ShipResult.ReturnTrackingNumber = agentResults.AirwayBillNumber;
                                    DhlIntegration.DhlDataAccess.UpdateTrackingNumber(pkg.InternalIdentifier, trackingNumber, agentResults.AirwayBillNumber);
                                }

                            }

                            if (internalIdentifier <= 0)
                            {
                                internalIdentifier = pkg.InternalIdentifier;
                            }
                        }
                    }

                    ApplyShipmentTotals(shipmentResults, agentResults);

                    // Only single-package shipments are marked processed with the recorded id,
                    // which SetConsolidatingFeesAccessorialAmount then reports as not
                    // consolidated.
                    if (currentShipment.TotalPackages == 1)
                    {
                        shipmentResults.Processed = true;
                        shipmentResults.InternalPackageId = internalIdentifier;
                    }

                    SaveLabels(agentResults);
                }
                catch (Exception)
                {
                    // A void happens only when the package list holds exactly one package, and
                    // always for package number 1; the original exception is rethrown in every
                    // case.
                    if (currentShipment.ShipmentInfo.Packages.Length == 1)
                        new DhlCarrierIntegration.DhlVoidHandler().VoidPackage(currentShipment, 1);

                    throw;
                }
            }
        }

        /// <summary>
        /// Builds up to four pairs, one for each configured field, in the order reference 1, 2, 3,
        /// then the label reference. FirstValue is that field's value read against the first
        /// package, and SecondValue is the configured code. Fields left empty are skipped, so the
        /// list may be empty.
        /// </summary>
        private IEnumerable<DhlCarrierIntegration.DhlStringPair> GetReferenceTypes()
        {
            var referenceTypes = new List<DhlCarrierIntegration.DhlStringPair>();
            if (!string.IsNullOrEmpty(dhlProperties.Reference1Field))
            {
                referenceTypes.Add(
                    new DhlCarrierIntegration.DhlStringPair { SecondValue = dhlProperties.Reference1Code, FirstValue = App.Shipping.Support.ShipmentHelpers.GetFieldValue(currentShipment.ShipmentInfo, currentShipment.ShipmentInfo.Packages[0], dhlProperties.Reference1Field) });
            }

            if (!string.IsNullOrEmpty(dhlProperties.Reference2Field))
            {
                referenceTypes.Add(
                    new DhlCarrierIntegration.DhlStringPair { SecondValue = dhlProperties.Reference2Code, FirstValue = App.Shipping.Support.ShipmentHelpers.GetFieldValue(currentShipment.ShipmentInfo, currentShipment.ShipmentInfo.Packages[0], dhlProperties.Reference2Field) });
            }

            if (!string.IsNullOrEmpty(dhlProperties.Reference3Field))
            {
                referenceTypes.Add(
                    new DhlCarrierIntegration.DhlStringPair { SecondValue = dhlProperties.Reference3Code, FirstValue = App.Shipping.Support.ShipmentHelpers.GetFieldValue(currentShipment.ShipmentInfo, currentShipment.ShipmentInfo.Packages[0], dhlProperties.Reference3Field) });
            }

            if (!string.IsNullOrEmpty(dhlProperties.LabelReferenceField))
            {
                referenceTypes.Add(
                    new DhlCarrierIntegration.DhlStringPair { SecondValue = dhlProperties.LabelReferenceCode, FirstValue = App.Shipping.Support.ShipmentHelpers.GetFieldValue(currentShipment.ShipmentInfo, currentShipment.ShipmentInfo.Packages[0], dhlProperties.LabelReferenceField) });
            }

            return referenceTypes;
        }

        /// <summary>
        /// PDF wins when AlwaysPdfLabels is true. Otherwise the format comes from DhlHelpers, using
        /// the name of the workstation's first peripheral whose type matches Label Printer
        /// case-insensitively, with a null name passed as empty. ZPL is the fallback when no
        /// workstation, peripheral list or label printer is found.
        /// </summary>
        private WeltaZo.Integration.DataObjects.Shipping.LabelType GetLabelType(string workstationName)
        {
            if (dhlProperties.AlwaysPdfLabels.HasValue)
            {
                if (dhlProperties.AlwaysPdfLabels.Value)
                {
                    return LabelType.PDF;
                }
            }

            Workstation workstation = at.dD.dK.ea.dwI(workstationName);
            if (workstation != null && workstation.Peripherals != null)
            {
                Peripheral peripheral = workstation.Peripherals.FirstOrDefault(x => x.PeripheralType.Equals("Label Printer", StringComparison.InvariantCultureIgnoreCase));
                if (peripheral != null)
                {
                    return dfx.DhlHelpers.GetLabelType(string.IsNullOrEmpty(peripheral.PeripheralName) ? string.Empty : peripheral.PeripheralName);
                }
            }

            return LabelType.ZPL;
        }

        /// <summary>
        /// Zone is set to 0, and the single ShippingCharge fills the published and negotiated grand
        /// and shipment totals, so all four always match.
        /// </summary>
        private void ApplyShipmentTotals(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipmentResponse agentResults)
        {
            shipmentResults.ShipResult.MasterTrackingNumber = agentResults.AirwayBillNumber;
            shipmentResults.ShipResult.Zone = 0;
            shipmentResults.ShipResult.TotalShipWeight = agentResults.ChargeableWeight;
            shipmentResults.ShipResult.GrandTotalPubRate = agentResults.ShippingCharge;
            shipmentResults.ShipResult.GrandTotalNegRate = agentResults.ShippingCharge;
            shipmentResults.ShipResult.TotalShipNegRate = agentResults.ShippingCharge;
            shipmentResults.ShipResult.TotalShipPubRate = agentResults.ShippingCharge;
        }

        /// <summary>
        /// A null LabelImage uploads nothing, and an empty one uploads an empty byte array.
        /// Otherwise null entries are skipped and the remaining label bytes are joined in response
        /// order into one upload.
        /// </summary>
        private void SaveLabels(ShipmentResponse agentResults)
        {
            if (agentResults.LabelImage == null)
            {
                return;
            }

            var outputImages = new List<byte[]>();
            foreach(var imageInfo in agentResults.LabelImage)
            {
                if (imageInfo == null)
                    continue;

                outputImages.Add(imageInfo.OutputImage);
            }

            var mergedOutputImage = MergeArrays(outputImages.ToArray());

            dfx.DhlEod.UploadLabel(currentShipment, labelType, mergedOutputImage.ToArray());
        }

        /// <summary>
        /// Yields each array's bytes in turn without copying; the caller's ToArray builds the
        /// merged buffer.
        /// </summary>
        private IEnumerable<byte> MergeArrays(params byte[][] arrays)
        {
            foreach (byte[] input in arrays)
            {
                foreach (byte element in input)
                {
                    yield return element;
                }
            }
        }
    }
}

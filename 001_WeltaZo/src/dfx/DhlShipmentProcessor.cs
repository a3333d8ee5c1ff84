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

    /// <summary>
    /// Books one shipment with the carrier: it quotes first to confirm the service reaches the
    /// destination, then ships, records tracking numbers and charges, and saves the merged label.
    /// </summary>
    internal class DhlShipmentProcessor : iX
    {
        protected at.lu site;

        protected Fz.IC carrierService;

        protected SiteService requestedSiteService;

        protected Account siteAccount;

        protected readonly DhlAccountProperties dhlProperties;

        protected WeltaZo.Core.Shipment currentShipment;

        protected LabelType labelType;

        /// <summary>
        /// The requested service item must be a SiteService and the account properties must be
        /// DhlAccountProperties. Otherwise a later dereference throws.
        /// </summary>
        public DhlShipmentProcessor(WeltaZo.Core.Shipment shipment) : base(shipment)
        {
            site = at.dD.dK.eA(shipment.SiteName);
            SiteService siteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;

            carrierService = Fz.IC.rU(site.bX, siteService.SiteServiceCode);
            requestedSiteService = at.eW.fW(site.ma(siteService.SiteServiceCode));
            siteAccount = site.mm(carrierService.bK, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            dhlProperties = siteAccount.AccountProperties.Item as DhlAccountProperties;
            currentShipment = shipment;
            // Runs last because it reads dhlProperties, which is assigned just above.
            labelType = GetLabelType(shipment.ShipmentInfo.ShippedAtWorkstation);
        }

        protected override void jc(mT shipmentResults, hK consolidationResult)
        {
            // A single-package shipment that recorded an internal identifier is not consolidated.
            // gY sets these two values only when TotalPackages is 1.
            if (shipmentResults.ns == true && shipmentResults.nv > 0)
            {
                consolidationResult.id = false;
                return;
            }

            consolidationResult.id = true;
            consolidationResult.ia = true;
            consolidationResult.ig = shipmentResults.ni.ShippingService;
            consolidationResult.ij = shipmentResults.ni.MasterTrackingNumber;
            consolidationResult.im = true;
            consolidationResult.ip = false;
            consolidationResult.@is = shipmentResults.ni.TotalShipPubRate;
            consolidationResult.iv = shipmentResults.ni.TotalShipNegRate;
            consolidationResult.hX = hK.ConsolidateRateType.PerPound;
        }

        protected override void he(mT shipmentResults)
        {
        }

        protected override void gY(mT shipmentResults, ShipShipmentBehavior behavor)
        {
            bool isLocal = false;

            // A service code of "P" is sent as a local booking, for both the quote and the ship
            // call.
            if (carrierService.kw == "P") isLocal = true;

            var originAddress = currentShipment.ShipmentInfo.ShipFromAddress;

            var destinationAddress = currentShipment.ShipmentInfo.ShipToAddress;

            var additionalReferences = currentShipment.ShipmentInfo.ReferenceAddresses;

            // Only open, shipped or return-shipped packages go to the carrier. Commodities below
            // are still gathered from every package.
            var packages = currentShipment.ShipmentInfo.Packages.Where(x => x.Status == PackageStatus.Open || x.Status == PackageStatus.Shipped || x.Status == PackageStatus.ReturnShipped).ToArray();

            var tradePolicy = new aR(currentShipment.ShipmentInfo);

            var shipmentExport = currentShipment.ShipmentInfo.ShipmentExport;

            var commodities = currentShipment.ShipmentInfo.Packages.Where(x => x.PackageCommodityList != null).Select(x => x.PackageCommodityList).SelectMany(x => x).ToList();

            IEnumerable<djU> referenceTypes = GetReferenceTypes();
            // Stays -1 until the first shipped package supplies its identifier.
            int internalIdentifier = -1;

            using (dkr dhlHelper = new dkr(dhlProperties))
            {
                try
                {
                    decimal declaredValue = dhlHelper.dkG(commodities, tradePolicy);

                    var response = dhlHelper.dkt(isLocal, Convert.ToSingle(declaredValue), true, originAddress, destinationAddress, DateTime.Now, packages, tradePolicy);
                    // The quote is requested only to confirm the product code is offered on this
                    // route. If it is missing, the booking is never attempted.
                    if (!DhlQuoteValidator.IsServiceAvailable(response, carrierService.kw))
                    {
                        throw Fz.eW.HV(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, requestedSiteService.SiteServiceCode);
                    }

                    var referenceId = currentShipment.OrderNumber + "-" + currentShipment.ShipmentNumber;
                    // The planned date comes from the first selected package. An empty selection
                    // throws here.
                    DateTime plannedShippingDate = packages.ElementAt(0).ShipDateTime.Date;
                    var agentResults = dhlHelper.da(referenceId, plannedShippingDate, isLocal, site, siteAccount.AccountNumber, carrierService,
                        originAddress, destinationAddress, additionalReferences, packages, tradePolicy, shipmentExport, commodities, labelType, referenceTypes);

                    foreach (var pkg in currentShipment.ShipmentInfo.Packages)
                    {
                        if (pkg.Status == PackageStatus.Shipped || pkg.Status == PackageStatus.ReturnShipped)
                        {
                            // Skips packages whose number exceeds the pieces returned, so a short
                            // response cannot index past the array.
                            if (agentResults.Pieces.Length >= pkg.PackageIdentifier.PackageNumber)
                            {
                                // With one package, the airway bill is the tracking number and the
                                // piece plate is the return number. With several, each package
                                // takes the plate of piece (number - 1) and the airway bill
                                // becomes its return number. For example, package 2 takes
                                // Pieces[1].
                                if (currentShipment.TotalPackages == 1)
                                {
                                    var trackingNumber = agentResults.AirwayBillNumber;
                                    pkg.ShipResult.TrackingNumber = trackingNumber;
                                    pkg.ShipResult.ReturnTrackingNumber = agentResults.Pieces[0].LicensePlate;
                                    dmB.xV.aLc(pkg.InternalIdentifier, trackingNumber, agentResults.Pieces[0].LicensePlate);
                                }
                                else
                                {
                                    var trackingNumber = agentResults.Pieces[pkg.PackageIdentifier.PackageNumber - 1].LicensePlate;
                                    pkg.ShipResult.TrackingNumber = trackingNumber;
                                    pkg.ShipResult.ReturnTrackingNumber = agentResults.AirwayBillNumber;
                                    dmB.xV.aLc(pkg.InternalIdentifier, trackingNumber, agentResults.AirwayBillNumber);
                                }

                            }

                            if (internalIdentifier <= 0)
                            {
                                internalIdentifier = pkg.InternalIdentifier;
                            }
                        }
                    }

                    ApplyShipmentTotals(shipmentResults, agentResults);

                    // Marks a single-package shipment so jc treats it as not consolidated.
                    if (currentShipment.TotalPackages == 1)
                    {
                        shipmentResults.ns = true;
                        shipmentResults.nv = internalIdentifier;
                    }

                    SaveLabels(agentResults);
                }
                catch (Exception)
                {
                    // A failed single-package shipment still runs post-ship actions for package 1
                    // before the exception is rethrown.
                    if (currentShipment.ShipmentInfo.Packages.Length == 1)
                        new djQ().hk(currentShipment, 1);

                    throw;
                }
            }
        }

        /// <summary>
        /// Adds one reference per configured field, in order 1, 2, 3 and then the label reference.
        /// Values are read from the first package.
        /// </summary>
        private IEnumerable<djU> GetReferenceTypes()
        {
            var referenceTypes = new List<djU>();
            if (!string.IsNullOrEmpty(dhlProperties.Reference1Field))
            {
                referenceTypes.Add(
                    new djU { dkc = dhlProperties.Reference1Code, djZ = at.eW.gg(currentShipment.ShipmentInfo, currentShipment.ShipmentInfo.Packages[0], dhlProperties.Reference1Field) });
            }

            if (!string.IsNullOrEmpty(dhlProperties.Reference2Field))
            {
                referenceTypes.Add(
                    new djU { dkc = dhlProperties.Reference2Code, djZ = at.eW.gg(currentShipment.ShipmentInfo, currentShipment.ShipmentInfo.Packages[0], dhlProperties.Reference2Field) });
            }

            if (!string.IsNullOrEmpty(dhlProperties.Reference3Field))
            {
                referenceTypes.Add(
                    new djU { dkc = dhlProperties.Reference3Code, djZ = at.eW.gg(currentShipment.ShipmentInfo, currentShipment.ShipmentInfo.Packages[0], dhlProperties.Reference3Field) });
            }

            if (!string.IsNullOrEmpty(dhlProperties.LabelReferenceField))
            {
                referenceTypes.Add(
                    new djU { dkc = dhlProperties.LabelReferenceCode, djZ = at.eW.gg(currentShipment.ShipmentInfo, currentShipment.ShipmentInfo.Packages[0], dhlProperties.LabelReferenceField) });
            }

            return referenceTypes;
        }

        /// <summary>
        /// An account-wide PDF setting wins. Otherwise the workstation's label printer name
        /// decides, and ZPL is the fallback when no printer is found.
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
                    return dge.aNL(string.IsNullOrEmpty(peripheral.PeripheralName) ? string.Empty : peripheral.PeripheralName);
                }
            }

            return LabelType.ZPL;
        }

        /// <summary>
        /// The carrier returns one charge, so published and negotiated totals are all set to it.
        /// Zone is always 0.
        /// </summary>
        private void ApplyShipmentTotals(mT shipmentResults, ShipmentResponse agentResults)
        {
            shipmentResults.ni.MasterTrackingNumber = agentResults.AirwayBillNumber;
            shipmentResults.ni.Zone = 0;
            shipmentResults.ni.TotalShipWeight = agentResults.ChargeableWeight;
            shipmentResults.ni.GrandTotalPubRate = agentResults.ShippingCharge;
            shipmentResults.ni.GrandTotalNegRate = agentResults.ShippingCharge;
            shipmentResults.ni.TotalShipNegRate = agentResults.ShippingCharge;
            shipmentResults.ni.TotalShipPubRate = agentResults.ShippingCharge;
        }

        /// <summary>
        /// Null image entries are skipped. The rest are concatenated in response order into one
        /// label payload.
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

            dgb.dgc(currentShipment, labelType, mergedOutputImage.ToArray());
        }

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

using System;
using System.Linq;
using System.Net;
using WeltaZo.Carriers.Fsd;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using toolkit = GarteRo.ShipToolkit;

namespace WeltaZo.FedExSameDay.Api
{
    internal class ShipShipment : toolkit.Carrier.Ship
    {
        public ShipShipment(Core.Shipment shipment)
            : base(shipment)
        { }

        protected override void DoCarrierShip(toolkit.ShipmentResults shipmentResults, ShipShipmentBehavior behavior)
        {
            var idsHelper = new FsdIdsHelper(ParentShipment.SiteName, GetMethod());
            var fdsshipping = new FsdShipRequestBuilder(ParentShipment);
            var request = fdsshipping.BuildRequest();
            var service = new FsdService();
            var response = service.CreateShipment(request);

            if (response != null)
            {
                // OK, Created and NoContent all count as success; any other status throws, using
                // ErrorDescription when present and ErrorMessage otherwise.
                if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created
                    && response.StatusCode != HttpStatusCode.NoContent)
                {
                    if (!string.IsNullOrEmpty(response.ErrorDescription))
                    {
                        throw new ShipShipmentException(response.ErrorDescription);
                    }

                    throw new ShipShipmentException(response.ErrorMessage);
                }

                if (response.Content != null)
                {
                    // The carrier returns one charge, so the published and negotiated totals are
                    // both set to the same amount.
                    shipmentResults.MasterItem.GrandTotalPubRate = response.Content.chargeAmount.amount;
                    shipmentResults.MasterItem.GrandTotalNegRate = response.Content.chargeAmount.amount;
                    // A missing or non-numeric zone leaves Zone null instead of failing the
                    // booking.
                    shipmentResults.MasterItem.Zone = CarrierExtensions.StringToIntNullable(response.Content.pricingZone);

                    // Retrieve pickup and delivery estimates
                    var specialServices = new toolkit.SpecialServiceHelper(ParentShipment.ShipmentInfo.ShipmentIdentifier.SiteName, idsHelper.RequestedServiceCode, idsHelper.ServiceType);
                    var estimatesSpecialService = specialServices.GetSpecialServiceByName("Service Estimates");
                    
                    if (estimatesSpecialService != null && estimatesSpecialService.SpecialServiceOptions != null)
                    {
                        var optionsList = estimatesSpecialService.SpecialServiceOptions.FirstOrDefault();
                        if (optionsList != null)
                        {
                            // Value2 holds the pickup estimate and Value3 the delivery estimate;
                            // the match ignores case. A parameter that is absent is simply not
                            // filled.
                            var pickupParameter = optionsList.SpecialServiceParameters.FirstOrDefault(x => string.Compare(x.Name, "Value2", true) == 0);
                            if (pickupParameter != null)
                            {
                                // The carrier sends estimates as milliseconds; they are converted
                                // to a timestamp and stored as text.
                                pickupParameter.Value = FsdHelper.ConvertMillisecondsToDateTimeStamp(response.Content.estPickupTime).ToString();
                            }

                            var deliveryParameter = optionsList.SpecialServiceParameters.FirstOrDefault(x => string.Compare(x.Name, "Value3", true) == 0);
                            if (deliveryParameter != null)
                            {
                                deliveryParameter.Value = FsdHelper.ConvertMillisecondsToDateTimeStamp(response.Content.estDeliveryTime).ToString();
                            }

                            // Moved to the shipment only after the first option set has been
                            // filled, so an empty option list leaves the service untouched.
                            ParentShipment.MoveSpecialServiceToShipment(estimatesSpecialService);
                        }
                    }
                    
                    shipmentResults.MasterItem.MasterTrackingNumber = response.Content.trackingNumber;

                    // Only packages being created and downloaded get results; other statuses are
                    // skipped.
                    foreach (var packageInfo in ParentShipment.ShipmentInfo.Packages.Where(x => x.Status == PackageStatus.CreateAndDownload))
                    {
                        if (response.Content.packages != null
                            && response.Content.packages.Count >= packageInfo.PackageIdentifier.PackageNumber)
                        {
                            // Matches by refId, so the response may list packages in any order;
                            // the Count check above only guards against a short list, not a
                            // missing id. refId must parse as an integer or int.Parse throws.
                            var packageResponse = response.Content.packages.FirstOrDefault(x => int.Parse(x.refId) == packageInfo.PackageIdentifier.PackageNumber);

                            // ShipResult is created only in this branch, yet the label step below
                            // writes to it, so a label for a package whose result was not set here
                            // relies on an earlier ShipResult.
                            packageInfo.ShipResult = new PackageShipResult();
                            packageInfo.ShipResult.TrackingNumber = packageResponse.trackingNumber;
                            packageInfo.ShipResult.ShipWeight = (decimal)packageResponse.weight.value;
                        }

                        if (response.Content.labels != null && response.Content.labels.Count > 0)
                        {
                            var labelResponse = response.Content.labels.FirstOrDefault(x => int.Parse(x.refId) == packageInfo.PackageIdentifier.PackageNumber);
                            if (labelResponse != null)
                            {
                                // RouteCode is shipment-wide, so with several labels the last
                                // matched label's sortId wins.
                                shipmentResults.MasterItem.RouteCode = labelResponse.sortId;
                                packageInfo.ShipResult.ReturnTrackingNumber = labelResponse.code;
                                
                                using (var docLib = new toolkit.DocumentLibrary())
                                {
                                    // The label comes back as base64 PDF data and is stored as an
                                    // image label keyed by the package identifiers and ship date.
                                    var label = Convert.FromBase64String(labelResponse.pdfData);
                                    docLib.SaveGroundOnContent(
                                        packageInfo.PackageIdentifier.SiteName,
                                        packageInfo.PackageIdentifier.OrderNumber,
                                        packageInfo.PackageIdentifier.ShipmentNumber,
                                        packageInfo.PackageIdentifier.PackageNumber,
                                        label,
                                        LabelType.Image,
                                        packageInfo.ShipDateTime.Date
                                    );
                                }
                            }
                        }

                        // Runs for every eligible package, whether or not the response held
                        // package or label data for it.
                        SavePackageShipInfo(shipmentResults, packageInfo, ParentShipment.ShipmentInfo.RequestedService.Item as SiteService);
                    }
                }
            }
            else
            {
                // A null response means the service call produced nothing, which is reported as an
                // initialization failure.
                throw new ServiceInitializationException();
            }            
        }

        /// <summary>
        /// Reports the whole shipment as one consolidated, per-pound, non-published entry under the
        /// master tracking number.
        /// </summary>
        protected override void DoConsolidationUpdate(toolkit.ShipmentResults shipmentResults, toolkit.ShipShipmentConsolidationInput consolidationResult)
        {
            consolidationResult.ConsolidateFlag = true;
            consolidationResult.ServiceFlag = true;
            consolidationResult.ShipServiceCode = shipmentResults.MasterItem.ShippingService;
            consolidationResult.TracNum = shipmentResults.MasterItem.MasterTrackingNumber;
            consolidationResult.MultiWeightFlag = true;
            consolidationResult.PublishedFlag = false;
            consolidationResult.PubRate = shipmentResults.MasterItem.GrandTotalPubRate;
            consolidationResult.NegRate = shipmentResults.MasterItem.GrandTotalNegRate;
            consolidationResult.ConsolidateType = toolkit.ShipShipmentConsolidationInput.ConsolidateRateType.PerPound;
        }

        protected override void DoRatesUpdate(toolkit.ShipmentResults shipmentResults)
        { }

        /// <summary>
        /// Returns an empty string when the requested service is not a SiteService.
        /// </summary>
        protected virtual string GetMethod()
        {
            var siteService = ParentShipment.ShipmentInfo.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return string.Empty;
            }

            return siteService.SiteServiceCode;
        }
    }
}

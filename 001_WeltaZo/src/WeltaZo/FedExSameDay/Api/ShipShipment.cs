/*
 * Books a shipment with the carrier and writes the outcome back into the shipment audit data and
 * into the shipment's packages. SetTotalRateAccessorialAmounts builds a request from the shipment
 * and sends it, and turns a failed or missing reply into an exception. On success it copies the
 * charge, zone, master tracking number, pickup and delivery estimates, per-package tracking and
 * weight, and label images into place, then registers each shipped package for consolidation.
 * SetConsolidatingFeesAccessorialAmount reads the grand totals and master tracking number that
 * this booking step stores, so its values only make sense after that step.
 */
using System;
using System.Linq;
using System.Net;
using WeltaZo.Carriers.Fsd;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.FedExSameDay.Api
{
    internal class ShipShipment : at.ShippingBindingDalsalorInformation
    {
        public ShipShipment(Core.Shipment shipment)
            : base(shipment)
        { }

        protected override void SetTotalRateAccessorialAmounts(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipShipmentBehavior behavior)
        {
            // The helper is keyed by site, carrier abbreviation and the requested site service
            // code. GetMethod returns an empty code when the requested service is not a
            // SiteService.
            var idsHelper = new at.ShippingService(Shipment.SiteName, Shipment.ShipmentInfo.SiteAccount.CarrierAbbreviation, GetMethod());
            var fdsshipping = new ceC.FsdShipRequestFactory(Shipment);
            var request = fdsshipping.BuildRequest();
            var service = new FsdWebServiceLayer();
            var response = service.ship(request);

            if (response != null)
            {
                // OK, Created and NoContent all count as success; any other status stops the
                // booking here.
                if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created
                    && response.StatusCode != HttpStatusCode.NoContent)
                {
                    // The error description is preferred, and the status message is the fallback
                    // when the description is null or empty.
                    if (!string.IsNullOrEmpty(response.ErrorDescription))
                    {
                        throw new FsdRuleException(response.ErrorDescription);
                    }

                    throw new FsdRuleException(response.StatusMessage);
                }

                // A success status with no body leaves shipmentResults untouched and registers no
                // packages.
                if (response.ResponseObject != null)
                {
                    // The published and negotiated totals both take the same charge amount, so
                    // later consumers see no discount between them.
                    shipmentResults.ShipResult.GrandTotalPubRate = response.ResponseObject.chargeAmount.amount;
                    shipmentResults.ShipResult.GrandTotalNegRate = response.ResponseObject.chargeAmount.amount;
                    // A missing or non-numeric zone leaves Zone 0 instead of failing the
                    // booking.
                    shipmentResults.ShipResult.Zone = App.Shipping.Support.ShipmentHelpers.ParseInt(response.ResponseObject.pricingZone).GetValueOrDefault();

                    // Retrieve pickup and delivery estimates
                    var specialServices = idsHelper;
                    // The pickup and delivery estimates go into the "Service Estimates" special
                    // service. If the site has no such service or it has no options, the estimates
                    // are dropped.
                    var estimatesSpecialService = specialServices.GetSpecialServiceByName("Service Estimates");
                    
                    if (estimatesSpecialService != null && estimatesSpecialService.SpecialServiceOptions != null)
                    {
                        // Only the first option set is filled in; parameter names are matched
                        // case-insensitively, with Value2 for pickup and Value3 for delivery.
                        var optionsList = estimatesSpecialService.SpecialServiceOptions.FirstOrDefault();
                        if (optionsList != null)
                        {
                            var pickupParameter = optionsList.SpecialServiceParameters.FirstOrDefault(x => string.Compare(x.Name, "Value2", true) == 0);
                            if (pickupParameter != null)
                            {
                                // The estimate arrives as a Unix time value, is converted to a
                                // date and time, and is stored as text.
                                pickupParameter.Value = WeltaZo.Utility.UnixTime.FromUnixTime(response.ResponseObject.estPickupTime).ToString();
                            }

                            var deliveryParameter = optionsList.SpecialServiceParameters.FirstOrDefault(x => string.Compare(x.Name, "Value3", true) == 0);
                            if (deliveryParameter != null)
                            {
                                deliveryParameter.Value = WeltaZo.Utility.UnixTime.FromUnixTime(response.ResponseObject.estDeliveryTime).ToString();
                            }

                            // Moving the service onto the shipment happens only when an option set
                            // exists, even if neither parameter was found.
                            Shipment.MoveSpecialServiceToShipment(estimatesSpecialService);
                        }
                    }
                    
                    shipmentResults.ShipResult.MasterTrackingNumber = response.ResponseObject.trackingNumber;

                    // Only packages in Shipped status get results; packages in any other status
                    // keep whatever ShipResult they already had.
                    foreach (var packageInfo in Shipment.ShipmentInfo.Packages.Where(x => x.Status == PackageStatus.Shipped))
                    {
                        // The count check uses the package number as an upper bound. For example,
                        // with 2 packages in the reply, package number 3 skips this block.
                        if (response.ResponseObject.packages != null
                            && response.ResponseObject.packages.Count >= packageInfo.PackageIdentifier.PackageNumber)
                        {
                            // Reply packages are matched by refId parsed as an integer, so a
                            // non-numeric refId throws FormatException.
                            var packageResponse = response.ResponseObject.packages.FirstOrDefault(x => int.Parse(x.refId) == packageInfo.PackageIdentifier.PackageNumber);

                            // A fresh PackageShipResult replaces any earlier result for this
                            // package.
                            packageInfo.ShipResult = new PackageShipResult();
                            packageInfo.ShipResult.TrackingNumber = packageResponse.trackingNumber;
                            packageInfo.ShipResult.ShipWeight = (decimal)packageResponse.weight.value;
                        }

                        if (response.ResponseObject.labels != null && response.ResponseObject.labels.Count > 0)
                        {
                            var labelResponse = response.ResponseObject.labels.FirstOrDefault(x => int.Parse(x.refId) == packageInfo.PackageIdentifier.PackageNumber);
                            if (labelResponse != null)
                            {
                                // RouteCode is shipment-wide but set per matched label, so with
                                // several labels the last shipped package's sortId wins.
                                shipmentResults.ShipResult.RouteCode = labelResponse.sortId;
                                packageInfo.ShipResult.ReturnTrackingNumber = labelResponse.code;
                                
                                using (var docLib = new zq.ShippingDocumentTBL())
                                {
                                    // The label arrives as Base64 text and is decoded to bytes;
                                    // malformed Base64 throws FormatException. It is stored as an
                                    // image keyed by site, order, shipment and package number,
                                    // using only the date part of the ship time.
                                    var label = Convert.FromBase64String(labelResponse.pdfData);
                                    docLib.SaveDocument(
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

                        // Passes null as the service when the requested service is not a
                        // SiteService.
                        DoRegisterConsolidation(shipmentResults, packageInfo, Shipment.ShipmentInfo.RequestedService.Item as SiteService);
                    }
                }
            }
            else
            {
                throw new FsdEmptyResponseException();
            }            
        }

        protected override void SetConsolidatingFeesAccessorialAmount(WeltaZo.Integration.ShipmentAuditData shipmentResults, at.ConsolidationResult consolidationResult)
        {
            // Marks the shipment as one consolidated success tracked by the master number only,
            // rated per pound at the totals already stored.
            consolidationResult.IsConsolidated = true;
            consolidationResult.IsSuccessful = true;
            consolidationResult.SiteService = shipmentResults.ShipResult.ShippingService;
            consolidationResult.MasterTrackingNumber = shipmentResults.ShipResult.MasterTrackingNumber;
            consolidationResult.ApplyMasterTracking = true;
            consolidationResult.ApplyPackageTracking = false;
            consolidationResult.ShipPubRate = shipmentResults.ShipResult.GrandTotalPubRate;
            consolidationResult.ShipNegRate = shipmentResults.ShipResult.GrandTotalNegRate;
            consolidationResult.RateType = at.ConsolidationResult.ConsolidateRateType.PerPound;
        }

        /// <summary>
        /// Left empty, so this carrier makes no accounting price adjustment.
        /// </summary>
        protected override void DoAdjustAccountingPrices(WeltaZo.Integration.ShipmentAuditData shipmentResults)
        { }

        protected virtual string GetMethod()
        {
            var siteService = Shipment.ShipmentInfo.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return string.Empty;
            }

            return siteService.SiteServiceCode;
        }
    }
}

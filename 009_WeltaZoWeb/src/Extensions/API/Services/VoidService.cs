/*
 * Voids shipped packages or whole shipments through the shipping service, which is obtained
 * through shipProxy under the key "ApiVoid". One DoVoid overload starts from a tracking number
 * alone: it looks up the stored package row to get the site, order, shipment and package numbers,
 * and raises ValidationException or NotFoundException for bad input or a failed lookup. The other
 * overload takes a shipment void request, validates it and its site name, and voids by site, order
 * and shipment number. Both report a null or failed service result through
 * HandleActionNotCompletedResponse and echo the identifiers they used.
 */
using System;

using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Web.Extensions.API.Requests;
using WeltaZo.Web.Extensions.API.Responses;

using DSPlugins = WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Extensions.API.Exceptions;
using System.Linq;
using WeltaZo.Plugins.Helpers;
using VoidShipmentRequest = WeltaZo.Web.Extensions.API.Requests.VoidShipmentRequest;
using DSVoidShipmentRequest = WeltaZo.Integration.DataObjects.Shipping.VoidShipmentRequest;

namespace WeltaZo.Web.Extensions.API.Services
{
    public class VoidService : BaseService
    {
        /// <summary>
        /// Execute validations, calls the shipping service to void the package matching the tracking number.
        /// </summary>
        /// <returns>VoidPackageResponse</returns>
        /// <exception cref="ValidationException"></exception>
        /// <exception cref="NotFoundException"></exception>
        internal static VoidPackageResponse DoVoid(string trackingNumber)
        {
            // Checked before the lookup, so empty or whitespace input gets a validation error
            // rather than a not-found one.
            if (string.IsNullOrWhiteSpace(trackingNumber))
            {
                throw new ValidationException(
                    new ErrorResponse
                    {
                        Message = "Tracking number is required."
                    });
            }

            // Only the first matching row is used; a null result or zero rows means no stored
            // package has this tracking number.
            var packageData = GetDataFromTrackingNumber(trackingNumber);
            if (packageData == null || packageData.Rows.Count == 0)
            {
                throw new NotFoundException(
                    new ErrorResponse
                    {
                        Message = $"No package found matching the tracking number {trackingNumber}."
                    });
            }

            // The identifier is built from the stored row, not from the caller. If
            // GetOptionalNumber yields null for the package number, 1 is used.
            var voidPackageRequest = new VoidPackageRequest
            {
                PackageIdentifier = new PackageIdentifier
                {
                    SiteName = packageData.Rows[0]["SiteName"].ToString(),
                    OrderNumber = packageData.Rows[0]["OrderNumber"].ToString(),
                    ShipmentNumber = packageData.Rows[0]["ShipmentNumber"].ToString(),
                    PackageNumber = packageData.Rows[0]["PackageNumber"].ToString().GetOptionalNumber() ?? 1
                }
            };

            var dsShippingResponse = shipProxy.GetOrAdd("ApiVoid", new System.Lazy<IShippingService>(() => ServiceLocator.GetShippingService())).Value.VoidPackage(voidPackageRequest);

            // This overload has no transaction id, so null is passed with each failure.
            if (dsShippingResponse == null)
                HandleActionNotCompletedResponse(MessagesNullResponseFromServer, null);

            if (!dsShippingResponse.Result)
                HandleActionNotCompletedResponse(dsShippingResponse.Messages.Last().Description.ToString(), null);

            // The identifiers come from the stored row, so the caller learns which order and
            // shipment the tracking number belonged to. Message is empty on success; otherwise it
            // is the last message's description, or empty when there are no messages or that
            // description is null.
            return new VoidPackageResponse
            {
                Success = dsShippingResponse.Result,
                Message = dsShippingResponse.Result ?
                          "" :
                          (
                            dsShippingResponse.Messages != null &&
                            dsShippingResponse.Messages.Last().Description != null ?
                            dsShippingResponse.Messages.Last().Description :
                            ""
                          ),
                TrackingNumber = trackingNumber,
                PackageNumber = voidPackageRequest.PackageIdentifier.PackageNumber.ToString(),
                ShipmentNumber = voidPackageRequest.PackageIdentifier.ShipmentNumber,
                OrderNumber = voidPackageRequest.PackageIdentifier.OrderNumber,
                SiteName = voidPackageRequest.PackageIdentifier.SiteName
            };
        }

        /// <summary>
        /// Execute validations, calls the shipping service to void the requested shipment.
        /// </summary>
        /// <param name="voidRequest">Request from API</param>
        /// <returns>VoidResponse</returns>
        public static VoidResponse DoVoid(VoidShipmentRequest voidRequest)
        {
            // Validation and the site name check come before the request is built, because
            // SiteName is copied straight into the identifier.
            ValidateRequest(voidRequest);

            if (SiteNameIsNotValid(voidRequest.SiteName))
                HandleActionNotCompletedResponse("Site name is not valid", voidRequest.TransactionId);

            // The void targets the shipment identified by site, order and shipment number, with no
            // package number set.
            var voidShipmentRequest = new DSVoidShipmentRequest
            {
                ShipmentIdentifier = new ShipmentIdentifier { SiteName = voidRequest.SiteName, OrderNumber = voidRequest.OrderNumber, ShipmentNumber = voidRequest.ShipmentNumber },
            };

            // Uses the same "ApiVoid" key as the tracking number overload.
            var dsShippingResponse = shipProxy.GetOrAdd("ApiVoid", new Lazy<IShippingService>(() => ServiceLocator.GetShippingService())).Value.VoidShipment(voidShipmentRequest);

            if (dsShippingResponse == null)
                HandleActionNotCompletedResponse(MessagesNullResponseFromServer, voidRequest.TransactionId);

            if (!dsShippingResponse.Result)
                HandleActionNotCompletedResponse(dsShippingResponse.Messages.Last().Description.ToString(), voidRequest.TransactionId);

            // The identifiers and the transaction id are echoed from the request rather than read
            // back from the service.
            return new VoidResponse()
            {
                Success = dsShippingResponse.Result,
                Message = dsShippingResponse.Result ?
                          "" :
                          (
                            dsShippingResponse.Messages != null &&
                            dsShippingResponse.Messages.Last().Description != null ?
                            dsShippingResponse.Messages.Last().Description :
                            ""
                          ),
                SiteName = voidRequest.SiteName,
                OrderNumber = voidRequest.OrderNumber,
                ShipmentNumber = voidRequest.ShipmentNumber,
                TransactionId = voidRequest.TransactionId
            };
        }
    }
}

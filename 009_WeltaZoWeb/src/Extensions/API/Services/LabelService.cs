/*
 * Fetches a shipping label either by tracking number or by an explicit site/order/shipment/package
 * request. Both paths build a GetPackageLabelRequest and pass it to one shared method, which calls
 * the shipping service and maps the reply into a LabelResponse. The tracking-number path first
 * resolves the package through the base class's stored-procedure lookup, while the request path
 * validates its input first. A failed lookup or a missing label raises NotFoundException.
 */
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Extensions.API.Exceptions;
using WeltaZo.Web.Extensions.API.Responses;
using System;
using System.Collections.Concurrent;
using System.Data;

namespace WeltaZo.Web.Extensions.API.Services
{
    public class LabelService : BaseService
    {
        /// <summary>
        /// labelType "PDF" in any case selects a zipped PDF. Every other value, including the
        /// default, yields a ZPL string.
        /// </summary>
        internal static LabelResponse Get(string trackingNumber, string labelType = "ZPL")
        {
            if (string.IsNullOrWhiteSpace(trackingNumber))
            {
                throw new ValidationException(new ErrorResponse() { Message = "Tracking number is required." });
            }

            DataTable dt = GetDataFromTrackingNumber(trackingNumber);

            // A null table (no result set) and an empty table both mean no match.
            if (dt == null || dt.Rows.Count == 0)
            {
                throw new NotFoundException(new ErrorResponse() { Message = "No labels found matching the tracking number " + trackingNumber + "." });
            }

            // Only the first row is used when several match. A PackageNumber with no numeric value
            // falls back to package 1.
            GetPackageLabelRequest request = new GetPackageLabelRequest
            {
                LabelType = labelType.Equals("PDF", StringComparison.InvariantCultureIgnoreCase)
                    ? LabelType.PdfZip
                    : LabelType.ZplString,
                PackageIdentifier = new PackageIdentifier
                {
                    SiteName = dt.Rows[0]["SiteName"].ToString(),
                    OrderNumber = dt.Rows[0]["OrderNumber"].ToString(),
                    ShipmentNumber = dt.Rows[0]["ShipmentNumber"].ToString(),
                    PackageNumber = StringsAndNumbers.GetOptionalNumber(dt.Rows[0]["PackageNumber"].ToString()).GetValueOrDefault(1)
                }
            };

            return CommonGetLabel(request);
        }

        internal static LabelResponse Get(Requests.LabelRequest inputLabelRequest)
        {
            // Throws ValidationException before any service call if the request is null or breaks
            // its rules.
            ValidateRequest(inputLabelRequest);

            // As with the tracking-number path, a package number that yields no numeric value
            // defaults to 1.
            GetPackageLabelRequest request = new GetPackageLabelRequest
            {
                LabelType = inputLabelRequest.LabelAsPdf
                    ? LabelType.PdfZip
                    : LabelType.ZplString,
                PackageIdentifier = new PackageIdentifier
                {
                    SiteName = inputLabelRequest.SiteName,
                    OrderNumber = inputLabelRequest.OrderNumber,
                    ShipmentNumber = inputLabelRequest.ShipmentNumber,
                    PackageNumber = StringsAndNumbers.GetOptionalNumber(inputLabelRequest.PackageNumber).GetValueOrDefault(1)
                }
            };

            return CommonGetLabel(request);
        }

        private static LabelResponse CommonGetLabel(
            GetPackageLabelRequest request,
            string transactionId = null)
        {
            // A new Lazy is created on every call, but only the first one stored under "ApiLabel"
            // is kept. The shipping service is therefore resolved once and shared across requests.
            Lazy<IShippingService> LazyShipping = new Lazy<IShippingService>(() => ServiceLocator.GetShippingService());

            var packageLabel = shipProxy.GetOrAdd("ApiLabel", LazyShipping).Value.GetPackageLabel(request);

            // A null reply and a reply without a PackageLabel both become NotFound, with the
            // requested identifiers echoed in the message.
            if (packageLabel == null || packageLabel.PackageLabel == null)
            {
                throw new NotFoundException(new ErrorResponse()
                {
                    Message = "No labels found for SiteName: " + request.PackageIdentifier.SiteName +
                              ", OrderNumber: " + $"{request.PackageIdentifier.OrderNumber}, ShipmentNumber: {request.PackageIdentifier.ShipmentNumber}, PackageNumber: {request.PackageIdentifier.PackageNumber} "
                });
            }

            // Identifiers come from the service's label, not from the request. TransactionId stays
            // null because neither Get overload passes one.
            return new LabelResponse
            {
                PackageNumber = packageLabel.PackageLabel.PackageIdentifier.PackageNumber,
                OrderNumber = packageLabel.PackageLabel.PackageIdentifier.OrderNumber,
                ShipmentNumber = packageLabel.PackageLabel.PackageIdentifier.ShipmentNumber,
                TrackingNumber = packageLabel.PackageLabel.Package.ShipResult.TrackingNumber,
                Label = new Label
                {
                    EncodedLabel = packageLabel.PackageLabel.Label,
                    Type = packageLabel.PackageLabel.LabelType.ToString()
                },
                Success = true,
                TransactionId = transactionId
            };
        }
    }
}

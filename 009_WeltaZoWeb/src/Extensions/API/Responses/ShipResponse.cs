using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.API.Responses
{
    public class ShipResponse : BaseResponse
    {
        /// <summary>
        /// Site name of the shipment.
        /// </summary>
        public string SiteName { get; set; }

        /// <summary>
        /// Order number of the shipment.
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        /// Shipment unique identification number.
        /// </summary>
        public string ShipmentNumber { get; set; }

        /// <summary>
        /// Total number of packages.
        /// </summary>
        public int TotalPackages { get; set; }

        /// <summary>
        /// Short carrier code; CarrierName is looked up from it.
        /// </summary>
        public string CarrierAbbreviation { get; set; }

        /// <summary>
        /// Carrier name returned
        /// </summary>
        public string CarrierName { get; set; }

        /// <summary>
        /// Is the service requested, as provided in the request.
        /// </summary>
        public string RequestedService { get; set; }

        /// <summary>
        /// Is the ship service returned.
        /// </summary>
        public string ActualService { get; set; }

        /// <summary>
        /// Name of the service.
        /// </summary>
        public string ActualServiceName { get; set; }

        /// <summary>
        /// Sum of the Packages ship weights.
        /// </summary>
        public decimal ShipmentTotalShipWeight { get; set; }

        /// <summary>
        /// Sum of the Package actual weights.
        /// </summary>
        public decimal ShipmentTotalActualWeight { get; set; }

        /// <summary>
        /// Sum of total rate.
        /// </summary>
        public decimal ShipmentTotalAmountPub { get; set; }

        /// <summary>
        /// Sum of total rate.
        /// </summary>
        public decimal ShipmentTotalAmountNeg { get; set; }

        public string ShipToReference { get; set; }

        public string ReferenceS1 { get; set; }

        public string ReferenceS2 { get; set; }

        public string ReferenceS3 { get; set; }

        public string ReferenceS4 { get; set; }

        public string BillingAccountNumber { get; set; }

        public string BillingType { get; set; }

        /// <summary>
        /// Ship date of the first package.
        /// </summary>
        public DateTime ShipDateTime { get; set; }

        /// <summary>
        /// Date(yyyy-MM-dd) portion of ShipDateTime.
        /// </summary>
        public string ShipDateYearMonthDay { get; set; }

        /// <summary>
        /// Time(HH:mm) portion of ShipDateTime.
        /// </summary>
        public string ShipDateHourMinute { get; set; }

        /// <summary>
        /// Ship to address of the shipment.
        /// </summary>
        public ShippingPartyResponse ShipTo { get; set; }

        /// <summary>
        /// Tracking Number returned and other package details.
        /// </summary>
        public List<ResponsePackage> Packages { get; set; }
    }

    public class ResponsePackage
    {
        /// <summary>
        /// Package Number returned.
        /// </summary>
        public int PackageNumber { get; set; }

        public string TrackingNumber { get; set; }

        /// <summary>
        /// Return tracking number from the carrier result, if any.
        /// </summary>
        public string AlTrackingNumber { get; set; }

        /// <summary>
        /// Package weight.
        /// </summary>
        public decimal ShipWeight { get; set; }

        /// <summary>
        /// Ship date of the package as Unix timestamp, in Milliseconds.
        /// </summary>
        public Int64 ShipTimestamp { get; set; }

        public decimal PubRate { get; set; }

        public decimal NegRate { get; set; }

        public string ReferenceP1 { get; set; }

        public string ReferenceP2 { get; set; }

        /// <summary>
        /// Package height.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Package width.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Package length.
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// Encoded package label and label type returned.
        /// </summary>
        public Label Label { get; set; }
    }
}

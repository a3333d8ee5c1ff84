/*
 * Ship result with shipment totals, references, billing and ship date, plus a list of Package
 * entries for the shipped packages. The ship date appears both as ShipDateTime and as two text
 * fields, ShipDateYearMonthDay and ShipDateHourMinute.
 */
using System;
using System.Collections.Generic;

namespace WeltaZo.Web.Extensions.RpgActionServices.Responses.Ship
{
    /// <summary>
    /// Per-package result with tracking numbers, ship weight, rates, references and dimensions,
    /// identified by PackageNumber.
    /// </summary>
    public class Package
    {
        public int PackageNumber { get; set; }

        public string TrackingNumber { get; set; }

        public string AlTrackingNumber { get; set; }

        public decimal ShipWeight { get; set; }

        public long ShipTimestamp { get; set; }

        public decimal PubRate { get; set; }

        public decimal NegRate { get; set; }

        public string ReferenceP1 { get; set; }

        public string ReferenceP2 { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }

        public int Length { get; set; }
    }

    public class RpgShipResponse : BaseResponse
    {
        public string SiteName { get; set; }

        public string OrderNumber { get; set; }

        public string ShipmentNumber { get; set; }

        public int TotalPackages { get; set; }

        public string CarrierAbbreviation { get; set; }

        public string CarrierName { get; set; }

        public string RequestedService { get; set; }

        public string ActualService { get; set; }

        public string ActualServiceName { get; set; }

        /// <summary>
        /// Ship weight and actual weight are kept as separate totals, just as each package reports
        /// its own ShipWeight.
        /// </summary>
        public decimal ShipmentTotalShipWeight { get; set; }

        public decimal ShipmentTotalActualWeight { get; set; }

        /// <summary>
        /// Two shipment totals, parallel to the per-package PubRate and NegRate fields.
        /// </summary>
        public decimal ShipmentTotalAmountPub { get; set; }

        public decimal ShipmentTotalAmountNeg { get; set; }

        public string ShipToReference { get; set; }

        public string ReferenceS1 { get; set; }

        public string ReferenceS2 { get; set; }

        public string ReferenceS3 { get; set; }

        public string ReferenceS4 { get; set; }

        public string BillingAccountNumber { get; set; }

        public string BillingType { get; set; }

        public DateTime ShipDateTime { get; set; }

        public string ShipDateYearMonthDay { get; set; }

        public string ShipDateHourMinute { get; set; }

        public ShipTo ShipTo { get; set; }

        public List<Package> Packages { get; set; }

    }
}

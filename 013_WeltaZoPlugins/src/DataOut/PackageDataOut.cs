/*
 * Flat, settable record of one package's shipping data, filled by DataOutMapper.MapPackage.
 * Status, BillingType and ShipDateTime keep private backing fields so that a reader never sees an
 * empty or unset value: SHIP, Prepaid or the current time stand in. Derived read-only properties
 * give single-character codes and formatted date and time strings built from those values, along
 * with fixed zero and empty values.
 */
using System;
using System.Linq;

namespace WeltaZo.Plugins.DataOut
{
    public class PackageDataOut
    {
        /// <summary>
        /// Stays null until ShipDateTime is assigned; the getter uses that to tell an unset date
        /// apart.
        /// </summary>
        private DateTime? shipDateTimeField;

        private string currentStatus;

        private string billingTypeField;

        public string SiteName { get; set; }

        public string OrderNumber { get; set; }

        public string ShipmentNumber { get; set; }

        public int PackageNumber { get; set; }

        public int TotalPackages { get; set; }

        public string CarrierAbbreviation { get; set; }

        public string CarrierName { get; set; }

        public string RequestedService { get; set; }

        public string ActualService { get; set; }

        public string ActualServiceName { get; set; }

        public string SiteService { get; set; }

        public string SiteServiceName { get; set; }

        public string TrackingNumber { get; set; }

        public decimal ActualWeight { get; set; }

        public decimal ShipWeight { get; set; }

        public decimal PackageTotalAmountPub { get; set; }

        public decimal PackageTotalAmountNeg { get; set; }

        public decimal FreightOutAmountPub { get; set; }

        public decimal FreightOutAmountNeg { get; set; }

        public string FromCompany { get; set; }

        public string ShipToReference { get; set; }

        public string InternalShipmentNumber { get; set; }

        public string ProductCode { get; set; }

        public string ReferenceS1 { get; set; }

        public string ReferenceS2 { get; set; }

        public string ReferenceS3 { get; set; }

        public string ReferenceS4 { get; set; }

        public string ReferenceP1 { get; set; }

        public string ReferenceP2 { get; set; }

        public string Picker { get; set; }

        public string Packer { get; set; }

        public string Shipper { get; set; }

        public int Zone { get; set; }

        public string ShipToZip { get; set; }

        public string ShipToCountryIso2 { get; set; }

        /// <summary>
        /// Always 0, whatever the object holds.
        /// </summary>
        public int ZeroInt
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Always 0m.
        /// </summary>
        public decimal ZeroDecimal
        {
            get
            {
                return 0m;
            }
        }

        /// <summary>
        /// Always the empty string, despite its name.
        /// </summary>
        public string ZeroLength
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A null or empty stored value reads back as "SHIP", so StatusChar always has a first
        /// character to take.
        /// </summary>
        public string Status
        {
            get
            {
                if (!string.IsNullOrEmpty(this.currentStatus))
                {
                    return this.currentStatus;
                }

                return "SHIP";
            }
            set
            {
                this.currentStatus = value;
            }
        }

        /// <summary>
        /// First character of Status; for example "HOLD" gives 'H' and an unset status gives 'S'. A
        /// status that is all whitespace is returned as is, so this takes its first space.
        /// </summary>
        public char StatusChar
        {
            get
            {
                return this.Status.First();
            }
        }

        public string AccountNumber { get; set; }

        public string AccountName { get; set; }

        public string BillingAccountName { get; set; }

        public string BillingAccountNumber { get; set; }

        /// <summary>
        /// A null or empty stored value reads back as "Prepaid". MapPackage always assigns the
        /// result of ToString on the source billing type.
        /// </summary>
        public string BillingType
        {
            get
            {
                if (string.IsNullOrEmpty(this.billingTypeField))
                {
                    return "Prepaid";
                }

                return this.billingTypeField;
            }
            set
            {
                this.billingTypeField = value;
            }
        }

        /// <summary>
        /// First character of BillingType, so 'P' when unset.
        /// </summary>
        public char BillingTypeChar
        {
            get
            {
                return this.BillingType.First();
            }
        }

        /// <summary>
        /// When never assigned, each read returns DateTime.Now afresh, so two reads of an unset
        /// object can differ, including in the derived date and time strings.
        /// </summary>
        public DateTime ShipDateTime
        {
            get
            {
                return this.shipDateTimeField ?? DateTime.Now;
            }
            set
            {
                this.shipDateTimeField = value;
            }
        }

        /// <summary>
        /// Four-digit year, two-digit month and day, joined by hyphens.
        /// </summary>
        public string ShipDateYearMonthDay
        {
            get
            {
                return this.ShipDateTime.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// 24-hour hour and minute. In a custom format the colon is the culture's time separator.
        /// </summary>
        public string ShipDateHourMinute
        {
            get
            {
                return this.ShipDateTime.ToString("HH:mm");
            }
        }

        public int Height { get; set; }

        public int Width { get; set; }

        public int Length { get; set; }
    }
}

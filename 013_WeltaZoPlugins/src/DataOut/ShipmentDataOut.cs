/*
 * Holds the outcome of a shipment for output: identifiers, carrier and service, tracking numbers,
 * weights and charges, references, billing, and ship-to details. Most members are plain
 * properties. A few computed ones supply fallbacks and formatted forms: Status defaults to "SHIP",
 * BillingType to "Prepaid", and the ship time to the current clock when unset. Three read-only
 * members always return zero or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Plugins.DataOut
{
	public class ShipmentDataOut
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
		public string SiteService { get; set; }
		public string SiteServiceName { get; set; }
		public string FirstTrackingNumber { get; set; }
		public string LastTrackingNumber { get; set; }
		public IEnumerable<string> TrackingNumbers { get; set; }
		public string MasterTrackingNumber { get; set; }
		public decimal ShipmentTotalShipWeight { get; set; }
		public decimal ShipmentTotalActualWeight { get; set; }
		public decimal FreightOutAmountPub { get; set; }
		public decimal FreightOutAmountNeg { get; set; }
		public decimal ShipmentTotalAmountPub { get; set; }
		public decimal ShipmentTotalAmountNeg { get; set; }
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
		/// These three have no setter and always return 0, zero and string.Empty.
		/// </summary>
		public int ZeroInt { get { return 0; } }
		public decimal ZeroDecimal { get { return decimal.Zero; } }
		public string ZeroLength { get { return string.Empty; } }

		private string currentStatus;
		public string Status
		{
			// Null or empty reads back as "SHIP", so setting "" restores the default.
			get { return !string.IsNullOrEmpty(currentStatus) ? currentStatus : "SHIP"; }
			set { currentStatus = value; }
		}

		/// <summary>
		/// Safe from an empty string because Status never is; for example, the default "SHIP" gives
		/// 'S'.
		/// </summary>
		public char StatusChar { get { return Status.First(); } }

		public string AccountNumber { get; set; }
		public string AccountName { get; set; }
		public string BillingAccountName { get; set; }
		public string BillingAccountNumber { get; set; }

		private string billingTypeField;
		public string BillingType
		{
			// Null or empty reads back as "Prepaid", which makes BillingTypeChar 'P'.
			get { return string.IsNullOrEmpty(billingTypeField) ? "Prepaid" : billingTypeField; }
			set { billingTypeField = value; }
		}

		public char BillingTypeChar { get { return BillingType.First(); } }

		private DateTime? shipDateTimeField;
		public DateTime ShipDateTime
		{
			// When unset, each read takes a fresh DateTime.Now, so the two formatted properties
			// below come from separate clock readings.
			get { return shipDateTimeField ?? DateTime.Now; }
			set { shipDateTimeField = value; }
		}

		public string ShipDateYearMonthDay { get { return ShipDateTime.ToString("yyyy-MM-dd"); } }
		/// <summary>
		/// 24-hour clock; for example, 2:05 PM becomes "14:05".
		/// </summary>
		public string ShipDateHourMinute { get { return ShipDateTime.ToString("HH:mm"); } }

		public string ShipToCompany { get; set; }
		public string ShipToContact { get; set; }
		public string ShipToAddress1 { get; set; }
		public string ShipToAddress2 { get; set; }
		public string ShipToCity { get; set; }
		public string ShipToState { get; set; }
		public string ShipToPhone { get; set; }
		public string ShipToEmail { get; set; }
	}
}

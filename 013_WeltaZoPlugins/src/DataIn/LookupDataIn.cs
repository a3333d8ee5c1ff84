/*
 * Defines the input that plugins work with during lookup. LookupDataIn carries shipment, address,
 * billing, package, note and export fields, with numbers, dates and flags nullable so that unset
 * values can be told apart from supplied ones. DataLookupAttribute marks the site, order, shipment
 * and reference key properties. DataInMapper.Create copies those keys and the Passthrough P3–P8
 * values from the record and leaves the rest null; Map writes everything back. LineItem and
 * ExtraElement hold per-line commodity data and key/value extras.
 */
using System;
using System.Collections.Generic;

namespace WeltaZo.Plugins.DataIn
{
	/// <summary>
	/// A marker with no data, allowed on properties only.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DataLookupAttribute : Attribute { }

	/// <summary>
	/// For each string, Map treats null or empty as "keep the record's value".
	/// </summary>
	public class LookupDataIn
	{
		public LookupDataIn() { }
		[DataLookup]
		public string SiteName { get; set; }
		[DataLookup]
		public string OrderNumber { get; set; }
		[DataLookup]
		public string ShipmentNumber { get; set; }
		public string ShipToCustomer { get; set; }
		public string ShipToCompany { get; set; }
		public string ShipToContact { get; set; }
		public string ShipToAddress1 { get; set; }
		public string ShipToAddress2 { get; set; }
		public string ShipToAddress3 { get; set; }
		public string ShipToCity { get; set; }
		public string ShipToState { get; set; }
		public string ShipToZip { get; set; }
		public string ShipToCountry { get; set; }
		public string ShipToPhone { get; set; }
		public string ShipToReference { get; set; }
		public string ShipToEmailAddress { get; set; }
		public string RequestedService { get; set; }
		public string CustomerPreference { get; set; }
		/// <summary>
		/// ShipDate goes back to the record as a short date string; InhandDate is copied as a
		/// DateTime. Each is written only when set.
		/// </summary>
		public DateTime? ShipDate { get; set; }
		public DateTime? InhandDate { get; set; }
		/// <summary>
		/// Null means keep the record's value, while 0 is a real value that replaces it.
		/// </summary>
		public int? TotalPackages { get; set; }
		public decimal? PackageWeight { get; set; }
		public string PackageDimensions { get; set; }
		public int? Height { get; set; }
		public int? Width { get; set; }
		public int? Length { get; set; }
		public decimal? DeclaredValue { get; set; }
		/// <summary>
		/// Only true has an effect on the record; false cannot clear a flag it already holds.
		/// </summary>
		public bool? IsResidential { get; set; }
		public bool? IsPoBox { get; set; }
		/// <summary>
		/// Map folds these three flags into one signature option, with adult winning over direct
		/// and direct over plain.
		/// </summary>
		public bool? IsSignatureRequied { get; set; }
		public bool? IsDirectSignatureRequied { get; set; }
		public bool? IsAdultSignatureRequied { get; set; }
		public string FromCompany { get; set; }
		public string FromContact { get; set; }
		public string FromAddress1 { get; set; }
		public string FromAddress2 { get; set; }
		public string FromCity { get; set; }
		public string FromState { get; set; }
		public string FromZip { get; set; }
		public string FromReference { get; set; }
		public string FromEmailAddress { get; set; }
		public string FromPhone { get; set; }
		[DataLookup]
		public string InternalShipmentNumber { get; set; }
		[DataLookup]
		public string ProductCode { get; set; }
		[DataLookup]
		public string ReferenceS1 { get; set; }
		[DataLookup]
		public string ReferenceS2 { get; set; }
		[DataLookup]
		public string ReferenceS3 { get; set; }
		[DataLookup]
		public string ReferenceS4 { get; set; }
		[DataLookup]
		public string ReferenceP1 { get; set; }
		[DataLookup]
		public string ReferenceP2 { get; set; }
		/// <summary>
		/// These carry the record's ReferenceP3–P8 out through Create and back through Map. They
		/// are not marked DataLookup.
		/// </summary>
		public string PassthroughReferenceP3 { get; set; }
		public string PassthroughReferenceP4 { get; set; }
		public string PassthroughReferenceP5 { get; set; }
		public string PassthroughReferenceP6 { get; set; }
		public string PassthroughReferenceP7 { get; set; }
		public string PassthroughReferenceP8 { get; set; }
		public string Picker { get; set; }
		public string Packer { get; set; }
		public string Shipper { get; set; }
		/// <summary>
		/// A note is created only when its message is non-empty; a missing title becomes "Order".
		/// </summary>
		public string InformationNoteTitle { get; set; }
		public string InformationNoteMessage { get; set; }
		public string WarningNoteTitle { get; set; }
		public string WarningNoteMessage { get; set; }
		/// <summary>
		/// Map reads only the first letter: T, R, C or P, in any case.
		/// </summary>
		public string BillingType { get; set; }
		public string BillingAccount { get; set; }
		public string BillToCompany { get; set; }
		public string BillToContact { get; set; }
		public string BillToCustomer { get; set; }
		public string BillToAddress1 { get; set; }
		public string BillToAddress2 { get; set; }
		public string BillToAddress3 { get; set; }
		public string BillToCity { get; set; }
		public string BillToState { get; set; }
		public string BillToZip { get; set; }
		public string BillToCountry { get; set; }
		public string BillToPhone { get; set; }
		public string InternationalReasonForExport { get; set; }
		public string InternationalDescriptionOfGoods { get; set; }
		/// <summary>
		/// Left null, it stays null in a merged ExportInfo unless the record already has a value.
		/// </summary>
		public bool? InternationalDocumentsOnly { get; set; }
		public string CommodityNameOrPartNumber { get; set; }
		public string CommodityDescription { get; set; }
		public int? CommodityQuantity { get; set; }
		public decimal? CommodityValue { get; set; }
		public decimal? CommodityWeight { get; set; }
		public string CommodityHarmonizeCode { get; set; }
		public string CommodityCountryOfManufacture { get; set; }
		public IEnumerable<LineItem> LineItems { get; set; }
		public List<ExtraElement> ExtraElements { get; set; }
	}
	
	/// <summary>
	/// Its numeric fields are not nullable, so unset quantities, weights and values read as 0.
	/// </summary>
	public class LineItem
	{
		public string SalesOrderNumber { get; set; }
		public string PartNumber { get; set; }
		public long InvoiceLineNumber { get; set; }
		public string CommodityDesc { get; set; }
		public int CommodityQuantity { get; set; }
		public int SalesOrderQuantity { get; set; }
		public string CommodityUOM { get; set; }
		public decimal CommodityWeight { get; set; }
		public decimal CommodityValue { get; set; }
		public string CommodityCurrencyType { get; set; }
		public string CommodityCountryOfManufacture { get; set; }
		public string HarmonizedCode { get; set; }
		public string ECCN { get; set; }
		public string MarksAndNumbers { get; set; }
		public string CommodityRemarks { get; set; }
	}

	/// <summary>
	/// A free-form entry with a key, a description and a value.
	/// </summary>
	public class ExtraElement
	{
		public string ElementKey { get; set; }
		public string ElementDesc { get; set; }
		public string ElementValue { get; set; }
	}

}

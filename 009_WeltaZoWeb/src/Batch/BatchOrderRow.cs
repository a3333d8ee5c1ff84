/*
 * Describes one batch order row for Json.NET, with every JSON key spelled exactly as its property.
 * Every value is held as a string, including numbers, dates and flags. A row covers batch and
 * order identifiers, assigned and requested service, ship-to, from and bill-to addresses, package
 * size and weight, billing, international export and commodity details, dry ice and reference
 * fields. Since nothing is typed, text from the JSON is kept as it arrives, and no field is
 * checked or converted here.
 */
using Newtonsoft.Json;

namespace WeltaZo.Web.Batch
{
    public class BatchOrderRow
    {
        /// <summary>
        /// The key is BatchID with a capital D, unlike BatchId in BatchEditItem; serializing emits
        /// this exact spelling.
        /// </summary>
        [JsonProperty("BatchID")]
        public string BatchID { get; set; }

        /// <summary>
        /// Kept apart from RequestedService, so both values travel together; BatchOrderShipResult
        /// has a field with the same name.
        /// </summary>
        [JsonProperty("AssignedServiceCode")]
        public string AssignedServiceCode { get; set; }

        [JsonProperty("OrderNumber")]
        public string OrderNumber { get; set; }

        [JsonProperty("ShipmentNumber")]
        public string ShipmentNumber { get; set; }

        /// <summary>
        /// Identifiers are strings, so a value sent as a JSON string, leading zeros included, stays
        /// as written.
        /// </summary>
        [JsonProperty("PackageNumber")]
        public string PackageNumber { get; set; }

        [JsonProperty("RequestedService")]
        public string RequestedService { get; set; }

        [JsonProperty("ShipToCustomer")]
        public string ShipToCustomer { get; set; }

        [JsonProperty("ShipToCompany")]
        public string ShipToCompany { get; set; }

        [JsonProperty("ShipToContact")]
        public string ShipToContact { get; set; }

        [JsonProperty("ShipToAddress1")]
        public string ShipToAddress1 { get; set; }

        [JsonProperty("ShipToAddress2")]
        public string ShipToAddress2 { get; set; }

        [JsonProperty("ShipToAddress3")]
        public string ShipToAddress3 { get; set; }

        [JsonProperty("ShipToCity")]
        public string ShipToCity { get; set; }

        [JsonProperty("ShipToState")]
        public string ShipToState { get; set; }

        /// <summary>
        /// The key is ShipToZip here, where BatchEditItem uses ShipToPostalCode.
        /// </summary>
        [JsonProperty("ShipToZip")]
        public string ShipToZip { get; set; }

        [JsonProperty("ShipToCountry")]
        public string ShipToCountry { get; set; }

        [JsonProperty("ShipToPhone")]
        public string ShipToPhone { get; set; }

        [JsonProperty("ShipToEmail")]
        public string ShipToEmail { get; set; }

        /// <summary>
        /// The flag is held as text, so whatever token the JSON carries is kept without being
        /// checked as a boolean.
        /// </summary>
        [JsonProperty("ShipToIsResidential")]
        public string ShipToIsResidential { get; set; }

        /// <summary>
        /// The key is ShipToReference, where BatchEditItem uses ShipToReferenceNumber.
        /// </summary>
        [JsonProperty("ShipToReference")]
        public string ShipToReference { get; set; }

        [JsonProperty("PreferenceCode")]
        public string PreferenceCode { get; set; }

        [JsonProperty("BillingType")]
        public string BillingType { get; set; }

        [JsonProperty("BillingAccount")]
        public string BillingAccount { get; set; }

        /// <summary>
        /// Weight and the three dimensions below are strings, so either a JSON number or a JSON
        /// string deserializes, and no unit or numeric range is enforced here.
        /// </summary>
        [JsonProperty("PackageWeight")]
        public string PackageWeight { get; set; }

        [JsonProperty("PackageLength")]
        public string PackageLength { get; set; }

        [JsonProperty("PackageWidth")]
        public string PackageWidth { get; set; }

        [JsonProperty("PackageHeight")]
        public string PackageHeight { get; set; }

        /// <summary>
        /// Dates are strings too; this class neither parses nor requires any date format.
        /// </summary>
        [JsonProperty("ShipDate")]
        public string ShipDate { get; set; }

        [JsonProperty("InhandDate")]
        public string InhandDate { get; set; }

        /// <summary>
        /// The declared value is text, so currency symbols or separators pass through unchanged.
        /// </summary>
        [JsonProperty("DeclaredValue")]
        public string DeclaredValue { get; set; }

        [JsonProperty("SignatureOption")]
        public string SignatureOption { get; set; }

        /// <summary>
        /// The from group has no country field, unlike the ship-to and bill-to groups.
        /// </summary>
        [JsonProperty("FromCompany")]
        public string FromCompany { get; set; }

        [JsonProperty("FromContact")]
        public string FromContact { get; set; }

        [JsonProperty("FromAddress1")]
        public string FromAddress1 { get; set; }

        [JsonProperty("FromAddress2")]
        public string FromAddress2 { get; set; }

        [JsonProperty("FromAddress3")]
        public string FromAddress3 { get; set; }

        [JsonProperty("FromCity")]
        public string FromCity { get; set; }

        [JsonProperty("FromState")]
        public string FromState { get; set; }

        [JsonProperty("FromZip")]
        public string FromZip { get; set; }

        [JsonProperty("FromPhone")]
        public string FromPhone { get; set; }

        [JsonProperty("FromEmail")]
        public string FromEmail { get; set; }

        [JsonProperty("FromReference")]
        public string FromReference { get; set; }

        [JsonProperty("BillToCompany")]
        public string BillToCompany { get; set; }

        [JsonProperty("BillToContact")]
        public string BillToContact { get; set; }

        [JsonProperty("BillToCustomer")]
        public string BillToCustomer { get; set; }

        /// <summary>
        /// Bill-to lines use AddressLine1 to 3 naming, while ship-to and from use Address1 to 3.
        /// </summary>
        [JsonProperty("BillToAddressLine1")]
        public string BillToAddressLine1 { get; set; }

        [JsonProperty("BillToAddressLine2")]
        public string BillToAddressLine2 { get; set; }

        [JsonProperty("BillToAddressLine3")]
        public string BillToAddressLine3 { get; set; }

        [JsonProperty("BillToCity")]
        public string BillToCity { get; set; }

        [JsonProperty("BillToState")]
        public string BillToState { get; set; }

        [JsonProperty("BillToZip")]
        public string BillToZip { get; set; }

        [JsonProperty("BillToPhone")]
        public string BillToPhone { get; set; }

        [JsonProperty("BillToEmail")]
        public string BillToEmail { get; set; }

        [JsonProperty("BillToCountry")]
        public string BillToCountry { get; set; }

        /// <summary>
        /// The international export fields are free text; nothing here ties them to the ship-to
        /// country.
        /// </summary>
        [JsonProperty("InternationalReasonForExport")]
        public string InternationalReasonForExport { get; set; }

        [JsonProperty("InternationalDescriptionOfGoods")]
        public string InternationalDescriptionOfGoods { get; set; }

        [JsonProperty("DestinationControlStatement")]
        public string DestinationControlStatement { get; set; }

        [JsonProperty("AESExemptionOrNumber")]
        public string AESExemptionOrNumber { get; set; }

        /// <summary>
        /// The commodity fields are single values, not a collection, so a row holds one part and
        /// one commodity.
        /// </summary>
        [JsonProperty("PartNumber")]
        public string PartNumber { get; set; }

        [JsonProperty("CommodityDescription")]
        public string CommodityDescription { get; set; }

        [JsonProperty("CommodityQuantity")]
        public string CommodityQuantity { get; set; }

        [JsonProperty("CommodityValue")]
        public string CommodityValue { get; set; }

        [JsonProperty("CommodityWeight")]
        public string CommodityWeight { get; set; }

        /// <summary>
        /// Both the key and the property read HSTarifCode, so the JSON must use this spelling to
        /// fill it.
        /// </summary>
        [JsonProperty("HSTarifCode")]
        public string HSTarifCode { get; set; }

        [JsonProperty("CommodityCountryOfOrigin")]
        public string CommodityCountryOfOrigin { get; set; }

        /// <summary>
        /// DryIce, its weight and its unit are three separate strings; nothing here makes the
        /// weight or unit depend on the flag.
        /// </summary>
        [JsonProperty("DryIce")]
        public string DryIce { get; set; }

        [JsonProperty("DryIceWeight")]
        public string DryIceWeight { get; set; }

        [JsonProperty("DryIceWeightUOM")]
        public string DryIceWeightUOM { get; set; }

        /// <summary>
        /// Two P and four S reference slots follow, each one free text.
        /// </summary>
        [JsonProperty("ReferenceP1")]
        public string ReferenceP1 { get; set; }

        [JsonProperty("ReferenceP2")]
        public string ReferenceP2 { get; set; }

        [JsonProperty("ReferenceS1")]
        public string ReferenceS1 { get; set; }

        [JsonProperty("ReferenceS2")]
        public string ReferenceS2 { get; set; }

        [JsonProperty("ReferenceS3")]
        public string ReferenceS3 { get; set; }

        [JsonProperty("ReferenceS4")]
        public string ReferenceS4 { get; set; }

        [JsonProperty("ProductCode")]
        public string ProductCode { get; set; }
    }
}

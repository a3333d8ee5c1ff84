/*
 * Carries one edited batch shipment row for Json.NET. Each JSON key is spelled the same as its
 * property, and every field, the residential flag included, is a plain string, so the class does
 * no parsing or validation of its own.
 */
using Newtonsoft.Json;

namespace WeltaZo.Web.Batch
{
    public class BatchEditItem
    {
        /// <summary>
        /// The key is BatchId here, while BatchOrderRow uses BatchID. Json.NET falls back to a
        /// case-insensitive match when reading, but writes the exact name given.
        /// </summary>
        [JsonProperty("BatchId")]
        public string BatchId { get; set; }

        [JsonProperty("OrderNumber")]
        public string OrderNumber { get; set; }

        [JsonProperty("ShipmentNumber")]
        public string ShipmentNumber { get; set; }

        [JsonProperty("ShipToCompany")]
        public string ShipToCompany { get; set; }

        [JsonProperty("ShipToCustomer")]
        public string ShipToCustomer { get; set; }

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
        /// The key is ShipToPostalCode, where BatchOrderRow uses ShipToZip, so JSON written for one
        /// class does not fill this field of the other.
        /// </summary>
        [JsonProperty("ShipToPostalCode")]
        public string ShipToPostalCode { get; set; }

        [JsonProperty("ShipToCountry")]
        public string ShipToCountry { get; set; }

        [JsonProperty("ShipToPhone")]
        public string ShipToPhone { get; set; }

        [JsonProperty("ShipToEmail")]
        public string ShipToEmail { get; set; }

        [JsonProperty("ShipToReferenceNumber")]
        public string ShipToReferenceNumber { get; set; }

        [JsonProperty("ShipToIsResidential")]
        public string ShipToIsResidential { get; set; }

        [JsonProperty("RequestedService")]
        public string RequestedService { get; set; }
    }
}

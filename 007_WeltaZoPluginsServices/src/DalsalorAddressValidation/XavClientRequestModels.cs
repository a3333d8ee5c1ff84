/*
 * Defines the JSON shape of an address-validation request, nested as AddressValidationRequest,
 * then XAVRequest, then AddressKeyFormat. XavClient.Validate serializes it with Newtonsoft.Json
 * and rejects it unless both nested objects are present. Its CountryCode decides which API mode
 * the request is sent under. AddressKeyFormat also appears inside response candidates.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WeltaZo.Plugins.Services.DalsalorAddressValidation
{
    // https://www.dalsalor.com/upsdeveloperkit (Test)
    // XML Address Validation API = https://www.dalsalor.com/upsdeveloperkit?loc=en_US#/RESTREFERENCE_XAV
    
    // Model for DALSALOR REST Api Address Validation
    public class AddressKeyFormat
    {
        [JsonProperty("ConsigneeName")]
        public string ConsigneeName { get; set; }

        [JsonProperty("BuildingName")]
        public string BuildingName { get; set; }

        /// <summary>
        /// The list goes through SingleOrArrayConverter&lt;string&gt; instead of the default array
        /// handling.
        /// </summary>
        [JsonProperty("AddressLine")]
        [JsonConverter(typeof(SingleOrArrayConverter<string>))]
        public List<string> AddressLine { get; set; }

        [JsonProperty("Region")]
        public string Region { get; set; }

        [JsonProperty("PoliticalDivision2")]
        public string PoliticalDivision2 { get; set; }

        [JsonProperty("PoliticalDivision1")]
        public string PoliticalDivision1 { get; set; }

        [JsonProperty("PostcodePrimaryLow")]
        public string PostcodePrimaryLow { get; set; }

        [JsonProperty("PostcodeExtendedLow")]
        public string PostcodeExtendedLow { get; set; }

        [JsonProperty("Urbanization")]
        public string Urbanization { get; set; }

        /// <summary>
        /// XavClient uppercases this and compares it with "US" and "PR" to choose the mode. Any
        /// other value, including null, sends Classification.
        /// </summary>
        [JsonProperty("CountryCode")]
        public string CountryCode { get; set; }
    }

    public class XAVRequest
    {
        [JsonProperty("AddressKeyFormat")]
        public AddressKeyFormat AddressKeyFormat { get; set; }
    }

    public class AddressValidationRequest
    {
        [JsonProperty("XAVRequest")]
        public XAVRequest XAVRequest { get; set; }
    }
}

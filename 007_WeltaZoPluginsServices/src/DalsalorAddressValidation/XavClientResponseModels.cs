/*
 * Defines the JSON shape of an address-validation reply, which XavClient.Validate reads from a
 * successful response body. Validate also builds these objects itself on failures, filling only
 * XAVResponse.Response.ResponseStatus. In that case every other member is null, and the indicators
 * are kept as plain strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WeltaZo.Plugins.Services.DalsalorAddressValidation
{
    // Model for DALSALOR REST Api Address Validation
    public class ResponseStatus
    {
        /// <summary>
        /// On failures built by XavClient this holds one of three values: a service error code,
        /// "0", or an HTTP status name followed by "(HTTP)".
        /// </summary>
        [JsonProperty("Code")]
        public string Code { get; set; }

        [JsonProperty("Description")]
        public string Description { get; set; }
    }

    public class TransactionReference
    {
        [JsonProperty("CustomerContext")]
        public string CustomerContext { get; set; }
    }

    /// <summary>
    /// Same name as the error type in DalsalorCommon; files that use both must qualify one.
    /// </summary>
    public class Response
    {
        [JsonProperty("ResponseStatus")]
        public ResponseStatus ResponseStatus { get; set; }

        [JsonProperty("TransactionReference")]
        public TransactionReference TransactionReference { get; set; }
    }

    public class AddressClassification
    {
        [JsonProperty("Code")]
        public string Code { get; set; }

        [JsonProperty("Description")]
        public string Description { get; set; }
    }

    public class Candidate
    {
        [JsonProperty("AddressClassification")]
        public AddressClassification AddressClassification { get; set; }

        [JsonProperty("AddressKeyFormat")]
        public AddressKeyFormat AddressKeyFormat { get; set; }
    }

    public class XAVResponse
    {
        [JsonProperty("Response")]
        public Response Response { get; set; }

        [JsonProperty("ValidAddressIndicator")]
        public string ValidAddressIndicator { get; set; }

        [JsonProperty("AmbiguousAddressIndicator")]
        public string AmbiguousAddressIndicator { get; set; }

        [JsonProperty("NoCandidatesIndicator")]
        public string NoCandidatesIndicator { get; set; }

        [JsonProperty("AddressClassification")]
        public AddressClassification AddressClassification { get; set; }

        /// <summary>
        /// Deserialized through SingleOrArrayConverter&lt;Candidate&gt;. It stays null when the
        /// property is missing or when the response was built locally after a failure.
        /// </summary>
        [JsonProperty("Candidate")]
        [JsonConverter(typeof(SingleOrArrayConverter<Candidate>))]
        public List<Candidate> Candidate { get; set; }
    }

    public class AddressValidationResponse
    {
        [JsonProperty("XAVResponse")]
        public XAVResponse XAVResponse { get; set; }
    }
}

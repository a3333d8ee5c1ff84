using System.Runtime.Serialization;

namespace MyDhlApiTest.Carriers.Dhl.Dhlecs.Api.Manifest.Response
{
    /// <summary>
    /// Holds only a count of invalid manifest elements; it is nested inside ManifestSummary under
    /// the "invalid" key.
    /// </summary>
    [DataContract]
    public class Invalid
    {
        /// <summary>
        /// Maps the JSON key "total"; when the key is absent, data contract deserialization leaves
        /// the default of zero.
        /// </summary>
        [DataMember(Name = "total")]
        public int Total { get; set; }
    }

    /// <summary>
    /// Summary counts returned with a manifest download, split into processed or in-processing
    /// elements and invalid ones.
    /// </summary>
    [DataContract]
    public class ManifestSummary
    {
        /// <summary>
        /// This value is used to indicate the amount of manifest elements, which are either processed or in processing in the system. 
        /// </summary>
        [DataMember(Name = "total")]
        public int Total { get; set; }

        /// <summary>
        /// This amount is used to indicate the manifest elements, which are invalid. 
        /// </summary>
        [DataMember(Name = "invalid")]
        public Invalid Invalid { get; set; }
    }

    /// <summary>
    /// Response to a manifest download request. Status decides which other members carry meaning:
    /// Link is only useful when Status is COMPLETED, and IN_PROGRESS or PENDING mean the download
    /// should be retried later.
    /// </summary>
    [DataContract]
    public class DownloadManifestResponse
    {
        /// <summary>
        /// UTC time referred to as OffsetTimeISO8601.
        /// The value must be between five minutes in the future and five minutes in the past from the current server time. 
        /// Only one request can be placed for one timestamp at a time. In case two requests are sent at the same time, only the first ones will be processed.
        /// For example: "timestamp": "2016-09-20T21:10:35+01:00",
        /// </summary>
        [DataMember(Name = "timestamp")]
        public string Timestamp { get; set; }

        /// <summary>
        /// This value is received in the response to the create order request. 
        /// For example: "pickup": "152687",
        /// </summary>
        [DataMember(Name = "pickup")]
        public string Pickup { get; set; }

        /// <summary>
        /// This attribute serves the purpose to aggregate the manifest entities into one document.
        /// Also, this attribute ensures that the response documents are processed by the integrator’s application in the correct way by means of a unique identifier. 
        /// At any given time, only one request for the unique identifier may be placed. In case two requests with the same requestId are sent at the same time, only the first one will be processed. 
        /// For example: "requestId": "maa807-20160829-fafds+654gdfg",
        /// </summary>
        [DataMember(Name = "requestId")]
        public string RequestId { get; set; }

        /// <summary>
        /// This value is used to inform whether the request has been processed or not. Statuses are described here below.
        /// IN_PROGRESS The request has been sent to system, response is not ready yet. Client application should make another attempt to download after a short while.
        /// COMPLETED The request has been successfully processed in the system. The artifact which has been requested is available via the present URL. 
        /// In case the processing is not successful the complete response document will not be transferred and only the result of this process is shown.
        /// PENDING No manifestable shipments are available yet. This happens typically when pickup was placed for future day.
        /// For example: "status": "COMPLETED",
        /// </summary>
        [DataMember(Name = "status")]
        public string Status { get; set; }

        /// <summary>
        /// In case the status COMPLETED occurs, this description is used to reference to the place where the complete response document is deposited. 
        /// The link is created dynamically for every pickup being processed.
        /// Only if all labels are ready, manifests are available.
        /// </summary>
        [DataMember(Name = "link")]
        public string Link { get; set; }

        /// <summary>
        /// The description is used to give the integrating party an overview about the articles that have been added to the pickup request.
        /// </summary>
        [DataMember(Name = "manifestSummary")]
        public ManifestSummary ManifestSummary { get; set; }

        /// <summary>
        /// The manifest documents, when the status is COMPLETED.
        /// </summary>
        [DataMember(Name = "manifests")]
        public System.Collections.Generic.List<WeltaZo.Carriers.Dhl.Dhlecs.Api.Manifest.Request.Manifest> Manifests { get; set; }
    }
}

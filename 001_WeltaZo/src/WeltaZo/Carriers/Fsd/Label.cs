using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Fsd
{
    /// <summary>
    /// Initialize a new instance of <see cref="Label"/>
    /// </summary>
    [DataContract]
    internal class Label
    {
        /// <summary>
        /// Gets or sets the unique identifier for the package or envelope that was generated
        /// </summary>
        [DataMember]
        public string trackingNumber { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier supplied by the system generating the request for freight services
        /// </summary>
        [DataMember]
        public string refId { get; set; }

        /// <summary>
        /// Gets or sets the URI to retrieve the label
        /// </summary>
        [DataMember]
        public string url { get; set; }

        /// <summary>
        /// Gets or sets the specific type of label for usage
        /// </summary>
        [DataMember]
        public string code { get; set; }

        /// <summary>
        /// Gets or sets the sort ID associated with the first package in a multi-package shipment
        /// </summary>
        [DataMember]
        public string sortId { get; set; }

        /// <summary>
        /// Gets or sets a Base -64 encoded string containing the label data
        /// </summary>
        [DataMember]
        public string pdfData { get; set; }

        /// <summary>
        /// Gets or sets a Base64-encoded string containing the return label QR code data
        /// </summary>
        [DataMember]
        public string qrCodeData { get; set; }
    }
}

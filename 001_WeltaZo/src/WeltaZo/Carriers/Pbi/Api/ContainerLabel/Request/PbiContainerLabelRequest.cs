/*
 * Defines the container label request body: the tracking numbers of the parcels to group, the
 * container type, the label output wanted in Documents, and optional name/value Parameters. Each
 * is serialized under its DataMember key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.ContainerLabel.Request
{
    [DataContract]
    public class ContainerLabelRequest
    {
        [DataMember(Name = "carrier")]
        public string Carrier { get; set; }

        [DataMember(Name = "containerType")]
        public string ContainerType { get; set; }

        [DataMember(Name = "parcelTrackingNumbers")]
        public List<string> ParcelTrackingNumbers { get; set; }

        [DataMember(Name = "documents")]
        public List<Document> Documents { get; set; }

        [DataMember(Name = "parameters")]
        public List<Parameter> Parameters { get; set; }
    }

    [DataContract]
    public class Document
    {
        [DataMember(Name = "fileFormat")]
        public string FileFormat { get; set; }

        /// <summary>
        /// Size and Resolution are strings, so whatever text the caller sets is sent with no
        /// numeric checking.
        /// </summary>
        [DataMember(Name = "size")]
        public string Size { get; set; }

        [DataMember(Name = "resolution")]
        public string Resolution { get; set; }
    }

    [DataContract]
    public class Parameter
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}

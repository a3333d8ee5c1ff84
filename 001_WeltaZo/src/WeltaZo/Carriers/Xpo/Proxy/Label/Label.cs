/*
 * Defines the request and response shapes for label printing for a bill of lading named by
 * bolInstId. LabelRequest has no access modifier, so it is internal to this assembly.
 * LabelResponse wraps a code, a timestamp, data and an error in the same way as the Get response.
 */
using System.CodeDom.Compiler;
using System.Net.Http;
using System.Web;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Xpo.Proxy.Label
{
    [DataContract]
    class LabelRequest
    {
        /// <summary>
        /// nbrOfLabels and labelPosition are ints, so they are always serialized and are 0 when
        /// unset.
        /// </summary>
        [DataMember]
        public int nbrOfLabels;

        [DataMember]
        public int labelPosition;
        
        [DataMember]
        public string printerSettings;

        [DataMember]
        public string bolInstId;
    }

    [DataContract]
    public class LabelResponse
    {
        [DataMember]
        public string code;

        [DataMember]
        public long transactionTimestamp;

        [DataMember]
        public LabelData data;

        [DataMember]
        public LabelError error;
    }

    [DataContract]
    public class LabelError
    {
        [DataMember]
        public string errorCode;

        [DataMember]
        public string message;
    }

    [DataContract]
    public class LabelData
    {
        [DataMember]
        public ShippingLabel shippingLabel;
    }

    /// <summary>
    /// The returned label is described by just a fileName and a contentType string.
    /// </summary>
    [DataContract]
    public class ShippingLabel
    {
        [DataMember]
        public string fileName;

        [DataMember]
        public string contentType;
    }
}

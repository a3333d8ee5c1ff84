/*
 * Data contract with three plain string members named timestamp, requestId and link, filled by
 * deserialization or by callers.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Manifest.Response
{
    [DataContract]
    public class ManifestResponse
    {
        /// <summary>
        /// Kept as raw text, so no date parsing or format check happens on the way in or out.
        /// </summary>
        private string timestamp;
        private string requestId;
        private string link;

        /// <summary>
        /// Without EmitDefaultValue = false, a null string here is still written out as an explicit
        /// null.
        /// </summary>
        [DataMember(Name = "timestamp")]
        public string Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }

        [DataMember(Name = "requestId")]
        public string RequestId
        {
            get { return requestId; }
            set { requestId = value; }
        }

        [DataMember(Name = "link")]
        public string Link
        {
            get { return link; }
            set { link = value; }
        }
    }
}

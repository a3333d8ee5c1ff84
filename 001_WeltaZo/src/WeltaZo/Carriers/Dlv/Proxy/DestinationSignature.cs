/*
 * Holds the photo_url and last_name strings of a destination signature.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Runtime.Serialization;

    [DataContract]
    internal class DestinationSignature
    {
        [DataMember]
        public string photo_url { get; set; }

        [DataMember]
        public string last_name { get; set; }
    }
}

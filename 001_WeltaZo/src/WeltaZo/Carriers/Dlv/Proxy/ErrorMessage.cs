/*
 * Holds a single error string.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Runtime.Serialization;

    [DataContract]
    internal class ErrorMessage
    {
        [DataMember]
        public string error { get; set; }
    }
}

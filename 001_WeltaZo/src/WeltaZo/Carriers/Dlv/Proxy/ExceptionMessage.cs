/*
 * Pairs an integer code with a description, and Fetch carries one of these in its exception
 * member.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Runtime.Serialization;

    [DataContract]
    internal class ExceptionMessage
    {
        [DataMember]
        public int code { get; set; }

        [DataMember]
        public string description { get; set; }
    }
}

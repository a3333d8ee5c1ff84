/*
 * One extra charge line in a reply; every member, including Code and Description, is typed as
 * decimal.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Responses
{
    [DataContract]
    public class OtherCharge
    {
        [DataMember]
        public decimal Code;

        [DataMember]
        public decimal Description;

        [DataMember]
        public decimal Fee;
    }
}

/*
 * Body of a GSO delete request, naming the account number and the tracking number.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Requests
{
    [DataContract]
    class GsoDeleteRequest
    {
        [DataMember]
        public int AccountNumber;

        [DataMember]
        public string TrackingNumber;
    }
}

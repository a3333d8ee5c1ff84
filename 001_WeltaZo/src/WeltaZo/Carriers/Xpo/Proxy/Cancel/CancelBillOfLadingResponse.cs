/*
 * Data contracts for cancelling a bill of lading. The request carries the bill's instance id and a
 * requester id, and the response carries a code, a long timestamp and an optional error.
 */
namespace WeltaZo.Carriers.Xpo.Proxy.Cancel
{
    using System.Runtime.Serialization;

    [DataContract]
    public class CancelBillOfLadingRequest
    {
        [DataMember] public string bolInstId;
        [DataMember] public string requesterId;
    }

    [DataContract]
    public class CancelBillOfLadingResponse
    {
        [DataMember] public string code;
        [DataMember] public long transactionTimestamp;
        [DataMember] public CancelError error;
    }

    public class CancelError
    {
        [DataMember] public string errorCode;
        [DataMember] public string message;
    }

}

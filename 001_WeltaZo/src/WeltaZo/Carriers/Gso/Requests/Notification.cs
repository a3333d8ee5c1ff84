/*
 * Data contract for one notification: a numeric type code plus an email address, a mobile number
 * and message text.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Requests
{
    [DataContract]
    public class Notification
    {
        [DataMember]
        public int NotificationType;

        [DataMember]
        public string EmailAddress;

        [DataMember]
        public string MobileNumber;

        [DataMember]
        public string Message;
    }
}

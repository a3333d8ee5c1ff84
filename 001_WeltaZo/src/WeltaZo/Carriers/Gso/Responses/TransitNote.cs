/*
 * One dated comment in a tracking history. EventDate parses its stored text on every read and
 * throws if the text is missing or malformed.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Responses
{
    [DataContract]
    public class TransitNote
    {
        [DataMember(Name = "EventDate")]
        private string eventDate;
        public DateTime EventDate
        {
            get { return DateTime.Parse(eventDate); }
            set { eventDate = value.ToString("o"); }
        }

        [DataMember]
        public string Comments;
    }
}

/*
 * Pairs a messageId with its messageText as a data contract; Product keeps a list of these in its
 * messages member.
 */
namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    [System.Runtime.Serialization.DataContract]
    public class Message
    {
        private string messageId;

        private string messageText;

        [System.Runtime.Serialization.DataMember(Name = "messageId")]
        public string MessageId
        {
            get
            {
                return this.messageId;
            }
            set
            {
                this.messageId = value;
            }
        }

        /// <summary>
        /// Both members are strings and default to null when absent, so callers should not assume
        /// text is present.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "messageText")]
        public string MessageText
        {
            get
            {
                return this.messageText;
            }
            set
            {
                this.messageText = value;
            }
        }
    }
}

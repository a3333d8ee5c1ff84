/*
 * Holds one MessageState table row: an ID, text content, category, expiry time and binary payload.
 */
using System;

namespace WeltaZo.Plugins.MessageState
{
    public class MessageState
    {
        public string ID { get; set; }
        public string Content { get; set; }
        public string Category { get; set; }
        public DateTime ExpiresAt { get; set; }
        public byte[] Data { get; set; }
    }
}

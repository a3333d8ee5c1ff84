using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace TELMELIN
{
    internal class CommandMessage
    {
        public Dictionary<string, string> Data { get; set; }
        public CommandMessage()
        {
            Data = new Dictionary<string, string>();
        }
        public string GetStringValue(string key)
        {
            if (Data != null && Data.ContainsKey(key))
                return this.Data[key];
            else
                return String.Empty;
        }
    }
    internal class MessageCommand
    {
        [JsonProperty("command")]
        public string Command { get; set; }
    }
    internal class CommandMessagePreview
    {
        [JsonProperty("data")]
        public MessageCommand Data { get; set; }

    }
}

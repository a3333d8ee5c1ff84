/*
 * Converts JSON values read into string targets. String tokens are HTML-decoded and then passed
 * through InputHelper.Normalize. CanWrite is false, so writing falls back to the default
 * serializer and WriteJson is not expected to run.
 */
using WeltaZo.Web.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Web;

namespace WeltaZo.Web.Batch
{
    internal class BatchOrderRowJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jToken = JToken.Load(reader);

            // Numbers and other non-string tokens are converted with Value<string>, skipping
            // decoding and normalization.
            if (jToken.Type != JTokenType.String)
            {
                return jToken.Value<string>();
            }

            return InputHelper.Normalize(HttpUtility.HtmlDecode(jToken.Value<string>()));
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}

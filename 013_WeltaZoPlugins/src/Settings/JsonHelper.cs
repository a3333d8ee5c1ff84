/*
 * Converts objects to and from JSON with DataContractJsonSerializer. Serialize uses the object's
 * runtime type and returns the UTF-8 output as a string; Deserialize encodes the text as UTF-16
 * bytes and reads it as T.
 */
using System.IO;
using System.Text;
using System.Runtime.Serialization.Json;

namespace WeltaZo.Plugins.Settings {
    public class JsonHelper
    {
        public static string Serialize<T>(T obj) {
            var serializer = new DataContractJsonSerializer(obj.GetType());
            using (var ms = new MemoryStream()) {
                serializer.WriteObject(ms, obj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T Deserialize<T>(string json) {
            using (var ms = new MemoryStream(Encoding.Unicode.GetBytes(json))) {
                var serializer = new DataContractJsonSerializer(typeof(T));
                return (T)serializer.ReadObject(ms);
            }
        }
    }
}

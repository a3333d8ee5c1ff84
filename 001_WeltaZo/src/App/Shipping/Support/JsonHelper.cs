using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;

namespace App.Shipping.Support
{
    internal static class JsonHelper
    {
        /// <summary>
        /// Uses the runtime type of obj, not T, so a derived instance writes its own members; a
        /// null obj throws.
        /// </summary>
        public static string Serialize<T>(T obj)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                return Encoding.Default.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// Reads into typeof(T) and casts the result to T.
        /// </summary>
        public static T Deserialize<T>(string json)
        {
            using (var ms = new MemoryStream(Encoding.Unicode.GetBytes(json)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(ms);
            }
        }
    }
}

using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// JSON helper.
    /// </summary>
    public class JsonHelper
    {
        /// <summary>
        /// Serializes the specified OBJ.
        /// </summary>
        /// <typeparam name="T">The type of the t.</typeparam>
        /// <param name="obj">The object to serialize.</param>
        public static string Serialize<T>(T obj)
        {
            // Uses the runtime type, so a derived object writes its own members. A null obj throws
            // here.
            DataContractJsonSerializer s = new DataContractJsonSerializer(obj.GetType());
            using (MemoryStream ms = new MemoryStream())
            {
                s.WriteObject(ms, obj);
                return Encoding.Default.GetString(ms.ToArray());
            }
        }
        
        /// <summary>
        /// Deserializes the specified JSON.
        /// </summary>
        /// <param name="json">The json string to deserialize.</param>
        /// <typeparam name="T">The type to deserialize to.</typeparam>
        public static T Deserialize<T>(string json)
        {
            // The JSON reader detects UTF-16 input, so the string is handed over as UTF-16 bytes.
            using (MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(json)))
            {
                // Uses the declared T, unlike Serialize, which uses the runtime type.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                return (T)serializer.ReadObject(ms);
            }
        }

    }
}

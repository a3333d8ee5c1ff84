/*
 * Serializes and deserializes DataContract types with DataContractJsonSerializer, keeping one
 * serializer per type in a static cache. TryDeserialize never throws: any failure, from a
 * malformed body to a type mismatch, comes back as false with the exception.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml.Schema;

namespace dnI {
  internal class JsonHelper {
    private static readonly ConcurrentDictionary<Type, Lazy<DataContractJsonSerializer>> s_serializers = new ConcurrentDictionary<Type, Lazy<DataContractJsonSerializer>>();

    public JsonHelper() {
    }

    /// <summary>
    /// The serializer is chosen by T, not by obj's runtime type, and the output is the UTF-8 text
    /// of the written stream.
    /// </summary>
    public static string Serialize<T>(object obj) {
      var jsonSerializer = GetSerializer(typeof(T));

      using (MemoryStream stream = new MemoryStream()) {
        jsonSerializer.WriteObject(stream, obj);
        return Encoding.UTF8.GetString(stream.ToArray());
      }
    }

    public static bool TryDeserialize<T>(string raw, out T result, out Exception conversionError) {
      conversionError = null;
      try {

        var jsonSerializer = GetSerializer(typeof(T));
        using (var stream = new MemoryStream()) {
          // StreamWriter writes the string with its default UTF-8 encoding, and the stream is
          // rewound to position 0 before reading.
          using (StreamWriter writer = new StreamWriter(stream)) {
            writer.Write(raw);
            writer.Flush();

            stream.Position = 0;
            var desObj = jsonSerializer.ReadObject(stream);
            result = (T)desObj;
          }
        }

        return true;
      } catch (Exception ex) {
        result = default(T);
        conversionError = ex;
        return false;
      }
    }


    private static DataContractJsonSerializer GetSerializer(Type objectType) {
      // Because each serializer is wrapped in Lazy, GetOrAdd may build a spare Lazy under
      // contention, but only the stored one ever constructs a serializer.
      return s_serializers.GetOrAdd(objectType, new Lazy<DataContractJsonSerializer>(() => (new DataContractJsonSerializer(objectType)))).Value;
    }

  }
}

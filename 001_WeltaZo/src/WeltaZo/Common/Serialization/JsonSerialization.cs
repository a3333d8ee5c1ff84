/*
 * Turns objects into UTF-8 JSON text and back with DataContractJsonSerializer, reusing one
 * serializer per type from a shared thread-safe cache.
 */
using System;
using System.IO;
using System.Collections.Concurrent;
using System.Text;
using System.Runtime.Serialization.Json;

namespace WeltaZo.Common.Serialization
{
    internal class JsonSerialization
    {
        /// <summary>
        /// The Lazy wrapper means that when threads race on GetOrAdd for one type, only the
        /// serializer of the stored entry is ever built.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Lazy<DataContractJsonSerializer>> serializers = new ConcurrentDictionary<Type, Lazy<DataContractJsonSerializer>>();

        /// <summary>
        /// The serializer is chosen by T, not by the runtime type of obj.
        /// </summary>
        public static string Serialize<T>(object obj)
        {
            DataContractJsonSerializer serializer = GetSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static bool TryDeserialize<T>(string raw, out T result, out Exception conversionError)
        {
            conversionError = null;
            try
            {
                DataContractJsonSerializer serializer = GetSerializer(typeof(T));

                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter writer = new StreamWriter(ms))
                    {
                        // The text is written into the stream as UTF-8, then the stream is rewound
                        // so the serializer reads from the start. Empty or malformed text makes
                        // ReadObject throw.
                        writer.Write(raw);
                        writer.Flush();
                        ms.Position = 0;
                        object obj = serializer.ReadObject(ms);
                        result = (T)obj;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a result that cannot be cast to T, returns false with
                // default(T) and the exception instead of throwing.
                result = default(T);
                conversionError = ex;
                return false;
            }
        }

        private static DataContractJsonSerializer GetSerializer(Type objectType)
        {
            return serializers.GetOrAdd(objectType, new Lazy<DataContractJsonSerializer>(() =>
            {
                return new DataContractJsonSerializer(objectType);
            })).Value;
        }
    }
}

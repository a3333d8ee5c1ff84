/*
 * Turns objects into UTF-8 JSON text and back with DataContractJsonSerializer. One serializer is
 * built per type on first use and cached in a static dictionary that both directions share. Dates
 * are written and read in the round-trip "O" format.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Carriers.Gso
{
    internal class Serializer
    {
        #region Members

        /// <summary>
        /// Entries are only ever added, never removed, and last for the life of the process.
        /// </summary>
        private static IDictionary<Type, DataContractJsonSerializer> serializers;

        #endregion

        #region Constructors

        static Serializer()
        {
            serializers = new Dictionary<Type, DataContractJsonSerializer>();
        }
        /// <summary>
        /// The private constructor leaves the static methods as the only way in.
        /// </summary>
        private Serializer()
        {
        }

        #endregion

        #region Methods

        public static string Serialize<T>(T obj) where T : class, new()
        {
            DataContractJsonSerializer serializer = GetSerializer(typeof(T));

            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T Deserialize<T>(string obj) where T : class, new()
        {
            DataContractJsonSerializer serializer = GetSerializer(typeof(T));

            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(obj)))
            {
                // The as cast yields null when the read object is not a T.
                return serializer.ReadObject(stream) as T;
            }
        }

        private static DataContractJsonSerializer GetSerializer(Type specificSerializer)
        {
            // The type is looked up before a serializer is built, so each type gets one instance.
            if (!serializers.ContainsKey(specificSerializer))
            {
                DataContractJsonSerializerSettings settings = new DataContractJsonSerializerSettings();
                settings.DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("O");
        
                serializers.Add(specificSerializer, new DataContractJsonSerializer(specificSerializer, settings));
            }

            return serializers[specificSerializer];
        }

        #endregion
    }
}

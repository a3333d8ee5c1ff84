namespace WeltaZo.Carriers.Fsd
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Text;

    // CHANGE: Helpers Class
    internal class Helpers
    {
        private Helpers()
        {
        }

        // CHANGE: Holds List of Serializable Objects
        private static IDictionary<Type, DataContractJsonSerializer> serializers;

        // CHANGE: Static Item List Object
        static Helpers()
        {
            // One serializer per type is reused, since building a DataContractJsonSerializer is
            // costly.
            serializers = new Dictionary<Type, DataContractJsonSerializer>();
        }

        // CHANGE: Static Method to Serialize Items
        public static string Serialize<T>(T obj) where T : class, new()
        {
            DataContractJsonSerializer ser = GetSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                ser.WriteObject(ms, obj);
                // Output bytes are decoded as UTF-8, matching the encoding
                // DataContractJsonSerializer writes by default.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        // CHANGE: Static Method to Deserialize Items
        public static T Deserialize<T>(string obj) where T : class, new()
        {
            DataContractJsonSerializer ser = GetSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(obj)))
            {
                // The as cast gives null rather than throwing when the JSON root is not a T.
                return ser.ReadObject(ms) as T;
            }
        }

        // CHANGE: Static Method to add items to Serializer
        private static DataContractJsonSerializer GetSerializer(Type specificSerializer)
        {
            // Plain Dictionary with no lock, so concurrent first calls for one type may race on
            // Add.
            if (!serializers.ContainsKey(specificSerializer))
            {
                serializers.Add(specificSerializer, new DataContractJsonSerializer(specificSerializer));

            }

            return serializers[specificSerializer];
        }
    }
}

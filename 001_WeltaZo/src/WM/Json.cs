/*
 * Converts data-contract objects to and from UTF-8 JSON strings. A static cache keeps one
 * DataContractJsonSerializer per type, so each serializer is built only once. RestClient uses it
 * to build request bodies, and the private constructor keeps the class from being instantiated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace WM
{
    internal class Json
    {
        /// <summary>
        /// Keys are the requested type T, not the runtime type of the object passed in.
        /// </summary>
        private static IDictionary<Type, DataContractJsonSerializer> RegisteredSerializers;

        static Json()
        {
            RegisteredSerializers = new Dictionary<Type, DataContractJsonSerializer>();
        }

        private Json()
        { }

        public static string Serialize<T>(T obj) where T : class, new()
        {
            var ser = Resolve(typeof(T));
            using (var stream = new MemoryStream())
            {
                ser.WriteObject(stream, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
        
        /// <summary>
        /// The as cast returns null when the decoded object is not a T. Malformed JSON throws from
        /// ReadObject.
        /// </summary>
        public static T Deserialize<T>(string obj) where T : class, new()
        {
            var ser = Resolve(typeof(T));
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(obj)))
            {
                return ser.ReadObject(stream) as T;
            }
        }

        /// <summary>
        /// Adds a serializer the first time a type is requested and returns the cached one on every
        /// later call.
        /// </summary>
        private static DataContractJsonSerializer Resolve(Type specificSerializer)
        {
            if(!RegisteredSerializers.ContainsKey(specificSerializer))
            {
                RegisteredSerializers.Add(specificSerializer, new DataContractJsonSerializer(specificSerializer));
            }

            return RegisteredSerializers[specificSerializer];
        }
    }
}

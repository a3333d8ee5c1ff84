using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace WeltaZo.Core.Utilities
{
    /// <summary>
    /// Reads a JSON text as a type, keeping the error of a text that does not read as that type.
    /// </summary>
    internal class JsonSerializerWithError
    {
        private readonly string json;

        public JsonSerializerWithError(string json)
        {
            this.json = json;
        }

        /// <summary>The error of the last read that failed.</summary>
        public Exception Exception { get; private set; }

        /// <summary>Whether the text reads as the type (a missing member or a wrong value fails it).</summary>
        public bool Success<T>()
        {
            try
            {
                Deserialize<T>();
                return true;
            }
            catch (Exception e)
            {
                Exception = e;
                return false;
            }
        }

        public T Deserialize<T>()
        {
            var settings = new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Error };
            T value = JsonConvert.DeserializeObject<T>(json, settings);
            if (value == null)
            {
                throw new JsonSerializationException("No " + typeof(T).Name + " in the response");
            }
            return value;
        }
    }

    /// <summary>
    /// Writes an object as JSON to a stream, keeping the text written (or, when it cannot be
    /// written, the object's own text).
    /// </summary>
    internal class DataContractJsonSerializerWithError
    {
        private readonly Type type;

        public DataContractJsonSerializerWithError(Type type)
        {
            this.type = type;
        }

        public bool Success { get; private set; }

        public string SerializedData { get; private set; }

        public string SerializedRawData { get; private set; }

        public void WriteObject(Stream stream, object value)
        {
            SerializedRawData = Convert.ToString(value);
            try
            {
                SerializedData = JsonConvert.SerializeObject(value, type, Formatting.None, null);
                Success = true;
            }
            catch (JsonException)
            {
                Success = false;
                SerializedData = string.Empty;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(SerializedData);
            using (stream)
            {
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}

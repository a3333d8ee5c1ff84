/*
 * Holds a raw JSON response text and parses it on demand into any data-contract type. TryParse
 * records the exception instead of throwing it. RestClient calls TryParse and then GetAs for the
 * same type, so a successful body is deserialized twice.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;

namespace WM
{
    internal class JsonObject
    {
        public JsonObject(string raw)
        {
            Raw = raw;
        }

        public string Raw { get; private set; }

        private Exception _error;
        
        /// <summary>
        /// Returns false for a null result or for any exception. Error is set only on the exception
        /// path and is not cleared by a later success.
        /// </summary>
        public bool TryParse<T>()
        {
            try
            {
                if(GetAs<T>() != null)
                {
                    return true;
                }
            }
            catch(Exception ex)
            {
                Error = ex;
                return false;
            }

            return false;
        }

        public T GetAs<T>()
        {
            var serializer = new DataContractJsonSerializer(typeof(T));

            using (var stream = new MemoryStream())
            using(var writer = new StreamWriter(stream))
            {
                writer.Write(Raw);
                writer.Flush();
                // The writer has encoded Raw as UTF-8. The position is reset to 0 so ReadObject
                // starts at the beginning of the stream, not at its end.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        public Exception Error
        {
            get { return _error; }
            private set { _error = value; }
        }
    }
}

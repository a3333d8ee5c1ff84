/*
 * Wraps a raw JSON string and deserializes it on demand with DataContractJsonSerializer. Get
 * reports success as a bool and keeps any exception, while As returns the object or throws.
 */
using System;

using System.Runtime.Serialization.Json;

using System.IO;

namespace WeltaZo.Core.Conversions.Json
{
    internal class JsonResponse
    {
        private string _raw;
        private Exception _exception;

        public JsonResponse(string raw)
        {
            Raw = raw;
        }

        public string Raw
        {
            get { return _raw; }
            private set { _raw = value; }
        }

        /// <summary>
        /// True only when deserialization yields a non-null object. A failure is stored in LastEx,
        /// and a later success does not clear it.
        /// </summary>
        public bool Get<T>()
        {
            try
            {
                if (As<T>() != null)
                {
                    return true;
                }
            }
            catch (Exception lex)
            {
                LastEx = lex;
                return false;
            }
            return false;
        }

        public T As<T>()
        {
            DataContractJsonSerializer s = new DataContractJsonSerializer(typeof(T));

            using (MemoryStream ms = new MemoryStream())
            {
                using (StreamWriter sw = new StreamWriter(ms))
                {
                    sw.Write(Raw);
                    // Flush pushes the buffered text into the stream, and rewinding lets the
                    // serializer read it from the start; without either step it would read
                    // nothing.
                    sw.Flush();
                    ms.Position = 0;
                    return (T)s.ReadObject(ms);
                }
            }
        }

        public Exception LastEx
        {
            get { return _exception; }
            private set { _exception = value; }
        }
    }
}

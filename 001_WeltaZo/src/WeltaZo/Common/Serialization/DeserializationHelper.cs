/*
 * Holds one JSON string and reads it into any data contract type with DataContractJsonSerializer.
 * Validate tries that read and reports the result as a bool, storing any exception in LastFault.
 * GetObjectFromText returns the object and lets exceptions reach the caller.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;

namespace WeltaZo.Common.Serialization
{
    internal class DeserializationHelper
    {
        private string _json;
        private Exception _lastFault;

        public DeserializationHelper(string raw)
        {
            JSON = raw;
        }

        public string JSON
        {
            get { return _json; }
            private set { _json = value; }
        }

        /// <summary>
        /// Returns false both when the read throws and when it yields null, as for the JSON literal
        /// null. Only the throwing case sets LastFault, and a later success does not clear an
        /// earlier fault.
        /// </summary>
        public bool Validate<T>()
        {
            try
            {
                if (GetObjectFromText<T>() != null)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                LastFault = ex;
                return false;
            }

            return false;
        }

        public T GetObjectFromText<T>()
        {
            // A new serializer is built for each call, since T can differ between calls.
            DataContractJsonSerializer deserializer = new DataContractJsonSerializer(typeof(T));

            using (MemoryStream ms = new MemoryStream())
            {
                // StreamWriter writes UTF-8, which the serializer reads. Flush moves the buffered
                // text into ms, and Position = 0 makes ReadObject start at the first byte.
                using (StreamWriter sw = new StreamWriter(ms))
                {
                    sw.Write(JSON);
                    sw.Flush();
                    ms.Position = 0;

                    return (T)deserializer.ReadObject(ms);
                }
            }
        }

        public Exception LastFault
        {
            get { return _lastFault; }
            private set { _lastFault = value; }
        }
    }
}

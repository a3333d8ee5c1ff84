/*
 * Wraps a raw JSON string and turns it into a data-contract object with
 * DataContractJsonSerializer. DeserializeInto lets errors propagate; TryDeserializeInto reports
 * success as a bool and keeps any caught exception in the Exception property.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System.IO;

namespace WeltaZo.Carriers.Gso.Helpers
{
    class JsonDeserializer
    {
        private string mRaw;
        private Exception _ex;

        public JsonDeserializer(string raw)
        {
            this.Raw = raw;
        }
        public string Raw
        {
            get { return mRaw; }
            private set { mRaw = value; }
        }

        public bool TryDeserializeInto<T>()
        {
            try
            {
                // The parsed object is not kept, so a caller that needs it must deserialize again.
                // A null result returns false without setting Exception, so an earlier error may
                // still be visible there.
                if (DeserializeInto<T>() != null)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                this.Exception = ex;
                return false;
            }
            return false;
        }

        public T DeserializeInto<T>()
        {
            DataContractJsonSerializerSettings settings = new DataContractJsonSerializerSettings();
            // DateTime members are read in the round-trip "O" format.
            settings.DateTimeFormat = new DateTimeFormat("O");
            var serializer = new DataContractJsonSerializer(
                typeof(T), settings
                );
            using (var ms = new MemoryStream())
            using (var writer = new StreamWriter(ms))
            {
                // The string goes through a UTF-8 StreamWriter, is flushed, and the stream is
                // rewound so ReadObject starts at the first byte.
                writer.Write(Raw);
                writer.Flush();
                ms.Position = 0;
                return (T)serializer.ReadObject(ms); 
            }
        }

        public Exception Exception
        {
            get { return _ex; }
            private set { _ex = value; }
        }
    }
}

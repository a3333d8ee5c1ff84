/*
 * Turns objects of one fixed type into JSON with a single DataContractJsonSerializer. It writes
 * each object into a caller's stream and also keeps a string copy. After SerializeObjectToStream,
 * WasSerialized, SerializedJson and SerializationError report how the string copy went.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;

namespace WeltaZo.Common.Serialization
{
    internal class SerializationHelper
    {
        private bool _wasSerialized = false;
        private string _serializationError = null;
        private string _serializedJson = null;

        /// <summary>
        /// Built once in the constructor for objectType and reused by every SerializeObjectToStream
        /// call.
        /// </summary>
        private DataContractJsonSerializer _serializer;

        public SerializationHelper(Type objectType)
        {
            _serializer = new DataContractJsonSerializer(objectType);
        }

        public void SerializeObjectToStream(Stream targetStream, object obj)
        {
            // This write to targetStream sits outside the try, so its exceptions reach the caller
            // and the status properties stay unchanged.
            _serializer.WriteObject(targetStream, obj);

            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The object is serialized a second time into a private buffer to capture the
                    // text. Only failures of this second write are caught and recorded.
                    _serializer.WriteObject(ms, obj);
                    // Rewinding is needed because WriteObject leaves the position at the end, and
                    // reading from there would give an empty string.
                    ms.Position = 0;

                    using (StreamReader sr = new StreamReader(ms))
                    {
                        SerializedJson = sr.ReadToEnd();

                        // On success, any SerializationError from an earlier call stays in place.
                        // On failure, SerializedJson keeps its earlier value.
                        WasSerialized = true;
                    }
                }
            }
            catch(Exception ex) {

                SerializationError = ex.Message;
                WasSerialized = false;
            }
        }

        public bool WasSerialized
        {
            get { return _wasSerialized; }
            private set { _wasSerialized = value; }
        }
        public string SerializationError
        {
            get { return _serializationError; }
            private set { _serializationError = value; }
        }
        public string SerializedJson
        {
            get { return _serializedJson; }
            private set { _serializedJson = value; }
        }
    }
}

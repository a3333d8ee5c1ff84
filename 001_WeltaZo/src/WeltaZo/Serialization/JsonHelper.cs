/*
 * Wraps DataContractJsonSerializer to turn objects into JSON text and JSON text back into objects.
 * The constructor fixes one serializer for one type. The two Serialize overloads use that
 * serializer and report through Success, ErrorMessage and Json instead of returning a value.
 * TryDeserialize builds its own serializer for T and reports through its return value and out
 * parameters.
 */
namespace WeltaZo.Serialization
{
    using System;
    using System.IO;
    using System.Runtime.Serialization.Json;

    internal class JsonHelper
    {

        private bool _success;
        private string _errorMessage;
        private string _json;
        private DataContractJsonSerializer _serializer;

        /// <summary>
        /// Serialize calls must pass objects that this type's serializer can write. Otherwise
        /// WriteObject throws, and the overloads record Success as false.
        /// </summary>
        public JsonHelper(Type objectType)
        {
            Serializer = new DataContractJsonSerializer(objectType);
        }

        /// <summary>
        /// Read Success before Json or ErrorMessage, because a later call clears neither of them:
        /// after a failure Json still holds the previous output.
        /// </summary>
        public void Serialize(object obj)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Serializer.WriteObject(memoryStream, obj);
                    memoryStream.Position = 0; //reset to be able to read the data fully
                    using (StreamReader reader = new StreamReader(memoryStream))
                    {
                        Json = reader.ReadToEnd();
                        Success = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                Success = false;
            }
        }

        public void Serialize(Stream targetStream, object obj)
        {
            // This write sits outside the try, so an exception here reaches the caller and leaves
            // Success unchanged. After it, the object is written a second time into memory only to
            // fill Json.
            Serializer.WriteObject(targetStream, obj);
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Serializer.WriteObject(memoryStream, obj);
                    memoryStream.Position = 0; //reset to be able to read the data fully
                    using (StreamReader reader = new StreamReader(memoryStream))
                    {
                        Json = reader.ReadToEnd();
                        Success = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                Success = false;
            }
        }

        public Boolean TryDeserialize<T>(String raw, out T result, out Exception conversionError)
        {
            conversionError = null;
            try
            {
                // Uses a fresh serializer for T, independent of the type given to the constructor.
                DataContractJsonSerializer localDeserializer = new DataContractJsonSerializer(typeof(T));
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (StreamWriter writer = new StreamWriter(memoryStream))
                    {
                        writer.Write(raw);
                        // Flush pushes the buffered text into the stream before it is rewound;
                        // without it ReadObject would see an empty or partial stream. A null or
                        // empty raw leaves the stream empty, so parsing fails and the method
                        // returns false.
                        writer.Flush();
                        memoryStream.Position = 0; //reset to be able to read the data fully

                        object objectResponse = localDeserializer.ReadObject(memoryStream);
                        result = (T)objectResponse;

                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                // On any exception, result is default(T), for example null for a contract class,
                // and the exception is handed back instead of thrown.
                result = default(T);
                conversionError = exception;
                return false;
            }
        }

        public bool Success
        {
            get { return _success; }
            private set => _success = value;
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            private set => _errorMessage = value;
        }

        public string Json
        {
            get { return _json; }
            private set => _json = value;
        }

        private DataContractJsonSerializer Serializer
        {
            get { return _serializer; }
            set => _serializer = value;
        }
    }

}

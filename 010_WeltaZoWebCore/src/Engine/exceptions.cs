/*
 * Defines two serializable exceptions with fixed messages: one for a service that returns no
 * response, one for input that cannot be converted for a named field and data type. Each has
 * constructors with and without an inner exception.
 */
using System;
using System.Runtime.Serialization;


namespace WeltaZo.Web.Core.Engine
{
    class ServiceNoResponseException : Exception, ISerializable
    {
        public static readonly string message = "No response returned from the service";

        public ServiceNoResponseException() : base(message) { }
        public ServiceNoResponseException(Exception innerException) : base(message, innerException) { }

        protected ServiceNoResponseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    class InputConverterException : Exception, ISerializable
    {

        /// <summary>
        /// Filled by forField then dataType, e.g. ("age", "int") gives "Input not valid for field:
        /// age type: int".
        /// </summary>
        protected static readonly string messageFormat = "Input not valid for field: {0} type: {1}";

        public InputConverterException(string forField, string dataType) : base(String.Format(messageFormat, forField, dataType)) { }
        public InputConverterException(string forField, string dataType, Exception innerException) : base(String.Format(messageFormat, forField, dataType), innerException) { }

        /// <summary>
        /// Used during deserialization.
        /// </summary>
        protected InputConverterException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }
}

/*
 * Exception raised by DTO loading when the source object is null or cannot be cast to the expected
 * reader or row type.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.Helpers.Data
{
    public class NullDataException : Exception, ISerializable
    {
        public NullDataException()
            : base()
        {

        }

        public NullDataException(string message)
            : base(message)
        {

        }

        public NullDataException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        /// <summary>
        /// Serialization constructor, which rebuilds the exception from SerializationInfo through
        /// the base Exception.
        /// </summary>
        protected NullDataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}

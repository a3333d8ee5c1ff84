/*
 * Exception raised by DTO loading when a data reader has no records to read.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.Helpers.Data
{
    public class DataNotFoundException : Exception, ISerializable
    {
        public DataNotFoundException()
            : base()
        {

        }

        public DataNotFoundException(string message)
            : base(message)
        {

        }

        public DataNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        /// <summary>
        /// Serialization constructor, which restores the exception's state from SerializationInfo
        /// through the base Exception.
        /// </summary>
        protected DataNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}

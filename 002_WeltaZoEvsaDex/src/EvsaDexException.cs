/*
 * An exception type that carries a message and, optionally, the inner exception that caused it.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.EvsaDex
{
    public class EvsaDexException : Exception
    {
        public EvsaDexException(string message) : base(message)
        {
        }

        public EvsaDexException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data, and derived types can chain to it.
        /// </summary>
        protected EvsaDexException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

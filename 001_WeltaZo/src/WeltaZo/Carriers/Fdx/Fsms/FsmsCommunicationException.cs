/*
 * Exception raised for a failed exchange with the Fsms service; the parameterless form falls back
 * to the shared ErrorMessage text.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Fdx.Fsms
{
    internal class FsmsCommunicationException : Exception, ISerializable
    {
        public static readonly string ErrorMessage = "Communications Error(Fsms)";

        public FsmsCommunicationException() : this(ErrorMessage) { }

        public FsmsCommunicationException(string message) : base(message) { }

        public FsmsCommunicationException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Rebuilds the exception from serialized data through the base Exception constructor.
        /// </summary>
        public FsmsCommunicationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}

/*
 * Exception for an error the Fsms service reported while shipping, holding its code, plain message
 * and full reply; every non-serialization constructor files it under the same carrier system rule
 * number.
 */
using System;
using System.Runtime.Serialization;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Fdx.Fsms
{
    internal class FsmsShippingException : WeltaZoException, ISerializable
    {
        private static int CARRIER_SYSTEM_RULE = 903;

        /// <summary>
        /// The base message gets an "(Fsms)" suffix, so "Bad weight" becomes "Bad weight(Fsms)",
        /// while ErrorMessage keeps the text without the suffix.
        /// </summary>
        public FsmsShippingException(string errorCode, string errorMessage, FsmsReply reply) : this($"{errorMessage}(Fsms)")
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
            Reply = reply;
        }

        protected FsmsShippingException(string message) : base(message, CARRIER_SYSTEM_RULE) { }

        protected FsmsShippingException(string message, Exception innerException) : base(message, CARRIER_SYSTEM_RULE, innerException) { }

        protected FsmsShippingException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public string ErrorCode { get; protected set; }
        public string ErrorMessage { get; protected set; }
        public FsmsReply Reply { get; protected set; }
    }
}

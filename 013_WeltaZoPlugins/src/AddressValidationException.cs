/*
 * Base exception for address validation failures, carrying only a message and an optional inner
 * exception. AddressNotValidException derives from it, so a handler that catches this type also
 * catches that one.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
    [Serializable]
    public class AddressValidationException : Exception
    {
		public AddressValidationException()
			: base()
        {
        }

        public AddressValidationException(string message)
            : base(message)
        {
        }

        public AddressValidationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected AddressValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

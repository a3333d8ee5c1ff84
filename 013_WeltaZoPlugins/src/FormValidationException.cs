/*
 * Exception for form validation failures, carrying a message and an optional inner exception. It
 * derives directly from Exception, so handlers for AddressValidationException do not catch it.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
	[Serializable]
    public class FormValidationException : Exception
    {
		public FormValidationException()
			: base()
        {
        }

        public FormValidationException(string message)
            : base(message)
        {
        }

        public FormValidationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected FormValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

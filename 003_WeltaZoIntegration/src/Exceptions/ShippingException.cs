using System;
using System.Web;
using System.Runtime.Serialization;

namespace WeltaZo.Integration.Exceptions
{
    /// <summary>
    /// Lets callers tell shipping failures apart from rating or management ones, while still
    /// catching all of them through WeltaZoException.
    /// </summary>
    public class ShippingException : WeltaZoException
    {
        public ShippingException()
			: base()
        {
            //This class does nothing but declaring every exception constructor that the base class does.
        }

        public ShippingException(string message, int number)
			: base(message, number)
        {
            //This class does nothing but declaring every exception constructor that the base class does.
        }

        public ShippingException(string message, int number, Exception innerException)
			: base(message, number, innerException)
        {
            //This class does nothing but declaring every exception constructor that the base class does.
        }

        /// <summary>
        /// Used by the runtime to restore the exception after serialization.
        /// </summary>
        protected ShippingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
            //This class does nothing but declaring every exception constructor that the base class does.
        }
    }
}

using System;
using System.Web;
using System.Runtime.Serialization;

namespace WeltaZo.Integration.Exceptions
{
    /// <summary>
    /// Both the message and the error number pass to WeltaZoException unchanged, so this type adds
    /// no state.
    /// </summary>
    public class ManagementException : WeltaZoException
    {
        public ManagementException()
			: base()
        {
            //This class does nothing but declaring every exception constructor that the base class does.
        }

        public ManagementException(string message, int number)
			: base(message, number)
        {
            //This class does nothing but declaring every exception constructor that the base class does.
        }

        public ManagementException(string message, int number, Exception innerException)
			: base(message, number, innerException)
        {
            //This class does nothing but declaring every exception constructor that the base class does.
        }

        /// <summary>
        /// Without this constructor, deserializing a serialized ManagementException fails at
        /// runtime.
        /// </summary>
        protected ManagementException(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
            //This class does nothing but declaring every exception constructor that the base class does.
        }

    }
}

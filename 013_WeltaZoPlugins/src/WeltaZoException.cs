/*
 * General exception type for the library, carrying a message and an optional inner exception. None
 * of the other exception types here derive from it, so catching it does not catch them.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
    [Serializable]
    public class WeltaZoException : Exception
    {
        public WeltaZoException()
            : base()
        {
        }

        public WeltaZoException(string message)
            : base(message)
        {
        }

        public WeltaZoException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected WeltaZoException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

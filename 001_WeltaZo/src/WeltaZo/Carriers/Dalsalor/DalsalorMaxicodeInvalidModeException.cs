/*
 * An exception type carrying a message and optional inner exception, marked serializable with a
 * matching deserialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dalsalor
{
    namespace Label
    {
        [Serializable]
        internal class DalsalorMaxicodeInvalidModeException : Exception, ISerializable
        {
            public DalsalorMaxicodeInvalidModeException(string message) : base(message)
            {
            }

            /// <summary>
            /// Wraps an underlying exception so its stack and details stay reachable through
            /// InnerException.
            /// </summary>
            public DalsalorMaxicodeInvalidModeException(string message, Exception innerException) : base(
                message, innerException)
            {
            }

            /// <summary>
            /// Rebuilds the exception from serialized data; protected so derived types can chain to
            /// it.
            /// </summary>
            protected DalsalorMaxicodeInvalidModeException(SerializationInfo info, StreamingContext context) : base(info,
                context)
            {
            }
        }
    }
}

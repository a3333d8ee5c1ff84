/*
 * WeltaZoException is the root exception type of this integration. It adds one read-only integer
 * code, Number, to System.Exception. A constructor given a message but no code stores -1. The
 * parameterless and serialization constructors leave the field at its default of 0. Subclasses
 * pass their own codes through the number-taking constructors.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Integration.Exceptions
{
    public class WeltaZoException : Exception, ISerializable
    {
        /// <summary>
        /// The code is set only in a constructor and read through Number. It is protected, so
        /// subclasses can see it.
        /// </summary>
        protected readonly int number;
        public WeltaZoException() : base()
        {
            
        }

        public WeltaZoException(string message) 
            : this(message, -1)
        {
            
        }

        public WeltaZoException(string message, int number) : base(message)
        {
            this.number = number;
        }

        public WeltaZoException(string message, Exception innerException) 
            : this(message, -1, innerException)
        {
        }

        public WeltaZoException(string message, int number, Exception innerException) 
            : base(message, innerException)
        {
            this.number = number;
        }

        protected WeltaZoException(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
            
        }

        /// <summary>
        /// The property is virtual, so a subclass can report a code that is worked out elsewhere
        /// instead of the stored field.
        /// </summary>
        public virtual int Number
        {
            get { return number; }
        }
    }
}

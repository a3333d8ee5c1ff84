/*
 * This is a business-rule exception. Apart from the parameterless form, every constructor needs an
 * explicit code, so it never falls back to the base default of -1.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Integration.Exceptions
{
    public class WeltaZoRuleException : WeltaZoException, ISerializable
    {
        public WeltaZoRuleException() : base()
        {
            
        }

        public WeltaZoRuleException(string message, int number) : base(message, number)
        {
            
        }

        public WeltaZoRuleException(string message, int number, Exception innerException) 
            : base(message, number, innerException)
        {
        }

        protected WeltaZoRuleException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            
        }
    }
}

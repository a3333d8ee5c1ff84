/*
 * An exception type in the WeltaZoException family, with the standard constructors. Each
 * constructor passes its arguments straight to the base, so Number keeps the base default of -1
 * when a message is given.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Integration.Exceptions
{
    public class CarrierModuleException : WeltaZoException, ISerializable
    {
        public CarrierModuleException() : base()
        {
            
        }

        public CarrierModuleException(string message) : base(message)
        {
            
        }

        public CarrierModuleException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected CarrierModuleException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            
        }
    }
}

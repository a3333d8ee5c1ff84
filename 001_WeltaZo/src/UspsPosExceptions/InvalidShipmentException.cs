/*
 * Rule exception for an invalid shipment, always carrying exception number 903. Its constructors
 * pass a message, an optional inner exception, or serialization data straight to the base class.
 */
using WeltaZo.Integration.Exceptions;
using System;
using System.Runtime.Serialization;

namespace UspsPosExceptions
{
    internal class InvalidShipmentException : WeltaZo.Integration.Exceptions.WeltaZoRuleException
    {
        /// <summary>
        /// UspsApiErrorException uses the same number, so the number alone does not tell these two
        /// exceptions apart.
        /// </summary>
        private const int exceptionNumber = 903;


        public InvalidShipmentException(string message)
            : base(message, exceptionNumber)
        { }

        public InvalidShipmentException(string message, System.Exception innerException)
            : base(message, exceptionNumber, innerException)
        {
        }

        protected InvalidShipmentException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}

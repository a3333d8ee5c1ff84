/*
 * Represents a Dhl module failure, passing its message and any inner exception to
 * CarrierModuleException, with no error code and no serialization constructor.
 */
using System;

namespace DhlCarrierIntegration
{
    internal class ShipperFailureException : WeltaZo.Integration.Exceptions.CarrierModuleException
    {
        public ShipperFailureException(string errorMessage) : base(errorMessage)
        {
        }

        public ShipperFailureException(string errorMessage, Exception innerException) : base(errorMessage, innerException)
        {
        }
    }
}

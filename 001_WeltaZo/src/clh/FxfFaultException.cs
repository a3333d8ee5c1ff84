/*
 * Fault exception for FXF web service errors, with code 903; the constructors append "(FXF
 * WebServices)" directly to the message, so "Timeout" becomes "Timeout(FXF WebServices)".
 */
using System;
using WeltaZo.Integration.Exceptions;

namespace clh
{
    class FxfFaultException : WeltaZoFaultException
    {
        private static int ErrorCode = 903;

        public FxfFaultException(string errorMessage)
            : base(String.Format("{0}(FXF WebServices)", errorMessage), ErrorCode)
        {
        }

        public FxfFaultException(string errorMessage, Exception innerException)
            : base(String.Format("{0}(FXF WebServices)", errorMessage), ErrorCode, innerException)
        {
        }
    }
}

/*
 * Rule-exception counterpart of FxfFaultException: it uses the same code 903 and the same "(FXF
 * WebServices)" suffix, but derives from WeltaZoRuleException.
 */
using WeltaZo.Integration.Exceptions;
using System;

namespace clh
{
    class FxfRuleException : WeltaZoRuleException
    {
        private static int ErrorCode = 903;

        public FxfRuleException(string errorMessage)
            : base(String.Format("{0}(FXF WebServices)", errorMessage), ErrorCode)
        {
        }

        public FxfRuleException(string errorMessage, Exception innerException)
            : base(String.Format("{0}(FXF WebServices)", errorMessage), ErrorCode, innerException)
        {
        }
    }
}

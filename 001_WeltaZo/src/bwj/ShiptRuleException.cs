/*
 * Rule exception with error number 903. "(Shipt)" is appended with no space, so "Bad zip" becomes
 * "Bad zip(Shipt)".
 */
using System;
using WeltaZo.Integration.Exceptions;

namespace bwj
{
    internal class ShiptRuleException : WeltaZoRuleException
    {
        private const int ShiptErrorNumber = 903;

        public ShiptRuleException(string errorMessage) : base(errorMessage + "(Shipt)", ShiptErrorNumber)
        { }

        public ShiptRuleException(string errorMessage, Exception innerException) : base(errorMessage + "(Shipt)", ShiptErrorNumber, innerException) 
        { }
    }
}

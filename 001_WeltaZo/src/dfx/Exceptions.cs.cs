/*
 * A rule exception for DHL that adds "(Dhl)" directly to the message. For example, "Bad weight"
 * becomes "Bad weight(Dhl)". It always passes error number 903 to the base class.
 */
using WeltaZo.Integration.Exceptions;
using System;

namespace dfx
{
    internal class DhlRuleException : WeltaZoRuleException
    {
        /// <summary>
        /// Both constructors send this number to WeltaZoRuleException.
        /// </summary>
        private static int ErrorNumber = 903;

        public DhlRuleException(string errorMessage)
            : base(string.Format("{0}(Dhl)", errorMessage), ErrorNumber)
        {
        }

        public DhlRuleException(string errorMessage, Exception innerException)
            : base(string.Format("{0}(Dhl)", errorMessage), ErrorNumber, innerException)
        {
        }
    }
}

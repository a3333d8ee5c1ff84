using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Stp
{
    using System;

    /// <summary>
    /// Every message gets "(STP)" appended with no space, for example "Bad address" becomes "Bad
    /// address(STP)".
    /// </summary>
    internal class StampsRuleException : WeltaZoRuleException
    {
        /// <summary>
        /// This is the error code assigned to all Stamps faults.
        /// </summary>
        private static int ErrorCode = 903;

        public StampsRuleException(string errorMessage)
            : base(string.Format("{0}(STP)", errorMessage), ErrorCode)
        {
        }

        public StampsRuleException(string errorMessage, Exception innerException)
            : base(string.Format("{0}(STP)", errorMessage), ErrorCode, innerException)
        {
        }
    }

    /// <summary>
    /// Shares error code 903 with the rule exception, so the code alone cannot tell the two apart.
    /// </summary>
    internal class StampsFaultException : WeltaZoFaultException
    {
        /// <summary>
        /// This is the error code assigned to all Stamps faults.
        /// </summary>
        private static int ErrorCode = 903;

        public StampsFaultException(string errorMessage)
            : base(string.Format("{0}(STP)", errorMessage), ErrorCode)
        {
        }

        public StampsFaultException(string errorMessage, Exception innerException)
            : base(string.Format("{0}(STP)", errorMessage), ErrorCode, innerException)
        {
        }
    }
}

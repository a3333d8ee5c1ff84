namespace WeltaZo.Carriers.End {
    using System;
    using WeltaZo.Integration.Exceptions;

    /// <summary>
    /// Endicia Rule Exception thrown if any validation rule violations occur
    /// </summary>
    internal class EndiciaRuleException : WeltaZoRuleException {

        /// <summary>
        /// Shares error number 903 with EndiciaFaultException, so the number alone does not tell a
        /// rule violation from a fault.
        /// </summary>
        private static int ErrorNumber = 903;

        /// <summary>
        /// Initializes a new instance of the <see cref="EndiciaRuleException"/> class.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        public EndiciaRuleException(string errorMessage) : base(string.Format("{0}(Endicia)", errorMessage), ErrorNumber) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndiciaRuleException"/> class.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="innerException">The inner exception.</param>
        public EndiciaRuleException(string errorMessage, Exception innerException) : base(string.Format("{0}(Endicia)", errorMessage), ErrorNumber, innerException) { }
    }
}

namespace WeltaZo.Carriers.End {
    using System;
    using WeltaZo.Integration.Exceptions;

    /// <summary>
    /// Endicia Fault Exception for internal errors
    /// </summary>
    internal class EndiciaFaultException : WeltaZoFaultException {

        /// <summary>
        /// Same error number as EndiciaRuleException. The exception type is what tells the two
        /// apart.
        /// </summary>
        private static int ErrorNumber = 903;

        /// <summary>
        /// Initializes a new instance of the <see cref="EndiciaFaultException"/> class.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        public EndiciaFaultException(string errorMessage) : base(string.Format("{0}(Endicia)", errorMessage), ErrorNumber) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndiciaFaultException"/> class.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="innerException">The inner exception.</param>
        public EndiciaFaultException(string errorMessage, Exception innerException) : base(string.Format("{0}(Endicia)", errorMessage), ErrorNumber, innerException) { }
    }
}

namespace WeltaZo.Carriers.End {

    /// <summary>
    /// Endicia Fault Exception when the account status or postage balance is not available
    /// </summary>
    internal class EndiciaBalanceUnavailableException : EndiciaFaultException {

        /// <summary>
        /// Fixed message used when the account status or balance cannot be read.
        /// </summary>
        private const string ErrorMessage = "Account Status/Postage Balance not available";

        /// <summary>
        /// Initializes a new instance of the <see cref="EndiciaBalanceUnavailableException"/> class.
        /// </summary>
        public EndiciaBalanceUnavailableException() : base(ErrorMessage) { }
    }
}

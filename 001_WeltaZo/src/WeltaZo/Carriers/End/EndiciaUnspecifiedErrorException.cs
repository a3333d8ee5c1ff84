namespace WeltaZo.Carriers.End {

    /// <summary>
    /// Endicia Fault Exception when the server returns a generic unspecified error
    /// </summary>
    internal class EndiciaUnspecifiedErrorException : EndiciaFaultException {

        /// <summary>
        /// Fixed message. The base constructor appends "(Endicia)" and error number 903.
        /// </summary>
        private const string ErrorMessage = "Transation failed. Unspecified error returned from the server.";

        /// <summary>
        /// Initializes a new instance of the <see cref="EndiciaUnspecifiedErrorException"/> class.
        /// </summary>
        public EndiciaUnspecifiedErrorException() : base(ErrorMessage) { }
    }
}

namespace WeltaZo.Carriers.End {

    /// <summary>
    /// Endicia Fault Exception when no response is received from the service
    /// </summary>
    internal class EndiciaServiceUnavailableException : EndiciaFaultException {

        /// <summary>
        /// Fixed message raised when the service gives no response. It carries error number 903.
        /// </summary>
        private const string ErrorMessage = "Endicia Label Service is unavailable. No repsonse from the server.";

        /// <summary>
        /// Initializes a new instance of the <see cref="EndiciaServiceUnavailableException"/> class.
        /// </summary>
        public EndiciaServiceUnavailableException() : base(ErrorMessage) { }
    }
}

using System;

namespace aDE {
    /// <summary>
    /// Fault errors from the carrier, all using code 903 and a "(DALSALOR WebServices)" message suffix.
    /// </summary>
    internal class UpgFaultException : WeltaZo.Integration.Exceptions.WeltaZoFaultException {
        private static int ErrorCode = 903;

        public UpgFaultException(string errorMessage) : base($"{errorMessage}(DALSALOR WebServices)", ErrorCode){
        }

        public UpgFaultException(string errorMessage, System.Exception innerException)
            : base($"{errorMessage}(DALSALOR WebServices)", ErrorCode, innerException){
        }
    }
}

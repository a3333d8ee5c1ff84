using System;

namespace aDE {
    /// <summary>
    /// Rule errors from the carrier, all using code 903 and a "(DALSALOR WebServices)" message suffix.
    /// </summary>
    internal class UpgRuleException : WeltaZo.Integration.Exceptions.WeltaZoRuleException {
        private static int ErrorCode = 903;

        public UpgRuleException(string errorMessage) : base($"{errorMessage}(DALSALOR WebServices)", ErrorCode){
        }

        public UpgRuleException(string errorMessage, System.Exception innerException)
            : base($"{errorMessage}(DALSALOR WebServices)", ErrorCode, innerException){
        }
    }
}

/*
 * Fault exception with a fixed no-response message, taking code 903 and the message suffix from
 * UpgFaultException.
 */
namespace aDE {
    internal class UpgNoResponseException : UpgFaultException {
        private const string NoResponseMessage = "Transation failed. No response from server.";

        public UpgNoResponseException() : base(NoResponseMessage){
        }
    }
}

/*
 * Fault exception raised when the FXF server gives no response; it always carries one fixed
 * message.
 */
namespace clh
{
    class FxfNoResponseException : FxfFaultException
    {
        private const string NoResponseMessage = "Transation failed. No response from server.";

        public FxfNoResponseException() : base(NoResponseMessage)
        { 
        }
    }
}

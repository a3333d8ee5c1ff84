/*
 * Fault exception with a fixed no-response message; it inherits code 903 and the "(XPO API)"
 * suffix.
 */
namespace UW
{
    internal class XpoNoResponseException : XpoFaultException
    {
        private const string NoResponse = "Transation failed. No response from server.";

        public XpoNoResponseException()
            : base(NoResponse) { }
    }
}

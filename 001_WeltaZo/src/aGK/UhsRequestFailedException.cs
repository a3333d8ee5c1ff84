/*
 * Raised when the carrier returns no usable response. The message gets UhsFaultException's suffix
 * and code 903.
 */
namespace aGK
{
    using WeltaZo.Integration.Exceptions;

    internal class UhsRequestFailedException : UhsFaultException
    {
        private const string NoResponseMessage = "Transation failed. No response from server.";
        public UhsRequestFailedException()
            : base(UhsRequestFailedException.NoResponseMessage)
        {
        }
    }
}

using WeltaZo.Integration.Resources;

namespace WeltaZo.Integration.Exceptions
{
    /// <summary>
    /// A value the request names was not found; the message comes from the message key.
    /// </summary>
    public class NotFoundException : WeltaZoException
    {
        public NotFoundException(MessageKey key, params object[] args)
            : base(MessageManager.GetMessage(key, args), MessageManager.GetMessageNumber(key))
        {
        }
    }

    /// <summary>
    /// A value the request gives is not valid; the message comes from the message key.
    /// </summary>
    public class IsNotValidException : WeltaZoException
    {
        public IsNotValidException(MessageKey key, params object[] args)
            : base(MessageManager.GetMessage(key, args), MessageManager.GetMessageNumber(key))
        {
        }
    }
}

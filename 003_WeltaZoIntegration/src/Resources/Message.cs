/*
 * Holds a message text and its number together; both are fixed by the constructor and exposed
 * read-only.
 */
namespace WeltaZo.Integration.Resources
{
    public sealed class Message
    {
        #region Private Fields
        private readonly string messageStringField;
        private readonly int messageNumberField;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores both arguments as given, with no check, so a null message or any int number is
        /// accepted unchanged.
        /// </summary>
        public Message(string message, int number)
        {
            messageStringField = message;
            messageNumberField = number;
        }
        #endregion

        #region Public Properties
        public string MessageString
        {
            get { return messageStringField; }
        }

        public int MessageNumber
        {
            get { return messageNumberField; }
        }
        #endregion
    }
}

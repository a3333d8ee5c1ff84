using System;

namespace WeltaZo.Core
{
    /// <summary>
    /// A sequence number that a check digit cannot be calculated for.
    /// </summary>
    [Serializable]
    internal class InvalidSequenceException : Exception
    {
        public InvalidSequenceException(string message) : base(message)
        {
        }

        public InvalidSequenceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

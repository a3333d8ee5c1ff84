namespace PbiCarrier.Data
{
    internal static class TextExtensions
    {
        /// <summary>
        /// The text cut to at most the given length; null stays null.
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            return value != null && value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }
    }
}

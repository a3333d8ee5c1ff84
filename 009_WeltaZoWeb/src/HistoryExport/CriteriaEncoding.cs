using System;
using System.Text;

namespace WeltaZo.Web.HistoryExport
{
    /// <summary>
    /// Static helpers that turn criteria text into Base64 over UTF-8 for storage and back.
    /// </summary>
    internal sealed class CriteriaEncoding
    {
        static CriteriaEncoding()
        {
        }

        private CriteriaEncoding()
        {
        }

        /// <summary>
        /// Method that encodes a string such that it does not need to be performed multiple
        /// times on the same string.  This is necessary because searching may occur multiple
        /// times across the same search criteria and since it will be stored in the state of
        /// the webpage that there is no need to constantly recode the same value.
        /// </summary>
        public static string EncodeCriteria(string criteria)
        {
            // Base64 gives only ASCII letters, digits, +, / and =, so the value can be stored as
            // it is; this is not encryption.
            byte[] criteriaByte = Encoding.UTF8.GetBytes(criteria);
            return Convert.ToBase64String(criteriaByte);
        }

        /// <summary>
        /// Method that decodes the already encoded string usually provided by a call to EncodeCriteria.
        /// </summary>
        public static string DecodeCriteria(string encodedCriteria)
        {
            // Throws FormatException when the input is not valid Base64.
            byte[] encodedCriteriaByte = Convert.FromBase64String(encodedCriteria);
            return Encoding.UTF8.GetString(encodedCriteriaByte);
        }
    }
}

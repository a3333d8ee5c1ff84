/*
 * Cleans each row of the LSO close manifest before it is written out as CSV. PostProcessRow visits
 * the columns in order and writes each cleaned value back into the same row. ToPhone and FromPhone
 * are cut down to at most ten characters. Every other column becomes a string that keeps only
 * printable ASCII, with double quotes and commas removed.
 */
using System;
using System.Linq;
using System.Data;
using WeltaZo.Common;
using Extend;

namespace WeltaZo.Carriers.Lso
{
    internal class LsoDataFixer : RowPostProcessor
    {
        #region Methods

        public void PostProcessRow(DataRow row)
        {
            if (row == null)
                return;


            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                if (row.Table.Columns[i].ColumnName == "ToPhone" || row.Table.Columns[i].ColumnName == "FromPhone")
                {
                    // Phone values go through FormatPhone. When PhoneNumber reports the value
                    // valid, its Digits are padded with trailing spaces to the given length.
                    // Otherwise the trimmed value passed through RemoveNonNumeric is cut to that
                    // length.
                    row[i] = FormatPhone(row[i].ToString(), 10);
                }
                else
                    row[i] = Convert(row[i]);

            }
        }

        #endregion

        #region static Methods

        private static string FormatPhone(string value, int length)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            var phone = PhoneNumber.Parse(value);
            if (phone.IsValid)
                return phone.Digits.PadRight(length);

            var digits = value.Trim().RemoveNonNumeric();
            // Only overlong values are shortened here; shorter fallback values are returned
            // unpadded.
            if (digits.Length > length)
                return digits.Substring(0, length);
            return digits;
        }

        private static string Convert(object input)
        {
            // Null and DBNull cells both become an empty string, so no column is left null after
            // processing.
            if (input == null || input == DBNull.Value)
            {
                return string.Empty;
            }


            return Convert(input.ToString());
        }

        private static string Convert(string input)
        {
            if(string.IsNullOrEmpty(input)) return string.Empty;
            // A character is kept only when it is punctuation, whitespace, a letter or a digit,
            // its code is between 32 and 127, and it is neither a double quote (34) nor a comma
            // (44). Tabs and newlines (codes below 32) are dropped, and so are accented letters.
            // For example, Smith, "Jr" becomes Smith Jr, so the value cannot split the
            // comma-separated output.
            return new string(input.Where(x =>
                                 {
                                     if (char.IsPunctuation(x) || char.IsWhiteSpace(x) ||
                                         char.IsLetterOrDigit(x))
                                         {
                                             if (x > 31 && x < 128 &&
                                                 x != 34)
                                                 {
                                                     if(x!= (char)44)
                                                         return true;
                                                 }
                                         }
                                     return false;
                                 }).ToArray());
        }

        #endregion
    }
}

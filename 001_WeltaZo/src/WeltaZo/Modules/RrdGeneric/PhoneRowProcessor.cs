/*
 * Cleans phone columns in a data row. For each configured column that the row's table has, the
 * text is trimmed, reduced to digits and asterisks, and cut to a maximum length, and the result is
 * written back into the row.
 */
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using WeltaZo.Common;

namespace WeltaZo.Modules.RrdGeneric
{
    class PhoneRowProcessor : WeltaZo.Integration.Database.IDataRowFormatter
    {
        /// <summary>
        /// Maps a column name to its maximum length; RecipientPhone, capped at 20, is the one entry
        /// added.
        /// </summary>
        private Dictionary<string, int> maxLengths = new Dictionary<string, int>();

        public PhoneRowProcessor()
        {
            maxLengths.Add("RecipientPhone", 20);
        }

        public void Format(DataRow row)
        {
            if (row == null) return;

            foreach (var item in maxLengths)
            {
                // Columns the table lacks are skipped, so one processor works with any table.
                if (row.Table.Columns.Contains(item.Key))
                {
                    row[item.Key] = Trim(row[item.Key].ToString(), item.Value);
                }
            }
        }

        private static string Trim(string value, int length)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Removes every character that is not a digit or an asterisk. For example, "(555)
            // 123-4567 x89" becomes "555123456789"; anything past length characters is then
            // dropped.
            Regex rgx = new Regex("[^\\d*]", RegexOptions.Compiled);
            string result = rgx.Replace(value.Trim(), string.Empty);
            if (result.Length > length)
            {
                return result.Substring(0, length);
            }
            return result;
        }
    }
}

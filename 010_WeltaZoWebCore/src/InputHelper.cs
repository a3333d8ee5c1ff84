namespace WeltaZo.Web.Core
{
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Utility functions for sanitizing user input.
    /// </summary>
    public sealed class InputHelper
    {
        private InputHelper()
        {
            // No public ctor, all members are static.
        }

        /// <summary>
        /// Normalizes the specified input string by removing diacritics,
        /// replacing characters that have no 7-bit ASCII form with spaces
        /// and collapsing consecutive spaces.
        /// </summary>
        /// <param name="input">Raw text.</param>
        /// <returns>Normalized form of the specified input string</returns>
        public static string Normalize(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                // Null and empty input come back as they are, so null stays null here, unlike
                // RemoveConsecutiveSpaces on its own.
                return input;
            }

            // The order matters. Diacritics are stripped first so that "é" becomes "e" instead of
            // being turned into a space by the ASCII step.
            return RemoveConsecutiveSpaces(ToAscii(RemoveDiacritics(input)), false);
        }

        /// <summary>
        /// Removes the diacritics (accent marks such as ` ' ~ etc) from specified string.
        /// </summary>
        /// <param name="input">The original string.</param>
        /// <returns>Resulting string stripped of any diacritics.</returns>
        public static string RemoveDiacritics(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            // FormKD also folds compatibility characters. For example, "ﬁ" becomes "fi" and "²"
            // becomes "2" before the combining marks are dropped.
            string formD = input.Normalize(NormalizationForm.FormKD);

            int len = formD.Length;

            var sb = new StringBuilder();

            for (int i = 0; i < len; i++)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(formD[i]) != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(formD[i]);
                }
            }

            // Marks that survived the stripping are recombined, although only non-spacing marks
            // were removed.
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Returns the specified string as 7-bit ASCII text; every character
        /// that has no ASCII form is replaced by a space.
        /// </summary>
        /// <param name="input">The original string.</param>
        /// <returns>Resulting 7-bit ASCII string.</returns>
        public static string ToAscii(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            // Characters outside ASCII become a single space each. For example, "a€b" turns into
            // "a b", which the later space-collapsing step keeps to one space.
            byte[] bytes = Encoding.Convert(
                               Encoding.UTF8,
                               Encoding.GetEncoding(
                                   Encoding.ASCII.EncodingName,
                                   new EncoderReplacementFallback(" "),
                                   new DecoderExceptionFallback()),
                               Encoding.UTF8.GetBytes(input));

            return Encoding.ASCII.GetString(bytes);
        }

        /// <summary>
        /// Removes consecutive spaces.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="trim">if set to true [trim].</param>
        /// <returns>The input with consecutive spaces collapsed into one.</returns>
        /// <remarks>
        /// http://www.codeproject.com/csharp/faststringreplacement.asp?print=true
        /// </remarks>
        public static string RemoveConsecutiveSpaces(string input, bool trim)
        {
            if (string.IsNullOrEmpty(input))
            {
                // Unlike the other helpers, this returns an empty string for null input.
                return string.Empty;
            }

            var sb = new StringBuilder(1024);

            bool findMatch = false;

            for (int i = 0; i < input.Length; i++)
            {
                // The first space in a run is kept and the rest are skipped, so "a   b" becomes "a
                // b". Tabs and other whitespace are not collapsed.
                if (findMatch)
                {
                    if (input[i] != ' ')
                    {
                        findMatch = false;
                        sb.Append(input[i]);
                    }
                }
                else
                {
                    if (input[i] == ' ')
                    {
                        findMatch = true;
                        sb.Append(input[i]);
                    }
                    else
                    {
                        sb.Append(input[i]);
                    }
                }
            }

            return trim ? sb.ToString().Trim() : sb.ToString();
        }

        /// <summary>
        /// Parses the string.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>The parsed value, or 1</returns>
        public static int MakeInt32OrOne(string input)
        {
            return MakeInt32(input, 1);
        }

        /// <summary>
        /// Parses the string.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>The parsed value, or 0</returns>
        public static int MakeInt32OrZero(string input)
        {
            return MakeInt32(input, 0);
        }

        /// <summary>
        /// Parses the string.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The parsed value, or the default value</returns>
        public static int MakeInt32(string input, int defaultValue)
        {
            int i;

            if (!string.IsNullOrEmpty(input))
            {
                // Parsing uses the current culture. Whitespace or out-of-range text, such as
                // "3000000000", falls back to the default value.
                if ((int.TryParse(input, out i)))
                {
                    return i;
                }
            }

            return defaultValue;
        }

        public static decimal MakeDecimalOrZero(object value)
        {
            // DBNull is checked here so database column values can be passed in directly.
            if ((value == null) || (value == System.DBNull.Value))
            {
                return decimal.Zero;
            }

            var input = value.ToString();
            decimal rate;

            // Parsing uses the current culture, so "1,5" may parse differently depending on the
            // server's locale.
            if (decimal.TryParse(input, out rate))
            {
                return rate;
            }

            return decimal.Zero;
        }

        public static decimal FromMoneyString(string value)
        {
            decimal result;
            // NumberStyles.Any accepts currency symbols, grouping and parentheses, so
            // "($1,234.50)" parses to -1234.50 under en-US.
            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
                return result;

            return 0M;
        }
        public static bool MakeBoolean(string value)
        {
            bool output;
            if (!string.IsNullOrEmpty(value))
            {
                // Only "true" or "false", in any case, parses; "1" and "yes" give false.
                if ((bool.TryParse(value, out output)))
                {
                    return output;
                }
            }

            return false;
        }
    }
}

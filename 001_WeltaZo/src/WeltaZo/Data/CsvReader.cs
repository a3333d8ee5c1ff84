/*
 * Parses comma-separated text one row at a time and returns each row's fields as strings. ReadRow
 * calls ReadField until it returns null, and ReadField pulls characters through ReadChar. ReadChar
 * refills a 4096-character buffer from the reader, while the endOfLine and endOfStream flags carry
 * state between these calls.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace WeltaZo.Data
{
    internal class CsvReader
    {
        private int bufferPosition;
        private int bufferLength;
        private bool endOfStream;
        private bool endOfLine;
        private TextReader reader;
        private char[] buffer = new char[4096];

        /// <summary>
        /// Lines are skipped before anything is buffered, so ReadLine and the later ReadBlock calls
        /// consume the reader in order.
        /// </summary>
        public CsvReader(TextReader s, int beginAtLine)
        {
            reader = s;
            for (int i = 0; i < beginAtLine; i++)
            {
                reader.ReadLine();
            }
        }

        public bool EndOfStream
        {
            get { return endOfStream; }
        }

        /// <summary>
        /// For the line a,"b ""x""",c followed by CRLF, this returns a, b "x" and c. The doubled
        /// quotes collapse, CRLF is consumed as one break, and the next null from ReadField ends
        /// the row.
        /// </summary>
        public string[] ReadRow()
        {
            List<string> lst = new List<string>();
            while (true)
            {
                string s = ReadField();
                if (s == null)
                {
                    return lst.ToArray();
                }
                lst.Add(s);
                continue;
            }
        }

        private string ReadField()
        {
            // A line break ended the previous field, so this call reports the end of the row and
            // clears the flag for the next row.
            if (endOfLine)
            {
                endOfLine = false;
                return null;
            }
            bool inQuotes = false;
            bool firstCharacter = true;
            bool atQuotesEnd = false;
            StringBuilder returnString = new StringBuilder();

            while (true)
            {
                char ch = ReadChar(true);

                if (endOfStream)
                {
                    // A field that is still empty when the stream ends is not returned, so a
                    // trailing comma just before the end of the stream yields no final empty
                    // field.
                    if (returnString.Length > 0)
                    {
                        return returnString.ToString();
                    }
                    return null;
                }
                if ((atQuotesEnd || !inQuotes) && ch == ',')
                {
                    return returnString.ToString();
                }
                if ((firstCharacter || atQuotesEnd || !inQuotes) && (ch == '\n' || ch == '\r'))
                {
                    endOfLine = true;
                    if (ch == '\r' && ReadChar(false) == '\n')
                    {
                        ReadChar(true);
                    }
                    return returnString.ToString();
                }
                // Leading spaces are dropped only until the first significant character.
                if (firstCharacter && ch == ' ')
                {
                    continue;
                }
                if (firstCharacter && ch == '"')
                {
                    inQuotes = true;
                    firstCharacter = false;
                }
                else if (firstCharacter)
                {
                    firstCharacter = false;
                    returnString.Append(ch);
                }
                else if (ch == '"' && inQuotes)
                {
                    // Inside quotes, a doubled quote becomes one literal quote. A single quote
                    // closes the quoted part, so a following comma or line break can end the
                    // field.
                    if (ReadChar(false) == '"')
                    {
                        returnString.Append(ReadChar(true));
                    }
                    else
                    {
                        atQuotesEnd = true;
                    }
                }
                else
                {
                    returnString.Append(ch);
                }
            }
        }

        /// <summary>
        /// Passing false peeks at the next character without advancing, and it still triggers a
        /// buffer refill at the boundary.
        /// </summary>
        private char ReadChar(bool eat)
        {
            if (bufferPosition >= bufferLength)
            {
                bufferLength = reader.ReadBlock(buffer, 0, buffer.Length);
                if (bufferLength == 0)
                {
                    endOfStream = true;
                    return '\0';
                }
                bufferPosition = 0;
            }
            if (eat)
                return buffer[bufferPosition++];
            else
                return buffer[bufferPosition];
        }
    }
}

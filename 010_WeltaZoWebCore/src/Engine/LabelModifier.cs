/*
 * Rewrites printer label data: ZPL held as bytes or in a StringBuilder, EPL-style lines, and lines
 * with a numeric field at offset 7. Every member is static and works only on its own arguments, so
 * there is no shared state and no required call order. ShiftDown walks ZPL bytes once, injecting
 * extra content after each ^XA, raising the second ^FO/^FT coordinate and skipping past ^LL, ^PO,
 * ^PR and ^MD. Modifiy picks a rewrite by exact printer name, sharing InsertZplBeforeEnd with
 * ResetHomePosition for ZPL. The nested ZplWithImage does insertion and command removal on byte
 * arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace WeltaZo.Web.Core.Engine
{
    public sealed class LabelModifier
    {
        /// <summary>
        /// Private constructor: the class is only a holder for static helpers.
        /// </summary>
        private LabelModifier()
        {

        }

        /// <summary>
        /// Edits the StringBuilder in place, putting ^LH0,0^FWN just ahead of the closing ^XZ.
        /// </summary>
        public static void ResetHomePosition(string printer, StringBuilder label)
        {
            // Printer names are compared exactly and case-sensitively; any other value, including
            // "Zebra200dpi EPL", leaves the label unchanged.
            if (printer == "Zebra200dpi")
            {
                InsertZplBeforeEnd(label, "^LH0,0^FWN");
            }
        }

        /// <summary>
        /// Builds a new array and leaves source untouched. Every CR and LF byte is left out, so the
        /// result has no line breaks.
        /// </summary>
        public static byte[] ShiftDown(byte[] source, byte[] additionalContent, int down = 406)
        {
            // 94 is the ASCII code of '^', the ZPL command prefix.
            byte Begin = 94;
            var _source = source;
            List<byte> source01 = new List<byte>(_source.Length);
            for (int i = 0; i < _source.Length; i++)
            {
                if (_source[i] == Begin)
                {
                    // The key is the caret plus the next two bytes read as characters, e.g. ^XA,
                    // ^LL or ^FO.
                    string sourcekey = "^" + Convert.ToChar(_source[i + 1]) + Convert.ToChar(_source[i + 2]);
                    if (sourcekey == "^XA")
                    {
                        // Jumps over "XA" so the loop resumes after it; additionalContent is
                        // written once for every ^XA in the stream.
                        i = i + 2;
                        source01.AddRange(Encoding.ASCII.GetBytes("^XA"));
                        source01.AddRange(additionalContent);
                        continue;
                    }
                    else if (sourcekey == "^LL")
                    {
                        // Moves to the second key letter, then past the digits of the length
                        // value; the byte that ends the digits goes through the shared copy step
                        // at the bottom.
                        i = i + 2;
                        if (i + 1 < _source.Length)
                        {
                            ++i;
                            while (Char.IsDigit(Convert.ToChar(_source[i])))
                            {
                                ++i;
                            }
                        }
                        else
                        {
                            // A key too close to the end stops the whole scan, so nothing after it
                            // is copied.
                            break;
                        }
                    }

                    if (sourcekey == "^PO")
                    {
                        // The ^PO key bytes are not copied.
                        i = i + 2;
                        if (i + 1 < _source.Length)
                        {
                            ++i;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (sourcekey == "^PR")
                    {
                        i = i + 2;
                        if (i + 1 < _source.Length)
                        {
                            // Advances to the next '^'; the decrement below leaves i on the byte
                            // before it, so after the shared copy step the loop increment lands on
                            // the next command.
                            while (_source[i] != Begin)
                            {
                                ++i;
                            }
                            i--;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (sourcekey == "^MD")
                    {
                        // Same scan as ^PR.
                        i = i + 2;
                        if (i + 1 < _source.Length)
                        {
                            while (_source[i] != Begin)
                            {
                                ++i;
                            }
                            i--;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // x digits are kept and the y value after the comma is increased by down.
                    if (sourcekey == "^FT" || sourcekey == "^FO")
                    {
                        string sourcevalue = "";
                        i = i + 2;
                        if (i + 1 < _source.Length)
                        {
                            ++i;
                            while (Char.IsDigit(Convert.ToChar(_source[i])))
                            {
                                sourcevalue = sourcevalue + Convert.ToChar(_source[i]);
                                ++i;
                            }
                            // Skips the separator between x and y without checking it.
                            i++;    // ,

                            string oldval = "";
                            while (Char.IsDigit(Convert.ToChar(_source[i])))
                            {
                                oldval = oldval + Convert.ToChar(_source[i]);
                                ++i;
                            }

                            Int32 _tmp = 0;
                            // If y has no digits or does not fit in Int32, only key and x are
                            // written, so the comma and y are lost.
                            if (Int32.TryParse(oldval, out _tmp))
                            {
                                // Example with down 406: "^FT20,100" is written as "^FT20,506".
                                int val2 = int.Parse(oldval) + down;
                                var joinValue = sourcekey + sourcevalue + "," + val2;
                                source01.AddRange(Encoding.ASCII.GetBytes(joinValue));
                            }
                            else
                            {
                                source01.AddRange(Encoding.ASCII.GetBytes(sourcekey + sourcevalue));
                            }
                            // Steps back so the loop increment lands on the first byte after y,
                            // which is then examined normally.
                            i--;
                            continue;
                        }
                        else
                        {
                            break;
                        }

                    }


                }

                // Every other byte, including the '^' of an unrecognised command, is copied unless
                // it is CR (13) or LF (10).
                if (_source[i] != 13 && _source[i] != 10)
                {
                    source01.Add(_source[i]);
                }
            }

            return source01.ToArray();
        }

        /// <summary>
        /// Edits label in place; the branch is chosen by exact printer name and, for some printers,
        /// by position.
        /// </summary>
        public static void Modifiy(string printer, StringBuilder label, string encodedData,
            LabelModificationPosition position)
        {
            // For ZPL only Bottom is handled; "Zebra200dpi" with another position matches no
            // branch and the label stays as is.
            if (printer == "Zebra200dpi" && position == LabelModificationPosition.Bottom)
            {
                InsertZplBeforeEnd(label, encodedData);
            }
            else if (printer == "Eltron200dpi" || printer == "Zebra200dpi EPL")
            {
                // Rebuilds the label line by line: empty lines are dropped and each kept line ends
                // with a single '\n', whatever the input line endings were.
                var sb = new StringBuilder();

                using (TextReader reader = new StringReader(label.ToString()))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Length == 0)
                            continue;

                        // Lines starting with "Q" are never copied; with Top each is replaced by
                        // "R30,0", otherwise it is simply removed.
                        if (!line.StartsWith("Q"))
                        {
                            sb.AppendFormat("{0}\n", line);
                        }
                        else
                        {
                            if (position == LabelModificationPosition.Top)
                            {
                                var adjustment = "R30,0";
                                sb.AppendFormat("{0}\n", adjustment);
                            }
                        }
                    }

                    // The data goes three characters before the end, so with a final line "P1" it
                    // lands just before "P1\n". label is then cleared and refilled so callers
                    // sharing the StringBuilder see the result.
                    var insertIndex = sb.Length - 3;
                    sb.Insert(insertIndex, encodedData);
                    label.Length = 0;
                    label.Append(sb.ToString());
                }
            }
            else if (printer == "ProdigyMax" || printer == "Datamax ProdigyMax Printer")
            {
                // Rebuilds the label with '\r' after each non-empty line; lines are appended only
                // when position is Bottom.
                var sb = new StringBuilder();

                using (TextReader reader = new StringReader(label.ToString()))
                {
                    string line = reader.ReadLine();
                    while (line != null)
                    {
                        if (line.Length == 0)
                        {
                            line = reader.ReadLine();
                            continue;
                        }

                        if (position == LabelModificationPosition.Bottom)
                        {
                            // Lines starting with a digit and at least 15 characters long get the
                            // four characters at offset 7 raised by 80 and rewritten as four
                            // digits; int.Parse throws if they are not a number.
                            if (Char.IsDigit(line, 0) && line.Length >= 15)
                            {
                                var hourPart = line.Substring(7, 4);
                                // Example: "1911A1001000050TEXT" has "0100" at offset 7, which
                                // becomes "0180".
                                var newHourPart = String.Format("{0:0000}", int.Parse(hourPart) + 80);
                                var sbx = new StringBuilder(line);
                                sbx.Remove(7, 4);
                                sbx.Insert(7, newHourPart);
                                line = sbx.ToString();
                            }

                            sb.AppendFormat("{0}\r", line);
                        }

                        line = reader.ReadLine();
                    }

                    // Inserts two characters before the end, ahead of a final one-character line
                    // and its '\r'.
                    var insertIndex = sb.Length - 2;
                    sb.Insert(insertIndex, encodedData);
                    label.Length = 0;
                    label.Append(sb.ToString());
                }
            }
        }

        /// <summary>
        /// Returns a copy of a ZPL byte stream without its ^PR, ^PO and ^MD commands and their
        /// parameters.
        /// </summary>
        public static byte[] RemovePrintCommands(byte[] source)
        {
            return RemoveCommands(source, "PR", "PO", "MD");
        }

        #region Private methods
        /// <summary>
        /// Splits the data into segments running from a '^' to the next '^' or the end, keeping
        /// those whose two-letter key is not in values. Bytes before the first '^' are not kept,
        /// and non-ASCII bytes come back as '?' from the ASCII round trip.
        /// </summary>
        private static byte[] RemoveCommands(byte[] source, params string[] values)
        {
            char[] _source = Encoding.ASCII.GetChars(source);
            var source01 = new List<char>();

            for (int i = 0; i < _source.Length; i++)
            {
                if (_source[i] == '^')
                {
                    int cnt = 1;
                    // cnt ends as the distance to the next '^', or the remaining length when none
                    // follows, so the copy below stops at the end.
                    while (_source[i + cnt] != '^')
                    {
                        ++cnt;
                        if (i + cnt >= _source.Length)
                        {
                            break;
                        }
                    }

                    // The key excludes the caret and is compared case-sensitively, e.g. "^PR2"
                    // gives "PR".
                    string sourcekey = _source[i + 1] + _source[i + 2].ToString();
                    if (!values.Contains(sourcekey))
                    {
                        for (int j = i; j < i + cnt; j++)
                        {
                            source01.Add(_source[j]);
                        }
                    }
                }
            }

            return Encoding.ASCII.GetBytes(source01.ToArray());
        }

        /// <summary>
        /// Scans from the end for the closing ^XZ and inserts content right before its '^'. Null or
        /// empty labels are ignored.
        /// </summary>
        private static void InsertZplBeforeEnd(StringBuilder label, string content)
        {
            if (label == null || label.Length == 0)
            {
                return;
            }

            var sb = new StringBuilder();
            for (int i = label.Length - 1; i >= 0; i--)
            {
                // Only '^' and uppercase letters are collected, so digits, spaces and line breaks
                // after ^XZ do not matter.
                if (label[i] >= 0x20 && label[i] <= 0x7F)
                {
                    if (label[i] == '^' || (label[i] >= 'A' && label[i] <= 'Z'))
                    {
                        sb.Append(label[i]);
                        // Collected characters are in reverse order, so "ZX^" means ^XZ; it must
                        // be the first three collected, so an uppercase letter after ^XZ prevents
                        // any insertion.
                        if (sb.Length >= 3 && sb.ToString() == "ZX^")
                        {
                            label.Insert(i, content);
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Byte-array versions of the ZPL edits, with a private constructor so only the static
        /// methods are used.
        /// </summary>
        public sealed class ZplWithImage
        {
            static ZplWithImage() { }

            private ZplWithImage()
            {

            }

            /// <summary>
            /// String content is encoded as ASCII, so characters outside ASCII become '?'. Null or
            /// empty source or content returns source unchanged.
            /// </summary>
            public static byte[] AlterBeforeEnd(byte[]source, string content)
            {
                if (source == null || source.Length == 0)
                {
                    return source;
                }
                if (string.IsNullOrEmpty(content))
                {
                    return source;
                }
                return AlterBeforeEnd(source, Encoding.ASCII.GetBytes(content));
            }
            public static byte[] AlterBeforeEnd(byte[] source, byte[] content)
            {
                if (source == null || source.Length == 0)
                {
                    return source;
                }
                if (content == null || content.Length == 0)
                {
                    return source;
                }
                var _tmp = new StringBuilder();
                int x;
                // Rebuilds the tail backwards until it contains "^XZ"; x then points at the '^' of
                // the last ^XZ. Index 0 is never read, so no ^XZ, or one starting at 0, leaves x
                // at 0.
                for (x = source.Length - 1; x > 0; x--)                         // reverse
                {
                    _tmp.Insert(0, Convert.ToChar(source[x]));
                    if (_tmp.ToString().Contains("^XZ"))
                    {
                        break;
                    }
                }
                // x of 0 returns the original array; otherwise a new array is returned and source
                // is not changed.
                if (x > 0)
                {
                    List<byte> new_source = source.ToList();
                    new_source.InsertRange(x, content);
                    return new_source.ToArray();
                }
                return source;
            }

            public static byte[] AlterBeforeStart(byte[] source, string content)
            {
                if (source == null || source.Length == 0)
                {
                    return source;
                }
                if (string.IsNullOrEmpty(content))
                {
                    return source;
                }
                return AlterBeforeStart(source, Encoding.ASCII.GetBytes(content));
            }
            public static byte[] AlterBeforeStart(byte[] source, byte[] content)
            {
                if (source == null || source.Length == 0)
                {
                    return source;
                }
                if (content == null || content.Length == 0)
                {
                    return source;
                }
                int x = -1;
                var _tmp = new StringBuilder();
                // Stops at the first "^FO"; i is then on the 'O', so i - 2 is the '^' and content
                // goes just before that field. Without any ^FO the source comes back unchanged.
                for (int i = 0; i < source.Length; i++)                         // foward
                {
                    _tmp.Append(Convert.ToChar(source[i]));
                    if (_tmp.ToString().EndsWith("^FO"))
                    {
                        x = i - 2;
                        break;
                    }
                }
                if (x > -1)
                {
                    List<byte> new_source = source.ToList();
                    new_source.InsertRange(x, content);
                    return new_source.ToArray();
                }
                return source;
            }

            /// <summary>
            /// Calls this nested class's own RemoveCommands, which works on the bytes without an
            /// ASCII conversion.
            /// </summary>
            public static byte[] RemovePrintCommands(byte[] source)
            {
                return RemoveCommands(source, "PR", "PO", "MD");
            }
            /// <summary>
            /// Same segmenting as the outer RemoveCommands: each segment runs from a '^' to the
            /// next '^' or the end and is dropped when its key is in values; bytes before the first
            /// '^' are not kept.
            /// </summary>
            public static byte[] RemoveCommands(byte[] source, params string[] values)
            {
                // 0x5E is '^'.
                byte Begin = 0x5E;
                var _source = source;
                List<byte> source01 = new List<byte>(_source.Length);
                for (int i = 0; i < _source.Length; i++)
                {
                    if (_source[i] == Begin)
                    {
                        int n = 1;
                        while (_source[i + n] != Begin)
                        {
                            ++n;
                            if (i + n >= _source.Length)
                            {
                                break;
                            }
                        }
                        string sourcekey = Convert.ToChar(_source[i + 1]) + Convert.ToChar(_source[i + 2]).ToString();
                        if (!values.Contains(sourcekey))
                        {
                            for (int j = i; j < i + n; j++)
                            {
                                source01.Add(_source[j]);
                            }
                        }
                    }
                }
                return source01.ToArray();
            }
        }
    }
}

/*
 * Builds a fixed-width text line. The buffer starts as a run of spaces (100 by default), callers
 * insert space-padded fields at character positions or append text, and ToString returns the line.
 */
using System;
using System.Text;

namespace WeltaZo.Core.Processing
{
    internal class FixedWidthFormatter
    {
        private StringBuilder buffer;

        public FixedWidthFormatter() : this(100)
        {
        }

        public FixedWidthFormatter(int capactiy)
        {
            // The same count is used for the space content and the initial capacity, so Length
            // equals capacity until something is inserted or appended.
            buffer = new StringBuilder(new string(' ', capactiy), capactiy);
        }

        public void Insert(int index, string data)

        {
            if (data == null)
                return;
            // The field width is the data's own length, so no padding is added.
            Insert(index, data.Length, data);
        }

        public void Insert(int index, int length, string data)

        {
            if (data == null)
                return;
            // The index is checked against the buffer's capacity; null data returns before this
            // check, so it never throws.
            if (index < 0 || index > this.buffer.Capacity)
                throw new IndexOutOfRangeException();
            // StringBuilder.Insert shifts existing characters right and never overwrites them, and
            // PadRight never truncates. For example, Insert(5, 10, "ABC") puts "ABC" and 7 spaces
            // at position 5 and grows a 100-character buffer to 110.
            buffer.Insert(index, data.PadRight(length));
        }

        /// <summary>
        /// Appends the specified data.
        /// </summary>
        /// <param name="data">The data.</param>

        public void Append(string data)

        {
            buffer.Append(data);
        }

        public void Clear()

        {
            // Capacity may have grown from earlier inserts or appends, so the cleared buffer can
            // hold more spaces than the original one.
            buffer = new StringBuilder(new string(' ', buffer.Capacity), buffer.Capacity);
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>

        public override string ToString()
        {
            return buffer.ToString();
        }
    }
}

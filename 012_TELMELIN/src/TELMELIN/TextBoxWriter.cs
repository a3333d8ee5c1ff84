/*
 * Adapts a Windows Forms TextBox into a TextWriter so logging code can write to it, and shows only
 * the most recent lines. Characters collect in a locked buffer until a line break arrives. The
 * buffer is then trimmed of trailing line endings and added to a bounded concurrent queue. Each
 * addition posts a redraw to the UI thread that rebuilds the box text from the whole queue and
 * scrolls to the end. Clear empties the buffer and the queue and blanks the box the same way.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace TELMELIN
{
    public class TextBoxWriter : TextWriter
    {
        #region Declarations

        private readonly TextBox _textBox;
        private readonly ThreadSafeStringBuilder _stringBuilder = new ThreadSafeStringBuilder();
        private ConcurrentQueue<string> _lines = new ConcurrentQueue<string>();
        /// <summary>
        /// The queue holds at most 101 lines, and when it is full the oldest is dropped before the
        /// next one is added.
        /// </summary>
        private const Int32 MaxLines = 101;

        #endregion Declarations

        #region Properties

        public override Encoding Encoding
        {
            get { return Encoding.Default; }
        }

        #endregion Properties

        public TextBoxWriter(TextBox textBox)
        {
            _textBox = textBox ?? throw new ArgumentNullException(nameof(textBox));
        }

        #region Implementation of TextWriter

        public override void Write(char value)
        {
            // A single newline character ends the pending line and moves it to the queue.
            _stringBuilder.Append(value);
            if (value == '\n')
            {
                FlushStringBuilder();
            }
        }

        public override void Write(string value)
        {
            _stringBuilder.Append(value);
            // A newline anywhere in the string flushes the whole buffer as one entry. Only
            // trailing CR and LF are trimmed, so text with a break in the middle stays a single
            // entry.
            if (value.Contains("\n"))
            {
                FlushStringBuilder();
            }
        }

        public override void WriteLine()
        {
            // Flushes whatever is pending and then posts a redraw. The empty string itself is
            // never stored.
            FlushStringBuilder();
            AppendLineToQueue(string.Empty);
        }

        public override void WriteLine(char value)
        {
            Write(value);
            WriteLine();
        }

        public override void WriteLine(string value)
        {
            Write(value);
            WriteLine();
        }

        public override void WriteLine(string format, Object arg0)
        {
            // Each format overload builds the string first and reuses WriteLine(string).
            WriteLine(string.Format(format, arg0));
        }

        public override void WriteLine(string format, Object arg0, Object arg1)
        {
            WriteLine(string.Format(format, arg0, arg1));
        }

        public override void WriteLine(string format, Object arg0, Object arg1, Object arg2)
        {
            WriteLine(string.Format(format, arg0, arg1, arg2));
        }

        public override void WriteLine(string format, params Object[] arg)
        {
            WriteLine(string.Format(format, arg));
        }

        #endregion Implementation of TextWriter

        public void Clear()
        {
            _stringBuilder.Clear();
            // A fresh queue replaces the old one instead of draining it.
            _lines = new ConcurrentQueue<string>();
            _textBox.BeginInvoke(new Action(() =>
            {
                _textBox.Text = string.Empty;
                _textBox.ScrollToCaret();
            }));
        }

        private void FlushStringBuilder()
        {
            // Trailing CR and LF are stripped, so "solmeren\r\n" is stored as "solmeren". A buffer holding
            // only line endings adds nothing.
            var s = _stringBuilder.ToString().TrimEnd('\r', '\n');

            if (!string.IsNullOrEmpty(s))
            {
                AppendLineToQueue(s);
            }

            _stringBuilder.Clear();
        }

        private void AppendLineToQueue(string line)
        {
            // The oldest line is dropped even when the new line is blank and will not be stored.
            if (_lines.Count == MaxLines)
            {
                string result;
                _lines.TryDequeue(out result);
            }

            if (!string.IsNullOrWhiteSpace(line))
            {
                _lines.Enqueue(line);
            }
            // BeginInvoke runs the update on the text box's UI thread without blocking the writer.
            // The queue is joined with Environment.NewLine, and the caret moves to the end so the
            // newest line is visible.
            _textBox.BeginInvoke(new Action(() =>
            {
                _textBox.Text = string.Join(Environment.NewLine, _lines.ToArray());
                _textBox.SelectionStart = _textBox.Text.Length;
                _textBox.ScrollToCaret();
            }));
        }

        /// <summary>
        /// Guards each Append, ToString and Clear call with one lock, so writers on different
        /// threads do not interleave within a single call.
        /// </summary>
        private class ThreadSafeStringBuilder
        {
            private readonly StringBuilder _stringBuilder = new StringBuilder();
            private readonly object _lock = new object();

            public void Append(string value)
            {
                lock (_lock)
                {
                    _stringBuilder.Append(value);
                }
            }

            public void Append(char value)
            {
                lock (_lock)
                {
                    _stringBuilder.Append(value);
                }
            }

            public override string ToString()
            {
                lock (_lock)
                {
                    return _stringBuilder.ToString();
                }
            }

            public void Clear()
            {
                lock (_lock)
                {
                    _stringBuilder.Clear();
                }
            }
        }
    }
}

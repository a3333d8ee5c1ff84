#region Using Statements
using cPhx;
using c2Ps.cBfj;
using c2vE;
using cRyh;
using cHcH;
using cHcI = cHcJ.cHfG;
using cNcU = cNcT.cOQD;
using cNcQ = cNcy.cOSN;
#endregion

namespace cyZ {
    /// <summary>
    /// Data item with an optional sequence number.
    /// </summary>
    internal class FedExDataItem {
        /// <summary>
        /// A null sequence marks an item that has no sequence number, which is different from a
        /// sequence of zero.
        /// </summary>
        private readonly int? sequence;
        private readonly string data;

        /// <summary>
        /// Initializes an item without a sequence number.
        /// </summary>
        /// <param name="data"></param>
        public FedExDataItem(string data) : this(null, data) {
        }

        /// <summary>
        /// Initializes an item with a sequence number.
        /// </summary>
        /// <param name="sequence"></param>
        /// <param name="data"></param>
        public FedExDataItem(int? sequence, string data) {
            // Both values are stored as given, with no check, so data may be null or empty and the
            // sequence may be any integer.
            this.sequence = sequence;
            this.data = data;
        }

        /// <summary>
        /// Gets the sequence number.
        /// </summary>
        public int? Sequence {
            get { return this.sequence; }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        public string Data {
            get { return this.data; }
        }
    }
}

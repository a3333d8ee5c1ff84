#region Using Statements
using System.Xml.Serialization;
using cMn;
using c222;
using cHcL;
using cHcB;
using cAEu.cAIr;
using cIxC;
using cLNv;
using cRtU;
using cuE9W;
using calE;
using genZ.cCGr;
using cLLS;
using gJ_C;
using fXi3;
using cHgM;
using cHcI = cHcJ.cHfG;
using cHcH;
using cJof.cJsY;
using cLNu;
#endregion

namespace cyZ {
    /// <summary>
    /// FedEx record.
    /// </summary>
    internal class FedExRecord : cMt {
        #region Constructors

        /// <summary>
        /// Initializes an instance of FedExRecord class.
        /// </summary>
        public FedExRecord() {
        }
        #endregion
    }
}

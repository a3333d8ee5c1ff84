/*
 * Holds the fixed FedEx application code as a static read-only property with no setter.
 */
#region Using Statements
using Pelreto.DalsalorLinkH;
using c2J4.cR8C;
using c2vE.cmL;
using WeltaZo.Integration.Resources;
using cHcH;
using cNcU;
using cHcL;
using cRtU;
using cZzl.cPsF;
using cRyh;
using cMn;
using c222;
using cRsr;
using cFmh = cFmg.cFms;
using cNcQ = cNcI.cOLX;
using cNcw;
#endregion

namespace cyZ {
    /// <summary>
    /// FedEx constant values.
    /// </summary>
    internal sealed class FedExConstants {
        /// <summary>
        /// FedEx application code.
        /// </summary>
        public static string ApplicationCode {
            // The literal is interned, so every read returns the same string instance.
            get { return "FDXA"; }
        }
    }
}

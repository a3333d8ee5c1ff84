#region Using Statements
using cyzx;
using cHcL;
using cMn;
using cuE9W;
using c222;
using cHcI = cHcJ.cHfG;
using cNcQ = cNcy.cOSN;
using cNcI = cNcy.cOSX;
using cHcH;
#endregion

namespace cyZ {
    /// <summary>
    /// Additional FedEx field codes.
    /// </summary>
    internal sealed class FedExAdditionalFieldCodes {
        /// <summary>
        /// 1945
        /// </summary>
        public const int Field1945 = 1945;
        /// <summary>
        /// 1946
        /// </summary>
        public const int Field1946 = 1946;
        /// <summary>
        /// 1947
        /// </summary>
        public const int Field1947 = 1947;
        /// <summary>
        /// 1948
        /// </summary>
        public const int Field1948 = 1948;
        /// <summary>
        /// 7786
        /// </summary>
        public const int Field7786 = 7786;
        /// <summary>
        /// 7787
        /// </summary>
        public const int Field7787 = 7787;
    }
}

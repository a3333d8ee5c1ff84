#region Using Statements
using cMn;
using c222;
using c2vE;
using cRsr;
using cRtU;
using cHcH;
using cIxl = cHcL.cIxy;
using cNcx = cNcw.cNcF;
#endregion

namespace cyZ {
    /// <summary>
    /// FedEx request for a meter number.
    /// </summary>
    internal class FedExMeterRequest : cUB {
        #region Private Fields
        /// <summary>
        /// Supplied by the caller and written into the tracing form under field cAk.cCM; it is
        /// never changed after construction.
        /// </summary>
        private int meterNumber;
        private int requestId;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of FedExMeterRequest class.
        /// </summary>
        /// <param name="meterNumber">FedEx meter number.</param>
        public FedExMeterRequest(int meterNumber) {
            this.meterNumber = meterNumber;
            // The ID is taken once here, so ToString and cuS report the same value for the life of
            // this request.
            this.bBg = cUl.cUm();
        }
        #endregion

        #region Override Methods

        #region ToString()
        /// <summary>
        /// Gets tracing version of the request.
        /// </summary>
        /// <returns>Request in tracing version.</returns>
        public override string ToString() {
            // The fields are added in a fixed order: request ID, meter number, then application
            // code, all under transaction code "007".
            cUi transaction = new cUi("007");
            transaction.cUe(cAk.bAz, this.bBg.ToString());
            transaction.cUe(cAk.cCM, this.meterNumber.ToString());
            transaction.cUe(cAk.cHF, FedExConstants.ApplicationCode);

            return transaction.ToString();
        }
        #endregion

        #region cQW
        /// <summary>
        /// Gets transaction.
        /// </summary>
        /// <returns>ITransaction.</returns>
        public cQW cuM(string transactionString) {
            // This parses the given text into a new transaction and does not use the state of this
            // request.
            czZ transaction = new czZ();
            transaction.cAb(transactionString);
            return transaction;
        }
        #endregion

        #region cuS()
        /// <summary>
        /// Gets current request ID.
        /// </summary>
        /// <returns>Request ID as text.</returns>
        public string cuS() {
            return this.bBg.ToString();
        }
        #endregion

        #endregion

        #region Properties

        #region bBg
        /// <summary>
        /// Gets the request ID.
        /// </summary>
        public int bBg {
            get { return this.requestId; }
            private set { this.requestId = value; }
        }
        #endregion
        #endregion
    }
}

namespace cyZ
{
    using WeltaZo.Integration.Conversion;

    /// <summary>
    /// Represents a request to the FSMSv API to dynamically identify available services using provided shipment data.
    /// </summary>
    internal class FsmsServiceAvailabilityRequest : cUB
    {
        private string shipToState;
        private string shipToPostalCode;
        private string shipToCountryCode;
        private string shipFromCountryCode;
        private int meterNumber;
        private string serviceTypeCode;
        private int id;

        /// <param name="serviceTypeCode">Provided to give the requestor a method of correlating message types. FSMSv
        /// does not interpret this data but rather returns it unmodified in the reply</param>
        public FsmsServiceAvailabilityRequest(string shipToState, string shipToPostalCode, string shipToCountryIsoAlpha2,
                  string shipFromCountryIsoAlspha2, int meterNumber, string serviceTypeCode)
        {
            // The id sent in the message is the one cuS returns, so the reply can be matched to
            // this request.
            this.bBg = cUl.cUm();
            this.shipToState = shipToState;
            this.shipToPostalCode = shipToPostalCode;
            this.shipToCountryCode = shipToCountryIsoAlpha2;
            this.shipFromCountryCode = shipFromCountryIsoAlspha2;
            this.meterNumber = meterNumber;
            this.serviceTypeCode = serviceTypeCode;
        }

        /// <returns>A formatted FSMSv transaction string</returns>
        public override string ToString()
        {
            cUi transaction = new cUi("020");
            transaction.cUe(cAk.bAz, this.bBg.ToString());
            transaction.cUe(cAk.cAA, this.shipToState);
            transaction.cUe(cAk.cAB, this.shipToPostalCode);
            transaction.cUe(cAk.cBd, this.shipToCountryCode);
            transaction.cUe(cAk.cCM, this.meterNumber.ToString());
            // This request sends 2 here, while the rate forms send 1 or 3.
            transaction.cUe(cAk.cDP, 2.ToString());
            transaction.cUe(cAk.cEe, this.serviceTypeCode);


            // This field is derived from the service type code and both country codes, in the same
            // way as the basic rate request.
            transaction.cUe(cAk.cGF, cyY.rU(this.serviceTypeCode, this.shipFromCountryCode, this.shipToCountryCode));
            return transaction.ToString();
        }

        public FsmsReply cuM(string transactionString)
        {
            FsmsServiceReply PC = new FsmsServiceReply();
            PC.Parse(transactionString);
            return PC;
        }

        public string cuS()
        {
            return this.bBg.ToString();
        }

        public int bBg
        {
            get { return this.id; }
            private set { this.id = value; }
        }
    }
}

/*
 * Builds a "020" rating transaction for a service already wrapped in a crw.cto. The layout matches
 * the detailed rate request, but it sends fixed placeholder text instead of real names and street
 * lines, omits the unboxed flag, and writes cDP right after the meter number. The reply is parsed
 * into an FsmsRateReply, and cuS returns the request id.
 */
namespace cyZ
{
    using System;
    using WeltaZo.Integration.Metadata;
    using WeltaZo.Integration.DataObjects.Rating;

    /// <summary>
    /// rate request for a given service sent to the fsms api
    /// </summary>
    internal class FsmsServiceRateRequest : cUB
    {
        private int id;
        private DateTime shipDate;
        private AddressInfo shipTo;
        private AddressInfo shipFrom;
        private string shipToCountryCode;
        private string shipFromCountryCode;
        private PackageInfo package;
        private int meterNumber;
        private crw.cto service;

        /// <summary>
        /// Both country names go through the rating country lookup, and the service object is
        /// stored as passed rather than rebuilt from a site name.
        /// </summary>
        public FsmsServiceRateRequest(int meterNumber, string siteName, AddressInfo addressFrom,
                 crw.cto service, AddressInfo addressTo,
                 PackageInfo package, DateTime shipDate)
        {
            this.bBg = cUl.cUm();
            this.meterNumber = meterNumber;
            this.shipFromCountryCode = RatingLookups.CountryLookup.ResolveCountry(addressFrom.Country).IsoAlpha2;
            this.shipToCountryCode = RatingLookups.CountryLookup.ResolveCountry(addressTo.Country).IsoAlpha2;

            this.shipTo = addressTo;
            this.shipFrom = addressFrom;
            this.package = package;
            this.shipDate = shipDate;
            this.service = service;
        }

        public override string ToString()
        {
            return this.BuildRequest();
        }

        private string BuildRequest()
        {
            cUi transaction = new cUi("020");
            transaction.cUe(cAk.bAz, this.bBg.ToString());
            transaction.cUe(cAk.cCM, this.meterNumber.ToString());
            transaction.cUe(cAk.cDP, 1.ToString());

            // With a null shipFrom the whole origin block is left out; the destination city is
            // likewise sent only when present.
            if (null != this.shipFrom)
            {
                transaction.cUe(cAk.cAo, "FSMS Rating");
                transaction.cUe(cAk.cAp, "101 FSMS Rating");
                transaction.cUe(cAk.cAr, this.shipFrom.City);
                transaction.cUe(cAk.cAs, this.shipFrom.State);
                transaction.cUe(cAk.cAt, this.shipFrom.Zip);
                transaction.cUe(cAk.cBJ, this.shipFromCountryCode);
            }

            if (!string.IsNullOrEmpty(this.shipTo.City))
                transaction.cUe(cAk.cAz, this.shipTo.City);

            // The destination name and street fields carry the same fixed text as the origin,
            // whatever addresses were given.
            transaction.cUe(cAk.cAw, "FSMS Rating");
            transaction.cUe(cAk.cAx, "101 FSMS Rating");
            transaction.cUe(cAk.cAA, this.shipTo.State);
            transaction.cUe(cAk.cAB, this.NormalizeZip(this.shipTo.Zip));
            transaction.cUe(cAk.cBd, this.shipToCountryCode);
            transaction.cUe(cAk.cCv, czy.czN(this.shipTo.IsResidential));
            transaction.cUe(cAk.cAE, "1");
            transaction.cUe(cAk.cEe, this.service.kw);
            transaction.cUe(cAk.cAF, czy.czB(this.shipDate));
            // The cEd value is fixed at "01" here, as in the detailed rate request.
            transaction.cUe(cAk.cEd, "01");
            transaction.cUe(cAk.cFL, this.FormatWeight());
            transaction.cUe(cAk.cBv, "LBS");
            transaction.cUe(cAk.cBh, this.package.DimHeight.ToString());
            transaction.cUe(cAk.cBi, this.package.DimWidth.ToString());
            transaction.cUe(cAk.cBj, this.package.DimLength.ToString());
            transaction.cUe(cAk.cBp, czy.czD(this.package.DeclaredValue.ToString()));

            return transaction.ToString();
        }

        public FsmsReply cuM(string transactionString)
        {
            FsmsRateReply PC = new FsmsRateReply();
            PC.Parse(transactionString);
            return PC;
        }

        private string NormalizeZip(string zipCode)
        {
            // Same rule as in FsmsRateRequest: up to five characters pass unchanged, while
            // "12345-6789" becomes "123456789".
            return string.IsNullOrEmpty(zipCode) || zipCode.Length <= 5 ? zipCode : System.Text.RegularExpressions.Regex.Replace(zipCode, @"[^\d]", string.Empty);
        }

        private string FormatWeight()
        {
            // "FDXSPPSL" uses czH, and all other service codes use czI.
            return this.service.kq.Equals("FDXSPPSL") ? czy.czH(this.package.ActualWeight) : czy.czI(this.package.ActualWeight);
        }

        public string cuS()
        {
            return this.bBg.ToString();
        }

        /// <summary>
        /// Assigned once in the constructor from cUl.cUm and written into the bAz field of the
        /// request.
        /// </summary>
        public int bBg
        {
            get { return this.id; }
            private set { this.id = value; }
        }
    }
}

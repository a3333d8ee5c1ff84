/*
 * Builds a rate request for the FSMS API as a "020" transaction string. Each of the three
 * constructors takes the addresses in a different shape, draws a fresh id from cUl.cUm, converts
 * the countries to two-letter ISO codes, and wraps the site name and service in a crw.cto.
 * ToString then picks the detailed or basic layout by the service's ctM flag. cuM turns the
 * server's raw reply into an FsmsRateReply, and cuS returns the id that was also written into the
 * request.
 */
namespace cyZ
{
    using System;
    using WeltaZo.Integration.Metadata;
    using WeltaZo.Integration.DataObjects.Rating;

    /// <summary>
    /// rate request sent to the fsms api
    /// </summary>
    internal class FsmsRateRequest : cUB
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
        /// Takes only a destination, so shipFrom and shipFromCountryCode stay null and both
        /// builders leave out the origin block.
        /// </summary>
        public FsmsRateRequest(int meterNumber, AccountIdentifier accountIdentifier, WeltaZo.Integration.DataObjects.Shipping.SiteService service,
                 AddressInfo shipTo, PackageInfo package, DateTime shipDate)
        {
            this.bBg = cUl.cUm();
            this.meterNumber = meterNumber;
            this.shipToCountryCode = RatingLookups.CountryLookup.ResolveCountry(shipTo.Country, shipTo.CountryIsoType).IsoAlpha2;

            this.shipTo = shipTo;
            this.package = package;
            this.shipDate = shipDate;
            this.service = new crw.cto(accountIdentifier.SiteName, service);
        }

        /// <summary>
        /// Converts the shipping Address objects through ShipmentHelpers.fS and derives both
        /// country codes from the country names with at.jU.
        /// </summary>
        public FsmsRateRequest(int meterNumber, string siteName, WeltaZo.Integration.DataObjects.Shipping.Address addressFrom,
                 WeltaZo.Integration.DataObjects.Shipping.SiteService service, WeltaZo.Integration.DataObjects.Shipping.Address addressTo,
                 PackageInfo package, DateTime shipDate)
        {
            this.bBg = cUl.cUm();
            this.meterNumber = meterNumber;
            this.shipFromCountryCode = new at.jU(addressFrom.CountryName).jA;
            this.shipToCountryCode = new at.jU(addressTo.CountryName).jA;

            this.shipTo = App.Shipping.Support.ShipmentHelpers.fS(addressTo);
            this.shipFrom = App.Shipping.Support.ShipmentHelpers.fS(addressFrom);
            this.package = package;
            this.shipDate = shipDate;
            this.service = new crw.cto(siteName, service);
        }

        /// <summary>
        /// Uses the AddressInfo values as given and resolves each country through the rating
        /// country lookup without the ISO type argument that the destination-only constructor
        /// passes.
        /// </summary>
        public FsmsRateRequest(int meterNumber, string siteName, AddressInfo addressFrom,
                 WeltaZo.Integration.DataObjects.Shipping.SiteService service, AddressInfo addressTo,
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
            this.service = new crw.cto(siteName, service);
        }

        public override string ToString()
        {
            // The layout is chosen each time the string is built, from the service's ctM value at
            // that moment.
            return this.service.ctM ? this.BuildDetailedRequest() : this.BuildBasicRequest();
        }

        /// <summary>
        /// Sends city, state, zip and country for the origin but no street lines. The service's brh
        /// value goes into cEd, the weight is always formatted with czH, and cDP is "3". Unlike the
        /// detailed layout, it adds the cDY flag and a cGF value computed from the service code and
        /// both country codes.
        /// </summary>
        private string BuildBasicRequest()
        {
            cUi transaction = new cUi("020");
            transaction.cUe(cAk.bAz, this.bBg.ToString());
            transaction.cUe(cAk.cCM, this.meterNumber.ToString());
            if (null != this.shipFrom)
            {
                transaction.cUe(cAk.cAr, this.shipFrom.City);
                transaction.cUe(cAk.cAs, this.shipFrom.State);
                transaction.cUe(cAk.cAt, this.shipFrom.Zip);
                transaction.cUe(cAk.cBJ, this.shipFromCountryCode);
            }
            // The destination city is sent only when present; state, zip and country are written
            // in every case.
            if (!string.IsNullOrEmpty(this.shipTo.City))
            {
                transaction.cUe(cAk.cAz, this.shipTo.City);
            }

            transaction.cUe(cAk.cAA, this.shipTo.State);
            transaction.cUe(cAk.cAB, this.shipTo.Zip);
            transaction.cUe(cAk.cBd, this.shipToCountryCode);
            transaction.cUe(cAk.cCv, czy.czN(this.shipTo.IsResidential));
            transaction.cUe(cAk.cDY, czy.czN(this.shipTo.IsSaturdayDelivery));
            transaction.cUe(cAk.cDP, 3.ToString());
            transaction.cUe(cAk.cAE, "1");
            transaction.cUe(cAk.cEe, this.service.kw);
            transaction.cUe(cAk.cAF, czy.czB(this.shipDate));
            transaction.cUe(cAk.cEd, this.service.brh);
            transaction.cUe(cAk.cFL, czy.czH(this.package.ActualWeight));
            transaction.cUe(cAk.cBv, "LBS");
            transaction.cUe(cAk.cBh, this.package.DimHeight.ToString());
            transaction.cUe(cAk.cBi, this.package.DimWidth.ToString());
            transaction.cUe(cAk.cBj, this.package.DimLength.ToString());
            transaction.cUe(cAk.cHz, czy.czO(this.package.IsUnboxed), true);
            transaction.cUe(cAk.cBp, czy.czD(this.package.DeclaredValue.ToString()));
            // When the destination-only constructor was used, the origin country code passed here
            // is null.
            transaction.cUe(cAk.cGF, cyY.rU(this.service.kw, this.shipFromCountryCode, this.shipToCountryCode));

            return transaction.ToString();
        }

        /// <summary>
        /// Adds the service's bX value and both street addresses, and writes the request id a
        /// second time into cAw. It normalizes the destination zip, sets cDP to "1" and cEd to a
        /// fixed "01", and picks the weight format by service code through FormatWeight.
        /// </summary>
        private string BuildDetailedRequest()
        {
            cUi transaction = new cUi("020");
            transaction.cUe(cAk.bAz, this.bBg.ToString());
            transaction.cUe(cAk.cCM, this.meterNumber.ToString());

            if (null != this.shipFrom)
            {
                transaction.cUe(cAk.cAo, this.service.bX);
                transaction.cUe(cAk.cAp, this.shipFrom.StreetAddress);
                transaction.cUe(cAk.cAr, this.shipFrom.City);
                transaction.cUe(cAk.cAs, this.shipFrom.State);
                transaction.cUe(cAk.cAt, this.shipFrom.Zip);
                transaction.cUe(cAk.cBJ, this.shipFromCountryCode);
            }

            if (!string.IsNullOrEmpty(this.shipTo.City))
                transaction.cUe(cAk.cAz, this.shipTo.City);

            transaction.cUe(cAk.cAw, this.bBg.ToString());
            transaction.cUe(cAk.cAx, this.shipTo.StreetAddress);
            transaction.cUe(cAk.cAA, this.shipTo.State);
            transaction.cUe(cAk.cAB, this.NormalizeZip(this.shipTo.Zip));
            transaction.cUe(cAk.cBd, this.shipToCountryCode);
            transaction.cUe(cAk.cCv, czy.czN(this.shipTo.IsResidential));
            transaction.cUe(cAk.cDP, 1.ToString());
            transaction.cUe(cAk.cAE, "1");
            transaction.cUe(cAk.cEe, this.service.kw);
            transaction.cUe(cAk.cAF, czy.czB(this.shipDate));
            transaction.cUe(cAk.cEd, "01");
            transaction.cUe(cAk.cFL, this.FormatWeight());
            transaction.cUe(cAk.cBv, "LBS");
            transaction.cUe(cAk.cBh, this.package.DimHeight.ToString());
            transaction.cUe(cAk.cBi, this.package.DimWidth.ToString());
            transaction.cUe(cAk.cBj, this.package.DimLength.ToString());
            transaction.cUe(cAk.cHz, czy.czO(this.package.IsUnboxed), true);
            transaction.cUe(cAk.cBp, czy.czD(this.package.DeclaredValue.ToString()));

            return transaction.ToString();
        }

        public FsmsReply cuM(string transactionString)
        {
            FsmsRateReply PC = new FsmsRateReply();
            PC.Parse(transactionString);
            return PC;
        }

        /// <summary>
        /// Null or empty values and values of five characters or fewer pass through unchanged;
        /// longer ones lose every non-digit, so "12345-6789" becomes "123456789".
        /// </summary>
        private string NormalizeZip(string zipCode)
        {
            return string.IsNullOrEmpty(zipCode) || zipCode.Length <= 5 ? zipCode : System.Text.RegularExpressions.Regex.Replace(zipCode, @"[^\d]", string.Empty);
        }

        private string FormatWeight()
        {
            // Only the "FDXSPPSL" service code uses czH, the formatter the basic layout always
            // uses; every other code uses czI.
            return this.service.kq.Equals("FDXSPPSL") ? czy.czH(this.package.ActualWeight) : czy.czI(this.package.ActualWeight);
        }

        public string cuS()
        {
            return this.bBg.ToString();
        }

        /// <summary>
        /// Set once in the constructor; cuS returns its decimal text, the same text sent in the bAz
        /// field.
        /// </summary>
        public int bBg
        {
            get { return this.id; }
            private set { this.id = value; }
        }
    }
}

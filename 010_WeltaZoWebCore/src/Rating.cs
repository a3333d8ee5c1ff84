/*
 * Wraps the rating engine for callers that pass loose string and primitive arguments. Each public
 * rating method checks its inputs, builds a fresh dsBaseClass, normalizes the ship-to country
 * first through SetShipToCountry, copies the remaining values across, and hands the object to the
 * engine instance held in the rating field. Weight and dimension strings are tested by IsNumeric,
 * and most rating methods round dimensions up to whole units through GetDimValue; both parse with
 * the invariant culture. PackageRatedGenericCarrierPreShip builds on GetRate and then asks the
 * engine for a tracking number, while the two Set methods forward updates to separately created
 * engines.
 */
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Core.Engine;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
namespace WeltaZo.Web.Core
{
    /// <summary>
    /// Its only state is the engine instance below, so one object can serve repeated calls.
    /// </summary>
    public class Rating
    {
        /// <summary>
        /// Engine used by the rating calls of this instance. SetPackageAlternateRate and
        /// SetPreShipPackageRate create their own engine instead of using this one.
        /// </summary>
        private Web.Core.Engine.Rating rating = new Web.Core.Engine.Rating();

        /// <summary>
        /// Initializes a new instance of the <see cref="Rating" /> class.
        /// </summary>
        public Rating()
        {
        }

        /// <summary>
        /// Returns the engine's transit-time result as an int after the site name and, for the
        /// United States, the ZIP have been checked.
        /// </summary>
        public int TransitTimes(string siteName, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string CountryIsoType, string CarrierAbbreviation, string RequestedService, string SiteAccountName, string SiteAccountNumber)
        {
            var dsBase = new dsBaseClass();

            if (string.IsNullOrEmpty(siteName))
            {
                throw new ArgumentException("Site Name is required");
            }

            // Must run before the ZIP check below, because that check reads dsBase.ShipToCountry,
            // which is only set by this call. Any input that CountryHelper maps to "United States"
            // therefore requires a ZIP.
            this.SetShipToCountry(dsBase, shipToCountry);

            // The comparison ignores case, so "united states" also matches. For any other country
            // an empty ZIP is accepted and passed through.
            if (string.Compare(dsBase.ShipToCountry, "United States", true) == 0 && string.IsNullOrEmpty(shipToZip))
            {
                throw new ArgumentException("Ship To Zip is required");
            }

            dsBase.SiteName = siteName;
            dsBase.ShipToCity = shipToCity;
            dsBase.ShipToState = shipToState;
            dsBase.ShipToZip = shipToZip;
            dsBase.RequestedService = RequestedService;
            dsBase.AccountName = SiteAccountName;
            dsBase.AccountNumber = SiteAccountNumber;
            dsBase.CarrierAbbrev = CarrierAbbreviation;

            return this.rating.TransitTimes(dsBase);
        }

        /// <summary>
        /// Validates the weight, defaults unusable dimensions to zero, fills a dsBaseClass and
        /// returns the engine's ship weight converted to double. The site name is compared only
        /// with string.Empty here.
        /// </summary>
        public double GetShipWeight(string siteName, string ShipToZip, string ShipToCountry, string CountryIsoType, string ActualWeight, string DimHeight, string DimLength, string DimWidth, string CarrierAbbreviation, string RequestedService)
        {
            var dsBase = new dsBaseClass();

            if (siteName == string.Empty)
            {
                throw new ArgumentException("siteName is required");
            }
            // ActualWeight must parse as a number and be above zero: "0" or "-2" throws, while
            // "2.5" passes both checks.
            if (!IsNumeric(ActualWeight))
            {
                throw new ArgumentException("ActualWeight must be a numeric value!");
            }

            if (Convert.ToDecimal(ActualWeight) <= 0)
            {
                throw new ArgumentException("ActualWeight must be greater than zero!");
            }

            // Non-numeric or empty dimensions become "0" instead of raising an error, so a package
            // with no dimensions can still be weighed on its actual weight.
            if (!IsNumeric(DimLength))
            {
                DimLength = "0";
            }
            if (!IsNumeric(DimWidth))
            {
                DimWidth = "0";
            }

            if (!IsNumeric(DimHeight))
            {
                DimHeight = "0";
            }

            //Batch parameters

            this.SetShipToCountry(dsBase, ShipToCountry);
            dsBase.ShipToZip = ShipToZip;
            dsBase.SiteName = siteName;
            dsBase.ActualWeight = Convert.ToDecimal(ActualWeight);
            // Dimensions are converted with Convert.ToInt32 here rather than GetDimValue, so they
            // are not rounded up as they are in the rating methods.
            dsBase.Height = Convert.ToInt32(DimHeight);
            dsBase.Length = Convert.ToInt32(DimLength);
            dsBase.Width = Convert.ToInt32(DimWidth);
            dsBase.RequestedService = RequestedService;
            dsBase.CarrierAbbrev = CarrierAbbreviation;

            return Convert.ToDouble(this.rating.GetShipWeight(dsBase));
        }

        /// <summary>
        /// Returns our Rates for Smallpack
        /// </summary>
        /// <param name="siteName">Site Name from Web Configuration file.</param>
        /// <param name="SiteAccountName">The site account name.</param>
        /// <param name="SiteAccountNumber">The site account number.</param>
        /// <param name="shipToStreetAddress">ShipTo Address Information.</param>
        /// <param name="ShipToCity">The ship to city.</param>
        /// <param name="ShipToState">The ship to state.</param>
        /// <param name="ShipToZip">The ship to zip.</param>
        /// <param name="ShipToCountry">The ship to country.</param>
        /// <param name="CountryIsoType">Type of the country iso.</param>
        /// <param name="ActualWeight">The actual weight.</param>
        /// <param name="DimHeight">Calculated Height, Length, Width Fields</param>
        /// <param name="DimLength">Calculated Height, Length, Width Fields</param>
        /// <param name="DimWidth">Calculated Height, Length, Width Fields</param>
        /// <param name="RequestedService">Requested Service from the Shipper.IE(DHL_DOMESTIC_ECONOMY)</param>
        /// <param name="CarrierAbbreviation">The Carrier Abbreviation from dsCarriers</param>
        /// <param name="FreightClass">The Freight Class</param>
        /// <param name="FreightCompany">The Freight Company</param>
        /// <param name="FreightDiscount">The Freight Discount</param>
        /// <param name="FreightTotalWeight">The Freight Total Weight</param>
        /// <param name="isResidential">Whether the ship to address is residential</param>
        /// <param name="declaredValue">The Declared Value</param>
        /// <param name="shipDate">The Ship Date</param>
        /// <param name="freightShipmentMinimumRate">The Freight Shipment Minimum Rate</param>
        /// <returns>Returns a dataset of rateshop results</returns>
        public DataSet GetRate(string siteName, string SiteAccountName, string SiteAccountNumber, string shipToStreetAddress, string ShipToCity, string ShipToState, string ShipToZip, string ShipToCountry, string CountryIsoType, string ActualWeight, string DimHeight, string DimLength, string DimWidth, string RequestedService, string CarrierAbbreviation, string FreightClass, string FreightCompany, string FreightDiscount, string FreightTotalWeight, bool isResidential, decimal declaredValue, DateTime shipDate, decimal freightShipmentMinimumRate, bool isUnboxed)
        {
            // Same as the full GetRate, but with freightDetails set to null, so no freight items
            // are copied and the engine is told there are none.
            return this.GetRate(siteName, SiteAccountName, SiteAccountNumber, shipToStreetAddress, ShipToCity, ShipToState,
                ShipToZip, ShipToCountry, CountryIsoType, ActualWeight, DimHeight, DimLength, DimWidth, RequestedService,
                CarrierAbbreviation, FreightClass, FreightCompany, FreightDiscount, FreightTotalWeight, isResidential,
                declaredValue, shipDate, freightShipmentMinimumRate, null, isUnboxed);
        }

        /// <summary>
        /// Builds the dsBaseClass for a single rate request, including the freight values,
        /// residential flag, declared value and unboxed flag, and returns the engine's DataSet.
        /// Unlike RateShop, it does not check the site name or require a United States ZIP.
        /// </summary>
        public DataSet GetRate(string siteName, string SiteAccountName, string SiteAccountNumber, string shipToStreetAddress, string ShipToCity, string ShipToState, string ShipToZip, string ShipToCountry, string CountryIsoType, string ActualWeight, string DimHeight, string DimLength, string DimWidth, string RequestedService, string CarrierAbbreviation, string FreightClass, string FreightCompany, string FreightDiscount, string FreightTotalWeight, bool isResidential, decimal declaredValue, DateTime shipDate, decimal freightShipmentMinimumRate, FreightDetails freightDetails, bool isUnboxed)
        {
            var dsBase = new dsBaseClass();

            // ShipDate is stored as a short date string formatted with the current culture, not as
            // a DateTime.
            dsBase.ShipDate = shipDate.ToShortDateString();

            this.SetShipToCountry(dsBase, ShipToCountry);

            // Rejects a weight that does not parse as a number, such as "" or "abc".
            if (!IsNumeric(ActualWeight))
            {
                throw new ArgumentException("ActualWeight must be greater than zero");
            }

            #region Freight
            // Missing freight values default to "0" so that the Convert calls below get parsable
            // text. A shipment without freight data therefore carries a zero freight class,
            // discount and total weight.
            if (!IsNumeric(FreightTotalWeight))
            {
                FreightTotalWeight = "0";
            }
            if (string.IsNullOrEmpty(FreightClass))
            {
                FreightClass = "0";
            }
            if (string.IsNullOrEmpty(FreightDiscount))
            {
                FreightDiscount = "0";
            }
            #endregion

            //Batch parameters
            #region dsBase

            dsBase.FreightClass = Convert.ToDecimal(FreightClass);
            dsBase.FreightCompany = FreightCompany;
            dsBase.FreightDiscount = Convert.ToDecimal(FreightDiscount);
            dsBase.FreightTotalWeight = Convert.ToDouble(FreightTotalWeight);
            dsBase.FreightShipmentMinimumRate = freightShipmentMinimumRate;

            dsBase.ShipToAddress1 = shipToStreetAddress;
            dsBase.ShipToCity = ShipToCity;
            dsBase.ShipToState = ShipToState;
            dsBase.ShipToZip = ShipToZip;
            dsBase.SiteName = siteName;
            dsBase.ActualWeight = Convert.ToDecimal(ActualWeight);
            // Dimensions go through GetDimValue, so "10.2" becomes 11 and unparsable text becomes
            // 0.
            dsBase.Height = GetDimValue(DimHeight);
            dsBase.Length = GetDimValue(DimLength);
            dsBase.Width = GetDimValue(DimWidth);
            dsBase.RequestedService = RequestedService;
            dsBase.CarrierAbbrev = CarrierAbbreviation;
            dsBase.AccountName = SiteAccountName;
            dsBase.AccountNumber = SiteAccountNumber;

            //Residential
            dsBase.IsResidential = isResidential;

            //Delcared Value
            dsBase.DeclaredValue = declaredValue;

            // Tells the engine whether freight line items were supplied. It stays false when
            // freightDetails is null, or when its item list is null or empty.
            bool bHasItem = false;

            if (freightDetails != null)
            {
                if (freightDetails.FreightItems != null && freightDetails.FreightItems.Count() > 0)
                {
                    bHasItem = true;

                    // Clears the list before adding, so dsBase ends up holding only the caller's
                    // items.
                    dsBase.FreightDetails.ClearFreightItems();
                    dsBase.FreightDetails.AddFreightItems(freightDetails.FreightItems);
                }
            }

            //Unbox
            dsBase.IsUnboxed = isUnboxed;

            return this.rating.GetRate(dsBase, bHasItem);

            #endregion
        }

        /// <summary>
        /// Returns our Rates for Smallpack
        /// </summary>
        /// <param name="dsBase">dsBaseClass Object, detail look at comments inside dsBaseClass.</param>
        /// <returns></returns>
        public DataSet GetZeroRate(dsBaseClass dsBase)
        {
            // Passes the caller's prepared dsBaseClass straight to the engine; no validation or
            // defaults are applied here.
            return this.rating.GetZeroRate(dsBase);
        }

        public DataSet TotalOrderRateShop(dsBaseClass dsBase, string rateShopType)
        {
            // Null or empty gives "PUB"; any non-empty string gives "NEG".
            var rateType = string.IsNullOrEmpty(rateShopType) ? "PUB" : "NEG";

            return this.rating.RateShopArray(dsBase, rateType);
        }

        /// <summary>
        /// Checks the site, ZIP and weight, fills dsBase and calls the engine's RateShop with the
        /// rate type. It differs from RateShopArray only in that a missing RateShopType defaults to
        /// "PUB" instead of throwing, and in which engine method it calls.
        /// </summary>
        public DataSet RateShop(string siteName, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string CountryIsoType, string ActualWeight, string DimHeight, string DimLength, string DimWidth, string RequestedService, string RateShopType, bool isResidential, decimal declaredValue, string shipDate, DateTime? inhandDate, decimal freightClass, FreightDetails freightDetails, bool isUnboxed)
        {
            var dsBase = new dsBaseClass();

            if (string.IsNullOrEmpty(siteName))
            {
                throw new ArgumentException("Site Name is required");
            }

            this.SetShipToCountry(dsBase, shipToCountry);

            if (string.Compare(dsBase.ShipToCountry, "United States", true) == 0 && string.IsNullOrEmpty(shipToZip))
            {
                throw new ArgumentException("Ship To Zip is required");
            }
            // An empty rate type falls back to "PUB" here, whereas RateShopArray throws in the
            // same case.
            if (string.IsNullOrEmpty(RateShopType))
            {
                RateShopType = "PUB";
            }

            if (!IsNumeric(ActualWeight))
            {
                throw new ArgumentException("ActualWeight must be greater than zero");
            }

            //Batch parameters
            dsBase.ShipToAddress1 = shipToStreetAddress;
            dsBase.ShipToCity = shipToCity;
            dsBase.ShipToState = shipToState;
            dsBase.ShipToZip = shipToZip;
            dsBase.SiteName = siteName;
            dsBase.ActualWeight = Convert.ToDecimal(ActualWeight);
            dsBase.Height = GetDimValue(DimHeight);
            dsBase.Length = GetDimValue(DimLength);
            dsBase.Width = GetDimValue(DimWidth);
            dsBase.RequestedService = RequestedService;
            // RequestedService is copied into RateShopGroup as well, so both fields carry the same
            // value.
            dsBase.RateShopGroup = RequestedService;
            dsBase.FreightClass = freightClass;

            dsBase.IsResidential = isResidential;
            dsBase.DeclaredValue = declaredValue;
            // shipDate is stored exactly as passed, with no parsing or formatting here.
            dsBase.ShipDate = shipDate;
            dsBase.InHandDate = inhandDate;

            // Replaces dsBase's freight items only when at least one is supplied. No has-items
            // flag goes to the engine here, unlike GetRate.
            if (freightDetails != null)
            {
                if (freightDetails.FreightItems != null && freightDetails.FreightItems.Count() > 0)
                {
                    dsBase.FreightDetails.ClearFreightItems();
                    dsBase.FreightDetails.AddFreightItems(freightDetails.FreightItems);
                }
            }
            dsBase.IsUnboxed = isUnboxed;

            return this.rating.RateShop(dsBase, RateShopType);
        }

        /// <summary>
        /// Parses with the invariant culture and any number style, then rounds up: "10.2" gives 11,
        /// "1,200" gives 1200, "-0.5" gives 0, and "abc" or "" gives 0. A null input throws from
        /// ToString, and a value beyond the int range throws OverflowException from
        /// Convert.ToInt32.
        /// </summary>
        private static int GetDimValue(string input)
        {
            decimal output;
            if (Decimal.TryParse(input.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out output))
            {
                return Convert.ToInt32(Math.Ceiling(output));
            }

            //default     
            return 0;
        }

        /// <summary>
        /// Uses the same validation and field mapping as RateShop, but rateShopType is mandatory
        /// and is passed to the engine's RateShopArray unchanged.
        /// </summary>
        public DataSet RateShopArray(string siteName, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string countryIsoType, string actualWeight, string dimHeight, string dimLength, string dimWidth, string requestedService, string rateShopType, bool isResidential, decimal declaredValue, string shipDate, DateTime? inhandDate, decimal freightClass, FreightDetails freightDetails, bool isUnboxed)
        {
            var dsBase = new dsBaseClass();

            #region DsBase

            if (string.IsNullOrEmpty(siteName))
            {
                throw new ArgumentException("Site Name is required");
            }

            this.SetShipToCountry(dsBase, shipToCountry);

            if (string.Compare(dsBase.ShipToCountry, "United States", true) == 0 && string.IsNullOrEmpty(shipToZip))
            {
                throw new ArgumentException("Ship To Zip is required");
            }

            // Throws on null or empty. Any other string is passed on without being checked against
            // "PUB" or "NEG".
            if (string.IsNullOrEmpty(rateShopType))
            {
                throw new ArgumentException("RateShopType is required PUB = Published NEG = Negotiated");
            }

            if (!IsNumeric(actualWeight))
            {
                throw new ArgumentException("ActualWeight must be greater than zero");
            }

            //Batch parameters
            dsBase.ShipToAddress1 = shipToStreetAddress;
            dsBase.ShipToCity = shipToCity;
            dsBase.ShipToState = shipToState;
            dsBase.ShipToZip = shipToZip;
            dsBase.SiteName = siteName;
            dsBase.ActualWeight = Convert.ToDecimal(actualWeight);
            dsBase.Height = GetDimValue(dimHeight);
            dsBase.Length = GetDimValue(dimLength);
            dsBase.Width = GetDimValue(dimWidth);
            dsBase.RequestedService = requestedService;
            dsBase.RateShopGroup = requestedService;
            dsBase.FreightClass = freightClass;

            dsBase.IsResidential = isResidential;
            dsBase.DeclaredValue = declaredValue;
            dsBase.ShipDate = shipDate;
            dsBase.InHandDate = inhandDate;

            if (freightDetails != null)
            {
                if (freightDetails.FreightItems != null && freightDetails.FreightItems.Count() > 0)
                {
                    dsBase.FreightDetails.ClearFreightItems();
                    dsBase.FreightDetails.AddFreightItems(freightDetails.FreightItems);
                }
            }
            dsBase.IsUnboxed = isUnboxed;

            #endregion

            return this.rating.RateShopArray(dsBase, rateShopType);

        }

        /// <summary>
        /// For package rated carriers.
        /// This function use to update the Negotiated Rates till the time of the Final Shipping with the Negotiated rates based on address.
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="orderNumber"></param>
        /// <param name="shipmentNumber"></param>
        /// <param name="packageNumber"></param>
        /// <param name="alternateServiceCode"></param>
        /// <param name="pubRate"></param>
        /// <param name="negRate"></param>
        public void SetPackageAlternateRate(string siteName, string orderNumber, string shipmentNumber, int packageNumber, string alternateServiceCode, decimal pubRate, decimal negRate)
        {
            // Uses a fresh engine rather than the rating field; the call forwards the alternate
            // service code and both rates with no checks here.
            var rate = new Web.Core.Engine.Rating();

            rate.SetPackageAlternateRate(siteName, orderNumber, shipmentNumber, packageNumber, alternateServiceCode, pubRate, negRate);
        }
        /// <summary>
        /// For package rated carriers.
        /// This function gets the package rate and 
        /// rejects the shipment if rate not available
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="carrierAbbreviation"></param>
        /// <param name="requestedService"></param>
        /// <param name="siteAccountNumber"></param>
        /// <param name="shipToZip"></param>
        /// <param name="shipToCountryName"></param>
        /// <param name="actualWeight"></param>
        /// <param name="height"></param>
        /// <param name="length"></param>
        /// <param name="width"></param>
        /// <param name="shipDate"></param>
        /// <returns></returns>
        public DataSet PackageRatedGenericCarrierPreShip(string siteName, string carrierAbbreviation,
            string requestedService, string siteAccountNumber, string shipToZip, string shipToCountryName,
            decimal actualWeight, decimal height, decimal length, decimal width, string shipDate)
        {
            // Each required string is checked for null or empty, and both cases raise
            // ArgumentNullException carrying the argument's name.
            if (String.IsNullOrEmpty(siteName))
                throw new ArgumentNullException("siteName");

            if (String.IsNullOrEmpty(carrierAbbreviation))
                throw new ArgumentNullException("CarrierAbbreviation");

            if (String.IsNullOrEmpty(requestedService))
                throw new ArgumentNullException("RequestedService");

            if (String.IsNullOrEmpty(siteAccountNumber))
                throw new ArgumentNullException("SiteAccountNumber");

            if (String.IsNullOrEmpty(shipToZip))
                throw new ArgumentNullException("ShipToZip");

            if (String.IsNullOrEmpty(shipToCountryName))
                throw new ArgumentNullException("ShipToCountryName");

            // The engine must recognize the site, carrier and account combination as a
            // package-rated generic carrier; otherwise the call stops before any rating is done.
            if (!rating.IsPackageRatedGenericCarrier(siteName, carrierAbbreviation, siteAccountNumber))
                throw new ArgumentException(String.Format("{0} - {1} - {2} is not a package rated generic carrier",
                    siteName, carrierAbbreviation, siteAccountNumber));

            // Goes through the GetRate overload without freightDetails, passing blank address
            // fields and blank freight strings, which GetRate turns into "0". The decimal
            // measurements are turned into strings so GetRate can parse them again, and
            // GetDimValue rounds the dimensions up there.
            DataSet dataSet = this.GetRate(siteName,
                String.Empty, siteAccountNumber,
                string.Empty, /* Street Address */
                string.Empty, /* City */
                string.Empty, /* State */
                shipToZip, /* ZIP */
                shipToCountryName,
                "0", /* Iso */
                actualWeight.ToString(),
                height.ToString(),
                length.ToString(),
                width.ToString(),
                requestedService,
                carrierAbbreviation,
                String.Empty, /* FreightClass */
                String.Empty, /* FreightCompany */
                String.Empty, /* FreightDiscount */
                String.Empty, /* FreightTotalWeight */
                false, /* isResidential */
                0, /* declaredValue */
                Engine.RequestHelper.GetDateOrToday(shipDate),
                0, /* freightShipmentMinimumRate */
                false /* isUnboxed */);

            // A null DataSet, a DataSet with no tables, or an empty first table all count as no
            // rate and throw.
            if (dataSet == null || dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
                throw new ArgumentException(String.Format("No package rate found for {0} - {1} to {2}",
                    carrierAbbreviation, requestedService, shipToZip));

            // Adds a TrackingNumber column to the first result table and fills it only on the
            // first row. Columns.Add throws DuplicateNameException if that table already has a
            // column with that name.
            dataSet.Tables[0].Columns.Add(new DataColumn("TrackingNumber", typeof(String)));

            // The tracking number is requested with the same site, carrier, service, account, ZIP
            // and weight that were just rated.
            dataSet.Tables[0].Rows[0]["TrackingNumber"] = this.rating.GetPackageRatedGenericCarrierTrackingNumber(
                siteName,
                carrierAbbreviation,
                requestedService,
                siteAccountNumber,
                shipToZip,
                actualWeight);

            return dataSet;
        }
        /// <summary>
        /// Confirms that the carrier is package-rated generic, then writes the rates, ship weight
        /// and tracking number onto the pre-ship package.
        /// </summary>
        public void SetPreShipPackageRate(string siteName, string orderNumber, string shipmentNumber, int packageNumber,
            string carrierAbbreviation, string accountNumber, decimal pubRate, decimal negRate, decimal shipWeight, string trackingNumber)
        {
            // This local shadows the rating field, so both calls below use a new engine instance.
            var rating = new Web.Core.Engine.Rating();

            if (!rating.IsPackageRatedGenericCarrier(siteName, carrierAbbreviation, accountNumber))
                throw new ArgumentException(String.Format("{0} - {1} - {2} is not a package rated generic carrier",
                    siteName, carrierAbbreviation, accountNumber));

            //Update rate on Preship Package
            rating.SetPreShipPackageRate(siteName, orderNumber, shipmentNumber, packageNumber, pubRate, negRate, shipWeight, trackingNumber);
        }

        /// <summary>
        /// Determines whether the specified value is numeric.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if the specified value is numeric; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsNumeric(object value)
        {
            // True when the value's text parses as a decimal under the invariant culture with any
            // number style. For example, "1,200.50" and " 3 " are numeric, while "" and "abc" are
            // not. A null value throws from ToString.
            decimal tryValue;

            if (Decimal.TryParse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out tryValue))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ships to country.
        /// </summary>
        /// <param name="dsBase">The ds base.</param>
        /// <param name="input">The input.</param>
        private void SetShipToCountry(dsBaseClass dsBase, string input)
        {
            // Replaces the caller's country text with CountryHelper's name for it. Later checks
            // compare this result with "United States", so they depend on the name it returns.
            dsBase.ShipToCountry = WeltaZo.Plugins.Helpers.CountryHelper.GetCountryName(input, true);
        }
    }
}

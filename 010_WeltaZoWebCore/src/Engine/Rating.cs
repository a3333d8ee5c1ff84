/*
 * Wraps a rating service and the shipping database to rate orders, shipments and packages. Callers
 * pass a dsBaseClass that carries site, ship-to and package data. TransitTimes, GetShipWeight,
 * RateShop, RateShopArray and GetRate turn it into service requests through RequestHelper, pass
 * each response to ResponseHelper, and reshape the result into DataSets whose tables come from
 * CreateRateShopData or CreateRateData. The Set methods write rates onto package rows and then
 * recompute shipment totals in the same SQL batch. GetSmartPostTrackingNumber draws a counter from
 * the site account generator table and appends a weighted mod-10 check digit.
 */
using System;
using System.Data;
using System.Linq;
using WeltaZo.Integration.ActiveRecord;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Database;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Settings;

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// Holds one rating service for its lifetime, obtained at construction, so every service-backed
    /// call on an instance goes to the same service object.
    /// </summary>
    internal class Rating
    {
        private IRateService service;
        /// <summary>
        /// Used only by IsPackageRatedGenericCarrier, to read the site-carrier rating row.
        /// </summary>
        private DataServices dataServices = new DataServices();

        public Rating()
        {
            service = ServiceLoader.GetRatingService();
        }

        /// <summary>
        /// Asks the service for the transit time to the ship-to address and returns whole days. The
        /// request always names countries with three-letter ISO codes. A response without
        /// TransitTime throws rather than returning a default, so a missing answer never shows up
        /// as zero days.
        /// </summary>
        public int TransitTimes(dsBaseClass dsBase)
        {
            TransitTimeRequest request = new TransitTimeRequest()
            {
                SiteName = dsBase.SiteName,
                RequestedService = dsBase.RequestedService,
                ShipToCity = dsBase.ShipToCity,
                ShipToState = dsBase.ShipToState,
                ShipToZip = dsBase.ShipToZip,
                ShipToCountry = dsBase.ShipToCountry,
                CountryIsoType = CountryIsoType.ThreeLetter
            };

            var response = service.GetTransitTime(request);
            ResponseHelper.ValidateServiceResponse(response);

            if (response.TransitTime == null) throw new Exception("TransitTime expected but not found");

            return response.TransitTime.Days;
        }
        /// <summary>
        /// Builds the same package rate request that GetRate falls back to, and returns only the
        /// ship weight the service computes. A missing ShipWeight object throws.
        /// </summary>
        public decimal GetShipWeight(dsBaseClass dsBase)
        {
            var response = service.GetShipWeight(RequestHelper.MakePackageRateRequest(dsBase));
            ResponseHelper.ValidateServiceResponse(response);

            if (response.ShipWeight == null) throw new Exception("ShipWeight expected but not found");

            return response.ShipWeight.ShipWeight;
        }
        /// <summary>
        /// Rates one chosen service for the shipment and returns a DataSet with a single table
        /// holding zero or one row. When the service returns a rate, its carrier, service codes,
        /// service level and account number are also written back onto dsBase, so the caller's
        /// object changes as a side effect.
        /// </summary>
        public DataSet RateShop(dsBaseClass dsBase, string rateShopType)
        { 
            RateShopRequest request = RequestHelper.MakeRateShopRequest(dsBase, rateShopType);
            
            // Freight line items, when present, replace any package info the request already
            // carries.
            if (dsBase.FreightDetails.FreightItems.Count() > 0)
            {
                request.PackageInfo =
                    RequestHelper.MakePackageInfoFromBol(dsBase.FreightDetails.FreightItems).ToArray();
            }
            // A missing in-hand date is filled only when the quick-rate setting ShowServiceDays is
            // on. The default is midnight of the ship date plus 28 days, so a ship date at 15:30
            // gives an in-hand date at 00:00 four weeks later. The settings are looked up afresh
            // on every call.
            if (request.RateShopDates.InhandDate == null && new QuickRateSettingManager().Find<QuickRateSettings>().ShowServiceDays)
                request.RateShopDates.InhandDate = new RateShopDate { Date = request.RateShopDates.ShipDate.Date.AddDays(28) };

            var response = service.RateShop(request);
            ResponseHelper.ValidateServiceResponse(response);

            // The table is added before the null check, so an empty but correctly shaped table
            // comes back when the service picks no rate.
            DataSet ds = new DataSet();
            DataTable dt = CreateRateShopData();
            ds.Tables.Add(dt);

            if (response.RateShopRate == null) return ds;

            // These writes happen before the row is built. RequestedService now holds the site
            // service code the service chose, overwriting the value that was sent.
            dsBase.CarrierAbbrev = response.RateShopRate.CarrierAbbreviation;
            dsBase.RequestedService = response.RateShopRate.SiteServiceCode;
            dsBase.ActualService = response.RateShopRate.CarrierServiceCode;
            dsBase.ServiceLevel = response.RateShopRate.ServiceLevel;
            dsBase.AccountNumber = response.RateShopRate.AccountIdentifier.SiteAccountNumber;

            DataRow dr = dt.NewRow();
            dr["NegRate"] = response.RateShopRate.NegRate;
            dr["PubRate"] = response.RateShopRate.PubRate;
            // The group name comes from dsBase, not from the response.
            dr["RateShopGroupName"] = dsBase.RateShopGroup;
            dr["CarrierAbbreviation"] = response.RateShopRate.CarrierAbbreviation;
            dr["SiteServiceCode"] = response.RateShopRate.SiteServiceCode;
            dr["ServiceDescription"] = response.RateShopRate.SiteServiceDescription;
            dr["AccountNumber"] = response.RateShopRate.AccountIdentifier.SiteAccountNumber;
            dr["ShipWeight"] = response.RateShopRate.PackageWeight.ShipWeight;
            dr["FreightClass"] = response.RateShopRate.FreightClass;
            dr["FreightMinimumCharge"] = response.RateShopRate.FreightMinimumCharge.GetValueOrDefault();
            dr["FreightRatePerHundred"] = response.RateShopRate.FreightRatePerHundred.GetValueOrDefault();
            dr["DeficitFreightRatePerHundred"] = response.RateShopRate.FreightDeficitRatePerHundred.GetValueOrDefault();
            dr["DeficitWeight"] = response.RateShopRate.FreightDeficitWeight.GetValueOrDefault();
            // A missing zone, or a service level of zero or below, becomes an empty string here.
            // RateShopArray and GetRate show "*" for the same cases and also treat a negative zone
            // number as missing.
            dr["Zone"] = response.RateShopRate.Zone == null 
                ? string.Empty : response.RateShopRate.Zone.ZoneNumber.ToString();
            dr["ServiceLevel"] = response.RateShopRate.ServiceLevel <= 0 
                ? string.Empty : response.RateShopRate.ServiceLevel.ToString();
            dt.Rows.Add(dr);

            return ds;
        }
        /// <summary>
        /// Returns every rate the service offers, one row per rate, without writing anything back
        /// onto dsBase.
        /// </summary>
        public DataSet RateShopArray(dsBaseClass dsBase, string rateShopType)
        {
            RateShopRequest request = RequestHelper.MakeRateShopRequest(dsBase, rateShopType);

            // Order package rows set the package info first; if freight items also exist, the next
            // block overwrites it, so freight items win. For example, two order packages plus one
            // freight item yield package info built only from the freight item.
            if (dsBase.OrderPackagesDataSet.OrderPackagesTable.Rows.Count > 0)
            {
                request.PackageInfo =
                    RequestHelper.MakePackageInfoFromOrderPackages(dsBase).ToArray();
            }

            if (dsBase.FreightDetails.FreightItems.Count() > 0)
            {
                request.PackageInfo =
                    RequestHelper.MakePackageInfoFromBol(dsBase.FreightDetails.FreightItems).ToArray();
            }
            if (request.RateShopDates.InhandDate == null && new QuickRateSettingManager().Find<QuickRateSettings>().ShowServiceDays)
                request.RateShopDates.InhandDate = new RateShopDate { Date = request.RateShopDates.ShipDate.Date.AddDays(28) };

            // Calls RateShopExtended, which answers with a list in RateShopRates, where RateShop
            // reads the single RateShopRate.
            var response = service.RateShopExtended(request);
            ResponseHelper.ValidateServiceResponse(response);            

            DataSet ds = new DataSet();
            DataTable dt = CreateRateShopData();
            ds.Tables.Add(dt);

            // A null RateShopRates yields the empty table, and an empty array yields it too
            // because the loop adds nothing.
            if (response.RateShopRates == null) return ds;

            foreach (PackageRate rate in response.RateShopRates)
            {
                // The table's primary key is RateShopGroupName plus SiteServiceCode, and every row
                // here shares the same group name. Two rates with the same site service code
                // therefore make Rows.Add throw a ConstraintException.
                DataRow dr = dt.NewRow();
                dr["NegRate"] = rate.NegRate;
                dr["PubRate"] = rate.PubRate;
                dr["RateShopGroupName"] = dsBase.RateShopGroup;
                dr["CarrierAbbreviation"] = rate.CarrierAbbreviation;
                dr["SiteServiceCode"] = rate.SiteServiceCode;
                dr["ServiceDescription"] = rate.SiteServiceDescription;
                dr["AccountNumber"] = rate.AccountIdentifier.SiteAccountNumber;
                // Unlike RateShop, this also fills AccountName.
                dr["AccountName"] = rate.AccountIdentifier.SiteAccountName;
                dr["ShipWeight"] = rate.PackageWeight.ShipWeight;
                dr["FreightClass"] = rate.FreightClass;
                dr["FreightMinimumCharge"] = rate.FreightMinimumCharge.GetValueOrDefault();
                dr["FreightRatePerHundred"] = rate.FreightRatePerHundred.GetValueOrDefault();
                dr["DeficitFreightRatePerHundred"] = rate.FreightDeficitRatePerHundred.GetValueOrDefault();
                dr["DeficitWeight"] = rate.FreightDeficitWeight.GetValueOrDefault();
                dr["Zone"] = rate.Zone == null || rate.Zone.ZoneNumber < 0 ? "*" : rate.Zone.ZoneNumber.ToString();
                dr["ServiceLevel"] = rate.ServiceLevel <= 0 ? "*" : rate.ServiceLevel.ToString();
                dt.Rows.Add(dr);
            }
            
            return ds;
        }
        /// <summary>
        /// Rates without turning freight items into package info.
        /// </summary>
        public DataSet GetRate(dsBaseClass dsBase)
        { 
           return GetRate(dsBase, false);
        }

        /// <summary>
        /// Rates one service for dsBase and returns a one-row table built from CreateRateData.
        /// Freight items become the package info only when rateBol is true and items exist. The
        /// in-hand date default follows the same 28-day rule as RateShop.
        /// </summary>
        public DataSet GetRate(dsBaseClass dsBase, bool rateBol)
        {
            RateRequest request = RequestHelper.MakeAdHocRateRequest(dsBase);
            
            if (rateBol && dsBase.FreightDetails.FreightItems.Count() > 0)
            {
                request.PackageInfo =
                    RequestHelper.MakePackageInfoFromBol(dsBase.FreightDetails.FreightItems).ToArray();
            }
            if (request.Dates.InhandDate == null && new QuickRateSettingManager().Find<QuickRateSettings>().ShowServiceDays)
                request.Dates.InhandDate = new RateShopDate { Date = request.Dates.ShipDate.Date.AddDays(28) };
            
            var response = service.Rate(request);
            ResponseHelper.ValidateServiceResponse(response);

            PackageRate rate = null;

            // If the ad hoc rate call returns no Rates array, a second call rates by package and
            // its PackageRate is used instead; otherwise the first entry of Rates is taken. An
            // empty Rates array skips the fallback and leaves rate null, which then throws.
            if (response.Rates == null)
            {                
                var packageRateResponse = service.GetRate(RequestHelper.MakePackageRateRequest(dsBase));
                ResponseHelper.ValidateServiceResponse(packageRateResponse);

                rate = packageRateResponse.PackageRate;
            }

            if (rate == null && response.Rates != null) rate = response.Rates.FirstOrDefault();

            // These checks guard the reads below, which dereference PackageWeight and
            // AccountIdentifier without further null tests.
            if (rate == null) throw new Exception("PackageRate expected but not found");

            if (rate.PackageWeight == null) throw new Exception("PackageRate.PackageWeight expected but not found");

            if (rate.AccountIdentifier == null) throw new Exception("PackageRate.AccountIdentifier expected but not found");

            DataSet ds = new DataSet();
            DataTable dt = CreateRateData();
            
            DataRow dr = dt.NewRow();
            // The custom format gives two decimals with group separators and no forced integer
            // digit. So 1234.5 becomes "1,234.50" in a culture that groups with commas, and 0.4
            // becomes ".40". The string is then stored into a decimal-typed column.
            dr["NegRate"] = rate.NegRate.ToString("#,####.00");
            dr["PubRate"] = rate.PubRate.ToString("#,####.00");
            dr["REquestedService"] = dsBase.RequestedService;
            dr["SiteServiceCode"] = rate.SiteServiceCode;
            dr["ServiceDescription"] = rate.SiteServiceDescription;
            // The carrier comes from the account identifier here, not from
            // rate.CarrierAbbreviation as in the rate shop methods.
            dr["CarrierAbbreviation"] = rate.AccountIdentifier.CarrierAbbreviation;
            dr["AccountName"] = rate.AccountIdentifier.SiteAccountName;
            dr["AccountNumber"] = rate.AccountIdentifier.SiteAccountNumber;
            dr["ShipWeight"] = rate.PackageWeight.ShipWeight;
            dr["FreightClass"] = rate.FreightClass;
            dr["FreightMinimumCharge"] = rate.FreightMinimumCharge.GetValueOrDefault();
            dr["FreightRatePerHundred"] = rate.FreightRatePerHundred.GetValueOrDefault();
            dr["DeficitFreightRatePerHundred"] = rate.FreightDeficitRatePerHundred.GetValueOrDefault();
            dr["DeficitWeight"] = rate.FreightDeficitWeight.GetValueOrDefault();
            dr["Zone"] = rate.Zone == null || rate.Zone.ZoneNumber < 0 ? "*" : rate.Zone.ZoneNumber.ToString();
            dr["ServiceLevel"] = rate.ServiceLevel <= 0 ? "*" : rate.ServiceLevel.ToString();
            dt.Rows.Add(dr);

            ds.Tables.Add(dt);

            return ds;
        }
        /// <summary>
        /// Builds the same one-row shape as GetRate without calling the service. Rates and freight
        /// figures are zero and service codes are empty; carrier, account, weight and freight class
        /// come straight from dsBase.
        /// </summary>
        public DataSet GetZeroRate(dsBaseClass dsBase)
        { 
            DataSet ds = new DataSet();
            DataTable dt = CreateRateData();
            
            DataRow dr = dt.NewRow();
            // With "#,####.00", zero formats as ".00", because the # placeholders print no integer
            // digit for zero.
            dr["NegRate"] = decimal.Zero.ToString("#,####.00");
            dr["PubRate"] = decimal.Zero.ToString("#,####.00");
            dr["RequestedService"] = dsBase.RequestedService;
            dr["SiteServiceCode"] = string.Empty;
            dr["ServiceDescription"] = string.Empty;
            dr["CarrierAbbreviation"] = dsBase.CarrierAbbrev;
            dr["AccountName"] = dsBase.AccountName;
            dr["AccountNumber"] = dsBase.AccountNumber;
            dr["ShipWeight"] = dsBase.ActualWeight;
            dr["FreightClass"] = dsBase.FreightClass.ToString();
            dr["FreightMinimumCharge"] = decimal.Zero;
            dr["FreightRatePerHundred"] = decimal.Zero;
            dr["DeficitFreightRatePerHundred"] = decimal.Zero;
            dr["DeficitWeight"] = decimal.Zero;
            dr["Zone"] = decimal.Zero;
            dr["ServiceLevel"] = string.Empty;
            dt.Rows.Add(dr);

            ds.Tables.Add(dt);

            return ds;
        }
        /// <summary>
        /// Stores an alternate service's rates on one shipped package, then writes the alternate
        /// service and the summed alternate rates onto its shipment, both in one SQL batch.
        /// </summary>
        public void SetPackageAlternateRate(string siteName
            , string orderNumber
            , string shipmentNumber
            , int packageNumber
            , string alternateServiceCode
            , decimal pubRate
            , decimal negRate)
        {
            // The SQL uses positional ? markers, so the names passed to Add match nothing in the
            // text. Only the order of the Add calls binds values, and it must follow the markers
            // top to bottom. Both statements touch only packages whose Status is 'SHIP'. For a
            // package in any other status, the inner joins leave both the package and its shipment
            // unchanged.
            string strSql = @"
                        update rstPackages set 
                            AltShipPubRate = ?, 
                            AltShipNegRate = ?
                        from 
                            rstSites
                            inner join rstOrders on SiteId = Site_Id and SiteName = ?
                            inner join rstShipments on OrderId = Order_Id and OrderNumber = ? and ShipmentNumber = ? 
                            inner join rstPackages on ShipmentId = Shipment_Id and PackageNumber = ? and Status = 'SHIP'
                        ;
                       update rstShipments set 
                            AlternateService = ?,
                            TotalAltShipPubRate = v.TotalAltShipPubRate, 
                            TotalAltShipNegRate = v.TotalAltShipNegRate
                        from 
	                        rstShipments
	                        inner join 
	                        (
		                        select 
			                        ShipmentId,
			                        Sum(AltShipPubRate) as TotalAltShipPubRate, 
			                        Sum(AltShipNegRate) as TotalAltShipNegRate

		                        from 
			                        rstSites
			                        inner join rstOrders on SiteId = Site_Id and SiteName = ?
			                        inner join rstShipments on OrderId = Order_Id and OrderNumber = ? and ShipmentNumber = ? 
			                        inner join rstPackages on ShipmentId = Shipment_Id and PackageNumber = ? and Status = 'SHIP'
		                        group by 
			                        ShipmentId
	                        ) v on rstShipments.ShipmentId = v.ShipmentId
                            ";

            QueryParameters parms = new QueryParameters();
            parms.Add("@AltShipPubRate", pubRate);
            // A zero negotiated rate paired with a positive published rate is replaced by the
            // published rate. So pub 12.50 with neg 0 stores 12.50 in both columns, while pub 0
            // with neg 0 stores 0 in both.
            parms.Add("@AltShipNegRate", negRate == decimal.Zero && pubRate > decimal.Zero ? pubRate : negRate);
            parms.Add("@SiteA", siteName);
            parms.Add("@OrderNumberA", orderNumber);
            parms.Add("@ShipmentNumberA", shipmentNumber);
            parms.Add("@PackageNumberA", packageNumber);
            parms.Add("@AlternateService", alternateServiceCode);
            parms.Add("@SiteB", siteName);
            parms.Add("@OrderNumberB", orderNumber);
            parms.Add("@ShipmentNumberB", shipmentNumber);
            parms.Add("@PackageNumberB", packageNumber);

            DatabaseClient.ExecuteNonQuery(Connections.WeltaZo, strSql, parms);
        }
        /// <summary>
        /// Returns a generated tracking number only for the carrier abbreviation "FSP", by
        /// delegating to GetSmartPostTrackingNumber; any other carrier gets an empty string. The
        /// four identifying strings must be non-empty, and each ArgumentNullException names the
        /// field that failed.
        /// </summary>
        public string GetPackageRatedGenericCarrierTrackingNumber(string siteName, string carrierAbbreviation, string requestedService
                                                          , string accountNumber, string shipToZip, decimal actualWeight)
        {
            if (string.IsNullOrEmpty(siteName)) throw new ArgumentNullException("SiteName");
            if (string.IsNullOrEmpty(carrierAbbreviation)) throw new ArgumentNullException("CarrierAbbreviation");
            if (string.IsNullOrEmpty(requestedService)) throw new ArgumentNullException("RequestedService");
            if (string.IsNullOrEmpty(accountNumber)) throw new ArgumentNullException("SiteAccountNumber");

            // shipToZip and actualWeight are checked only inside GetSmartPostTrackingNumber, so
            // they may be empty for other carriers.
            if (carrierAbbreviation == "FSP") return GetSmartPostTrackingNumber(accountNumber, shipToZip, actualWeight);

            return string.Empty;
        }
        /// <summary>
        /// Writes the rates, the weight and, when given, the tracking number onto one shipped
        /// package. It then recomputes the shipment's totals from all of its shipped packages.
        /// </summary>
        public void SetPreShipPackageRate(string siteName, string orderNumber, string shipmentNumber, int packageNumber
                                        , decimal pubRate, decimal negRate, decimal shipWeight, string trackingNumber)
        { 
            // The first update keeps the stored tracking number when the passed one is empty. That
            // is why the same value is bound twice: once for the length test and once as the new
            // value. The statements run in order, so the totals in the second statement see the
            // package values just written.
            string strSql = @"
                            update rstPackages set   
	                            ShipPubRate = ?,
	                            ShipNegRate = ?,
                                ShipWeight = ?,
	                            TrackingNumber = case when len(?) = 0 then TrackingNumber else ? end 
                            from 
	                            rstSites 
	                            inner join rstOrders on SiteID = Site_ID and SiteName = ? and OrderNumber = ?
	                            inner join rstShipments on OrderId = Order_Id  and ShipmentNumber = ?
	                            inner join rstPackages on ShipmentId = Shipment_Id and PackageNumber = ?
                            where 
	                            Status = 'SHIP'
                            ;
                            update rstShipments set
	                            TotalPkgSSPubRate = v.PkgSSPubRate,
	                            TotalPkgSSNegRate = v.PkgSSNegRate,
	                            TotalShipPubRate = v.TotalShipPubRate,
	                            TotalShipNegRate = v.TotalShipNegRate,
                                TotalShipWeight = v.TotalShipWeight,
	                            GrandTotalPubRate = v.TotalShipPubRate + v.PkgSSPubRate + IsNull(SpmtSSPubRate,0),
	                            GrandTotalNegRate = v.TotalShipNegRate + v.PkgSSNegRate + IsNull(SpmtSSNegRate,0)
                            from 
	                            rstSites 
	                            inner join rstOrders on SiteID = Site_ID and rstSites.SiteName = ? and rstOrders.OrderNumber = ?
	                            inner join rstShipments on OrderId = Order_Id  and rstShipments.ShipmentNumber = ?
	                            inner join 
                            (
                            select 
	                            SiteName,
	                            OrderNumber,
	                            ShipmentNumber,
	                            sum(IsNull(PkgSSPubRate,0)) as PkgSSPubRate,
	                            sum(IsNull(PkgSSNegRate,0)) as PkgSSNegRate,
	                            sum(IsNull(ShipPubRate,0)) as TotalShipPubRate,
	                            sum(IsNull(ShipNegRate,0)) as TotalShipNegRate,
                                sum(IsNull(ShipWeight,0)) as TotalShipWeight
                            from 
	                            rstSites 
	                            inner join rstOrders on SiteID = Site_ID and SiteName = ? and OrderNumber = ?
	                            inner join rstShipments on OrderId = Order_Id  and ShipmentNumber = ? 
	                            inner join rstPackages on ShipmentId = Shipment_Id and Status = 'SHIP'
                            group by 
	                            SiteName,
	                            OrderNumber,
	                            ShipmentNumber
                            ) v on v.SiteName = rstSites.SiteName and v.OrderNumber = rstOrders.OrderNumber and  v.ShipmentNumber = rstShipments.ShipmentNumber
                            ";

            // Binding follows the ? markers. Five values feed the package update: three figures,
            // then the tracking number twice. Four more form the package key, followed by the
            // outer and then the inner shipment keys. For example, shipped packages with
            // ShipPubRate 10 and 15, PkgSSPubRate 2 and null, and a null SpmtSSPubRate give
            // TotalShipPubRate 25, TotalPkgSSPubRate 2 and GrandTotalPubRate 27.
            QueryParameters parms = new QueryParameters();
            parms.Add("@ShipPubRate", pubRate);
            parms.Add("@ShipNegRate", negRate);
            parms.Add("@ShipWeight", shipWeight);
            // A null tracking number is bound as an empty string so the SQL length test sees zero
            // and keeps the stored number; a SQL NULL would fail that test and overwrite it.
            parms.Add("@TrackingNumberTest", trackingNumber ?? string.Empty);
            parms.Add("@TrackingNumber", trackingNumber ?? string.Empty);
            parms.Add("@SiteName1", siteName);
            parms.Add("@OrderNumber1", orderNumber);
            parms.Add("@ShipmentNumber1", shipmentNumber);
            parms.Add("@PackageNumber1", packageNumber);
            parms.Add("@SiteName2", siteName);
            parms.Add("@OrderNumber2", orderNumber);
            parms.Add("@ShipmentNumber2", shipmentNumber);
            parms.Add("@SiteName3", siteName);
            parms.Add("@OrderNumber3", orderNumber);
            parms.Add("@ShipmentNumber3", shipmentNumber);

            DatabaseClient.ExecuteNonQuery(Connections.WeltaZo, strSql, parms);
        }
        /// <summary>
        /// Treats a carrier account as package-rated only when the first row returned for site,
        /// carrier and account has a CarrierID of 9000 or more and both IsRated and IsPackageRated
        /// are true. No data at all, or any failed test, returns false. Only the first row is
        /// examined.
        /// </summary>
        public bool IsPackageRatedGenericCarrier(string siteName, string carrierAbbreviation, string accountNumber)
        {
            DataSet ds = dataServices.ListSiteCarrierRating(siteName, carrierAbbreviation, accountNumber);
            
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return false;
            if (Convert.ToInt32(ds.Tables[0].Rows[0]["CarrierID"]) < 9000) return false;
            if (!Convert.ToBoolean(ds.Tables[0].Rows[0]["IsRated"])) return false;
            // IsPackageRated is converted through its string form, so it must read "True" or
            // "False" in any letter case. Other text makes Convert.ToBoolean throw a
            // FormatException.
            if (!Convert.ToBoolean(ds.Tables[0].Rows[0]["IsPackageRated"].ToString())) return false;
                                
            return true;
        }
        /// <summary>
        /// Builds a tracking number from fixed prefixes, the first five characters of the ship-to
        /// ZIP, a pair chosen by weight, the account's mailer id and its current counter, then
        /// appends a check digit. One SQL batch reads the counter and then increments it. Because
        /// the read comes first, the number returned uses the value before the increment.
        /// </summary>
        public string GetSmartPostTrackingNumber(string accountNumber, string shipToZip, decimal actualWeight)
        {
            //EXAMPLE Smart Post barcode
            //420606449101231111123456789012.

            if (string.IsNullOrEmpty(accountNumber)) throw new ArgumentNullException("accountNumber");
            if (string.IsNullOrEmpty(shipToZip)) throw new ArgumentNullException("shipToZip");
            // Only the first five characters are used later, so a longer value such as
            // "12345-6789" contributes just "12345".
            if (shipToZip.Length < 5) throw new ArgumentException("shipToZip must be at least 5 digits");

            string strSql = @"
                            select 
    	                        ProNumberCurrent, 
                                ProNumberBegin, 
                                ProNumberEnd,
                                FreightCompany as MailerId
                            from
                                rstSiteAccounts 
    	                        inner join rstSiteAccountGen on SiteAccountId = SiteAccount_Id and AccountNumber = ?
                            ;
                            update rstSiteAccountGen set
                                ProNumberCurrent = ProNumberCurrent + 1
                            from
                                rstSiteAccounts 
    	                        inner join rstSiteAccountGen on SiteAccountId = SiteAccount_Id and AccountNumber = ?
                                ";

            QueryParameters parms = new QueryParameters();
            parms.Add("@AccountNumber1", accountNumber);
            parms.Add("@AccountNumber2", accountNumber);
            
            IDataReader reader = DatabaseClient.GetReader(Connections.WeltaZo, strSql, parms);
            // An account number with no row throws the same message as an empty counter.
            if (reader.Read())
            {
                // A DBNull counter renders as an empty string here and throws before any barcode
                // is built.
                if (string.IsNullOrEmpty(reader["ProNumberCurrent"].ToString())) 
                    throw new Exception("ProNumberCurrent not found for Smart Post tracking");

                // The weight pair is "56" below 1 and "02" at 1 or more. The counter is
                // left-padded with zeros to eight characters, so 123 becomes "00000123". For
                // example, mailer id M and counter 123 at weight 0.5 give "420", the five ZIP
                // characters, "91", "56", M and "00000123", followed by the check digit.
                string fullBarcodeData = string.Format("{0}{1}{2}{3}{4}{5}", "420"
                                                , shipToZip.Substring(0, 5), "91", actualWeight < 1 ? "56" : "02"
                                                , reader["MailerId"].ToString(), reader["ProNumberCurrent"].ToString().PadLeft(8, '0'));
                // The check digit covers only the part after "420" and the ZIP, starting at "91",
                // so these pieces must repeat those of fullBarcodeData in the same order.
                string modifiedMod10Data = string.Format("{0}{1}{2}{3}", "91", actualWeight < 1 ? "56" : "02"
                                                , reader["MailerId"].ToString(), reader["ProNumberCurrent"].ToString().PadLeft(8, '0'));
                
                // The check digit is a single character from 0 to 9, appended at the end.
                return string.Format("{0}{1}", fullBarcodeData, SmartPostModifiedMod10(modifiedMod10Data));
            }
            throw new Exception("ProNumberCurrent not found for Smart Post tracking");
        }
        /// <summary>
        /// Computes a weighted mod-10 check digit. Characters at odd 1-based positions count three
        /// times and even positions once. The result is the amount that lifts the sum to the next
        /// multiple of ten. For example, "912" gives 9×3 + 1 + 2×3 = 34, and 10 − 4 = 6. A sum of
        /// 30 gives 0 rather than 10.
        /// </summary>
        private int SmartPostModifiedMod10(string input)
        {
            int totalDigitUsps = 0;
            for (int i = 1; i <= input.ToCharArray().Length; i++)
            {
                int charValue = GetCharValue(input[i - 1]);

                if (i % 2 == 1) //Odd value position
                {
                    totalDigitUsps += (charValue * 3);
                }
                else //Even value position
                {
                    totalDigitUsps += charValue;
                }
            }

            int totalDigitMod10 = totalDigitUsps % 10;

            if (totalDigitMod10 != 0)
            {
                return 10 - totalDigitMod10;
            }
            return 0;
        }
        /// <summary>
        /// Digits count as their own value. Any other character maps to its character code minus
        /// 63, modulo 10, so 'H' (72) is 9 and 'I' (73) wraps to 0.
        /// </summary>
        private int GetCharValue(char item)
        {
            int charValue;

            if (!int.TryParse(item.ToString(), out charValue))
            {
                //NOTE:    For character lookup: 65 = A, 66 = B, etc
                //         A = 2, B = 3, etc
                int characterConverted = Convert.ToInt32(item);
                charValue = ((characterConverted - 63) % 10);
            }

            return charValue;
        }
        /// <summary>
        /// Column layout for rate shop results. The primary key on group name plus site service
        /// code makes Rows.Add reject a duplicate pair. AccountName exists here, but RateShop
        /// leaves it null.
        /// </summary>
        private DataTable CreateRateShopData()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("NegRate", typeof(decimal)));
            dt.Columns.Add(new DataColumn("PubRate", typeof(decimal)));
            dt.Columns.Add(new DataColumn("RateShopGroupName", typeof(string)));
            dt.Columns.Add(new DataColumn("CarrierAbbreviation", typeof(string)));
            dt.Columns.Add(new DataColumn("SiteServiceCode", typeof(string)));
            dt.Columns.Add(new DataColumn("ServiceDescription", typeof(string)));
            dt.Columns.Add(new DataColumn("AccountNumber", typeof(string)));
            dt.Columns.Add(new DataColumn("AccountName", typeof(string)));
            dt.Columns.Add(new DataColumn("ShipWeight", typeof(decimal)));
            dt.Columns.Add(new DataColumn("FreightClass", typeof(string)));
            dt.Columns.Add(new DataColumn("FreightMinimumCharge", typeof(decimal)));
            dt.Columns.Add(new DataColumn("FreightRatePerHundred", typeof(decimal)));
            dt.Columns.Add(new DataColumn("DeficitFreightRatePerHundred", typeof(decimal)));
            dt.Columns.Add(new DataColumn("DeficitWeight", typeof(int)));
            dt.Columns.Add(new DataColumn("Zone", typeof(string)));
            dt.Columns.Add(new DataColumn("ServiceLevel", typeof(string)));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["RateShopGroupName"], dt.Columns["SiteServiceCode"] };
            return dt;
        }
        /// <summary>
        /// Column layout for single-rate results, keyed on SiteServiceCode alone. RateShopGroup,
        /// AltSiteServiceCode, AltNegRate, AltPubRate, errormsg and AlternateService stay DBNull in
        /// the rows that GetRate and GetZeroRate build. ShipWeight is a string column here but
        /// decimal in the rate shop layout.
        /// </summary>
        public DataTable CreateRateData()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("NegRate", typeof(decimal)));
            dt.Columns.Add(new DataColumn("PubRate", typeof(decimal)));
            dt.Columns.Add(new DataColumn("SiteServiceCode", typeof(string)));
            dt.Columns.Add(new DataColumn("ServiceDescription", typeof(string)));
            dt.Columns.Add(new DataColumn("AccountNumber", typeof(string)));
            dt.Columns.Add(new DataColumn("AccountName", typeof(string)));
            dt.Columns.Add(new DataColumn("AltSiteServiceCode", typeof(string)));
            dt.Columns.Add(new DataColumn("CarrierAbbreviation", typeof(string)));
            dt.Columns.Add(new DataColumn("RequestedService", typeof(string)));
            dt.Columns.Add(new DataColumn("RateShopGroup", typeof(string)));
            dt.Columns.Add(new DataColumn("AltNegRate", typeof(decimal)));
            dt.Columns.Add(new DataColumn("AltPubRate", typeof(decimal)));
            dt.Columns.Add(new DataColumn("errormsg", typeof(string)));
            dt.Columns.Add(new DataColumn("AlternateService", typeof(string)));
            dt.Columns.Add(new DataColumn("ShipWeight", typeof(string)));
            dt.Columns.Add(new DataColumn("FreightClass", typeof(string)));
            dt.Columns.Add(new DataColumn("FreightMinimumCharge", typeof(decimal)));
            dt.Columns.Add(new DataColumn("FreightRatePerHundred", typeof(decimal)));
            dt.Columns.Add(new DataColumn("DeficitFreightRatePerHundred", typeof(decimal)));
            dt.Columns.Add(new DataColumn("DeficitWeight", typeof(int)));
            dt.Columns.Add(new DataColumn("Zone", typeof(string)));
            dt.Columns.Add(new DataColumn("ServiceLevel", typeof(string)));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["SiteServiceCode"] };
            return dt;
        }
    }
}

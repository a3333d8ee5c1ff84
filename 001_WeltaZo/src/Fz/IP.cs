/*
 * Reads special-service surcharge rates for a site's carrier service from the WeltaZo database and
 * logs lookups that find no rate. IU returns every published rate for a site service code. IX
 * returns published, corporate and negotiated rates for one named special service, negotiated rows
 * first. FetchSpecialServiceRates calls a stored procedure and keys its rows by rate type. Ja and
 * IY wrap IX and FetchSpecialServiceRates in CacheAccessor.GetOrLoadOrDefault, with expiry times
 * read from app settings on each call. Every reader turns a NULL numeric column into -1, so
 * callers must treat -1 as "no value", not as an amount.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;
using Bx;
using App.Shipping.Support;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;

namespace Fz
{
    /// <summary>
    /// Static helper for special-service surcharges. It reads rates from the WeltaZo
    /// database, and its cached lookups let repeat calls within the cache window skip the database.
    /// </summary>
    internal sealed class IP
    {
        /// <summary>
        /// Without a modifier this constructor is private, so no instance can be made and every
        /// member is reached statically.
        /// </summary>
        IP()
        {
        }

        /// <summary>
        /// Uses the current local time as the effective date, so only rates valid at the moment of
        /// the call are returned.
        /// </summary>
        public static List<SpecialServiceRate> IU(string siteName, string siteServiceCode)
        {
            return IU(siteName, siteServiceCode, DateTime.Now);
        }

        /// <summary>
        /// Runs the stored procedure pelreto_SelectSpecialServiceRate and builds a dictionary keyed
        /// by each row's RateType. When two rows share a RateType, the later row replaces the
        /// earlier one, so the procedure's row order decides which survives. No rows gives an empty
        /// dictionary, which LoadSpecialServiceRates turns into null.
        /// </summary>
        private static Dictionary<string, SpecialServiceRate> FetchSpecialServiceRates(string siteName, string carrierAbbreviation, string requestedService, string specialServiceName, string accountNumber, DateTime effectiveDate)
        {
            var specialServiceRates = new Dictionary<string, SpecialServiceRate>();

            const string cmdText = "pelreto_SelectSpecialServiceRate";

            var parameters = new StatementParameters()
                                 .Add("@siteName", siteName)
                                 .Add("@carrierAbbreviation", carrierAbbreviation)
                                 .Add("@serviceCode", requestedService)
                                 .Add("@specialServiceName", specialServiceName)
                                 .Add("@accountNumber", accountNumber)
                                 .Add("@shipDate", effectiveDate);

            using (var data = new DatabaseClient(DataSources.WeltaZo))
            {
                var specialServiceReader = data.ExecuteReaderProcedure(cmdText, parameters);

                while (specialServiceReader.Read())
                {
                    var specialServiceRate = new SpecialServiceRate();
                    specialServiceRate.SpecialServiceName = specialServiceReader["SpecialServiceName"].ToString();
                    specialServiceRate.ShipmentPackageFlag = specialServiceReader["ShipmentPackageFlag"].ToString();
                    specialServiceRate.CalculationField = specialServiceReader["CalculationField"].ToString();
                    // A NULL column becomes -1, so a NULL fee gives -1 and a fee of 2.50 stays
                    // 2.50. Unboxing with (decimal) needs the column to come back as a decimal; a
                    // boxed double or int here throws InvalidCastException.
                    specialServiceRate.ChargeFee = specialServiceReader["ChargeFee"] != DBNull.Value ? (decimal)specialServiceReader["ChargeFee"] : -1;
                    specialServiceRate.ChargeType = specialServiceReader["ChargeType"].ToString();
                    specialServiceRate.ChargeUnit = specialServiceReader["ChargeUnit"].ToString();
                    specialServiceRate.MaximumAmount = specialServiceReader["MaximumAmount"] != DBNull.Value ? (decimal)specialServiceReader["MaximumAmount"] : -1;
                    specialServiceRate.MaximumCharge = specialServiceReader["MaximumCharge"] != DBNull.Value ? (decimal)specialServiceReader["MaximumCharge"] : -1;
                    specialServiceRate.MinimumAmount = specialServiceReader["MinimumAmount"] != DBNull.Value ? (decimal)specialServiceReader["MinimumAmount"] : -1;
                    specialServiceRate.MinimumCharge = specialServiceReader["MinimumCharge"] != DBNull.Value ? (decimal)specialServiceReader["MinimumCharge"] : -1;

                    // A NULL RateType becomes the empty string through DBNull.ToString(), so every
                    // such row shares one key.
                    var rateType = specialServiceReader["RateType"].ToString();

                    // Whichever branch runs, the current row ends up stored under its RateType,
                    // with last-one-wins behaviour for duplicates.
                    if (specialServiceRates.ContainsKey(rateType))
                    {
                        specialServiceRates[rateType] = specialServiceRate;
                    }
                    else
                    {
                        specialServiceRates.Add(rateType, specialServiceRate);
                    }
                }
            }
            return specialServiceRates;
        }

        /// <summary>
        /// Writes one supplemental log item saying no rate was found for a special service on the
        /// requested service. Returns at once, logging nothing, if either argument is null.
        /// </summary>
        public static void IW(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo)
        {
            if (serviceInfo == null || specialServiceInfo == null) return;

            // A null site name is sent as an empty string rather than as a database NULL.
            var siteName = serviceInfo.SiteName ?? string.Empty;
            // The error number joins a fixed prefix to the carrier abbreviation: carrier "XY"
            // gives "ARXY".
            var errorNumber = "AR" + serviceInfo.CarrierAbbreviation;
            const string errorSource = "Special Service Rating";
            // A special service "SIG" on requested service "GRD" gives the message "SIG rate not
            // found for GRD".
            var errorMessage = string.Format("{0} rate not found for {1}", specialServiceInfo.SpecialServiceName, serviceInfo.RequestedService);

            // Passed to the procedure as the integer 1 in @perDayOnly.
            const int perDayOnly = 1;

            var parameters = new StatementParameters()
                .Add("@siteName", siteName)
                .Add("@errorNumber", errorNumber)
                .Add("@errorSource", errorSource)
                .Add("@errorMessage", errorMessage)
                .Add("@perDayOnly", perDayOnly);
            // Any exception from opening the client or running the procedure is caught and
            // dropped, so a logging failure cannot stop the caller's rating work. Building the
            // parameters happens before the try and is not covered.
            try
            {
                using (var data = new DatabaseClient(DataSources.WeltaZo))
                {
                    data.ExecuteNonQueryProcedure("pelreto_InsertSupplementalLogItem", parameters);
                }
            }
            catch (Exception)
            {
                // Swallow exception from supplemental logging.
            }
        }

        /// <summary>
        /// Joins site, site service, active site special services, carrier special service, special
        /// service and published rates. It filters on site name, site service code and the
        /// effective date. A rate qualifies when EffectiveDate &lt;= date and ExpirationDate &gt;=
        /// date; coalesce makes a NULL expiration compare as the date itself, so it never expires.
        /// Only published rates are read. There is no ordering, and no matches gives an empty list.
        /// </summary>
        public static List<SpecialServiceRate> IU(string siteName, string siteServiceCode, DateTime effectiveDate)
        {
            const string cmdText = @"
                            select 
	                            rstSpecialServices.SpecialServiceName,
	                            rstCarrierServicesSpecialServices.ShipmentPackageFlag,
	                            rstSpecialServicesPubRates.MinimumAmount,
	                            rstSpecialServicesPubRates.MaximumAmount,
	                            rstSpecialServicesPubRates.ChargeType,
	                            rstSpecialServicesPubRates.ChargeFee,
	                            rstSpecialServicesPubRates.ChargeUnit,
	                            rstSpecialServicesPubRates.MinimumCharge,
	                            rstSpecialServicesPubRates.MaximumCharge,
	                            rstSpecialServicesPubRates.CalculationField,
	                            rstSiteSpecialServices.Required
                            from
	                            rstSites 
	                            inner join rstSiteServices on SiteId = rstSiteServices.Site_Id 
	                            inner join rstSiteSpecialServices on SiteServiceId = rstSiteSpecialServices.SiteService_Id and rstSiteSpecialServices.Active = 1
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = rstSiteSpecialServices.CarrierServiceSpecialService_Id
	                            inner join rstSpecialServices on SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id
	                            inner join rstSpecialServicesPubRates on CarrierServiceSpecialServiceId = rstSpecialServicesPubRates.CarrierServiceSpecialService_Id
                            where 
	                            SiteName = @siteName and 
	                            SiteServiceCode = @siteServiceCode and 
	                            rstSpecialServicesPubRates.EffectiveDate <= @GETDATE1 AND coalesce(rstSpecialServicesPubRates.ExpirationDate,@GETDATE2) > = @GETDATE3
                    ";

            // The same date fills three parameters because the SQL names each placeholder
            // separately.
            var parameters = new StatementParameters()
                                 .Add("@siteName", siteName)
                                 .Add("@siteServiceCode", siteServiceCode)
                                 .Add("@GETDATE1", effectiveDate)
                                 .Add("@GETDATE2", effectiveDate)
                                 .Add("@GETDATE3", effectiveDate);

            List<SpecialServiceRate> result = new List<SpecialServiceRate>();

            // Both the client and the reader are disposed by the using blocks when the loop ends
            // or throws.
            using (var data = new DatabaseClient(DataSources.WeltaZo))
            using (var r = data.ExecuteReader(cmdText, parameters))
                while (r.Read())
                {
                    var specialServiceRate = new SpecialServiceRate();
                    specialServiceRate.SpecialServiceName = r["SpecialServiceName"].ToString();
                    specialServiceRate.ShipmentPackageFlag = r["ShipmentPackageFlag"].ToString();
                    specialServiceRate.CalculationField = r["CalculationField"].ToString();
                    specialServiceRate.ChargeFee = r["ChargeFee"] != DBNull.Value ? (decimal)r["ChargeFee"] : -1;
                    specialServiceRate.ChargeType = r["ChargeType"].ToString();
                    specialServiceRate.ChargeUnit = r["ChargeUnit"].ToString();
                    specialServiceRate.MaximumAmount = r["MaximumAmount"] != DBNull.Value ? (decimal)r["MaximumAmount"] : -1;
                    specialServiceRate.MaximumCharge = r["MaximumCharge"] != DBNull.Value ? (decimal)r["MaximumCharge"] : -1;
                    specialServiceRate.MinimumAmount = r["MinimumAmount"] != DBNull.Value ? (decimal)r["MinimumAmount"] : -1;
                    specialServiceRate.MinimumCharge = r["MinimumCharge"] != DBNull.Value ? (decimal)r["MinimumCharge"] : -1;

                    // Every row is added, so two published rate rows valid on the same date for
                    // one special service both appear in the list.
                    result.Add(specialServiceRate);
                }

            return result;
        }

        /// <summary>
        /// A null account number makes IX run its negotiated branch against
        /// StatementParameters.MinDate and an empty account number.
        /// </summary>
        public static List<SpecialServiceRate> IX(string siteName, string siteServiceCode, string specialServiceName)
        {
            return IX(siteName, siteServiceCode, specialServiceName, null);
        }

        public static List<SpecialServiceRate> IX(string siteName, string siteServiceCode, string specialServiceName, string accountNumber)
        {
            // Uses the current local time as the effective date.
            return IX(siteName, siteServiceCode, specialServiceName, accountNumber, DateTime.Now);
        }

        /// <summary>
        /// Unions three rate tiers for one special service and tags them pos 0 for negotiated, 1
        /// for corporate and 2 for published. ORDER BY pos puts negotiated rows first, then
        /// corporate, then published. Only the negotiated branch joins rstSiteAccounts and matches
        /// AccountNumber, so it is the only tier tied to an account. UNION drops rows identical in
        /// every selected column, so duplicates within one tier collapse, while rows from different
        /// tiers differ in pos. LoadSpecialServiceRate takes element 0, which makes this ordering
        /// decide the rate callers get.
        /// </summary>
        public static List<SpecialServiceRate> IX(string siteName, string siteServiceCode, string specialServiceName, string accountNumber, DateTime effectiveDate)
        {
            const string cmdText = @"
                        select 
	                        2 as pos,
	                        rstSpecialServices.SpecialServiceName,
	                        rstCarrierServicesSpecialServices.ShipmentPackageFlag,
	                        rstSpecialServicesPubRates.MinimumAmount,
	                        rstSpecialServicesPubRates.MaximumAmount,
	                        rstSpecialServicesPubRates.ChargeType,
	                        rstSpecialServicesPubRates.ChargeFee,
	                        rstSpecialServicesPubRates.ChargeUnit,
	                        rstSpecialServicesPubRates.MinimumCharge,
	                        rstSpecialServicesPubRates.MaximumCharge,
	                        rstSpecialServicesPubRates.CalculationField,
	                        rstSiteSpecialServices.Required
                        from
	                        rstSites 
	                        inner join rstSiteServices on SiteId = rstSiteServices.Site_Id 
	                        inner join rstSiteSpecialServices on SiteServiceId = rstSiteSpecialServices.SiteService_Id and rstSiteSpecialServices.Active = 1
	                        inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = rstSiteSpecialServices.CarrierServiceSpecialService_Id
	                        inner join rstSpecialServices on SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id
	                        inner join rstSpecialServicesPubRates on CarrierServiceSpecialServiceId = rstSpecialServicesPubRates.CarrierServiceSpecialService_Id
                        where 
	                        SiteName = @pubSiteName and 
	                        SiteServiceCode = @pubSiteServiceCode and 
	                        SpecialServiceName = @pubSpecialServiceName and 
	                        rstSpecialServicesPubRates.EffectiveDate <= @pubGetDate1 AND coalesce(rstSpecialServicesPubRates.ExpirationDate,@pubGetDate2) > = @pubGetDate3
                        union
                        select 
	                        1 as pos,
	                        rstSpecialServices.SpecialServiceName,
	                        rstCarrierServicesSpecialServices.ShipmentPackageFlag,
	                        rstSpecialServicesCorpRates.MinimumAmount,
	                        rstSpecialServicesCorpRates.MaximumAmount,
	                        rstSpecialServicesCorpRates.ChargeType,
	                        rstSpecialServicesCorpRates.ChargeFee,
	                        rstSpecialServicesCorpRates.ChargeUnit,
	                        rstSpecialServicesCorpRates.MinimumCharge,
	                        rstSpecialServicesCorpRates.MaximumCharge,
	                        rstSpecialServicesCorpRates.CalculationField,
	                        rstSiteSpecialServices.Required
                        from
	                        rstSites 
	                        inner join rstSiteServices on SiteId = rstSiteServices.Site_Id 
	                        inner join rstSiteSpecialServices on SiteServiceId = rstSiteSpecialServices.SiteService_Id and rstSiteSpecialServices.Active = 1
	                        inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = rstSiteSpecialServices.CarrierServiceSpecialService_Id
	                        inner join rstSpecialServices on SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id
	                        inner join rstSpecialServicesCorpRates on CarrierServiceSpecialServiceId = rstSpecialServicesCorpRates.CarrierServiceSpecialService_Id
                        where 
	                        SiteName = @corpSiteName and 
	                        SiteServiceCode = @corpSiteServiceCode and 
	                        SpecialServiceName = @corpSpecialServiceName and 
	                        rstSpecialServicesCorpRates.EffectiveDate <= @corpGetDate1 AND coalesce(rstSpecialServicesCorpRates.ExpirationDate,@corpGetDate2) > = @corpGetDate3
                        union 
                        select 
	                        0 as pos,
	                        rstSpecialServices.SpecialServiceName,
	                        rstCarrierServicesSpecialServices.ShipmentPackageFlag,
	                        rstSpecialServicesNegRates.MinimumAmount,
	                        rstSpecialServicesNegRates.MaximumAmount,
	                        rstSpecialServicesNegRates.ChargeType,
	                        rstSpecialServicesNegRates.ChargeFee,
	                        rstSpecialServicesNegRates.ChargeUnit,
	                        rstSpecialServicesNegRates.MinimumCharge,
	                        rstSpecialServicesNegRates.MaximumCharge,
	                        rstSpecialServicesNegRates.CalculationField,
	                        rstSiteSpecialServices.Required
                        from
	                        rstSites 
	                        inner join rstSiteServices on SiteId = rstSiteServices.Site_Id 
	                        inner join rstSiteSpecialServices on SiteServiceId = rstSiteSpecialServices.SiteService_Id and rstSiteSpecialServices.Active = 1
	                        inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = rstSiteSpecialServices.CarrierServiceSpecialService_Id
	                        inner join rstSpecialServices on SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id
	                        inner join rstSiteAccounts on SiteID = rstSiteAccounts.Site_Id 
	                        inner join rstSpecialServicesNegRates on CarrierServiceSpecialServiceId = rstSpecialServicesNegRates.CarrierServiceSpecialService_Id and SiteAccountId = rstSpecialServicesNegRates.SiteAccount_Id
                        	
                        where 
	                        SiteName = @negSiteName and 
	                        SiteServiceCode = @negSiteServiceCode and 
	                        SpecialServiceName = @negSpecialServiceName and 
	                        AccountNumber = @negAccountNumber and 
	                        rstSpecialServicesNegRates.EffectiveDate <= @negGetDate1 AND coalesce(rstSpecialServicesNegRates.ExpirationDate,@negGetDate2) > = @negGetDate3
                        order by pos 

                    ";

            // Each tier has its own parameter names, so site, service code, special service and
            // date are repeated three times.
            var parameters = new StatementParameters()
                                 .Add("@pubSiteName", siteName)
                                 .Add("@pubSiteServiceCode", siteServiceCode)
                                 .Add("@pubSpecialServiceName", specialServiceName)
                                 .Add("@pubGetDate1", effectiveDate)
                                 .Add("@pubGetDate2", effectiveDate)
                                 .Add("@pubGetDate3", effectiveDate)
                                 .Add("@corpSiteName", siteName)
                                 .Add("@corpSiteServiceCode", siteServiceCode)
                                 .Add("@corpSpecialServiceName", specialServiceName)
                                 .Add("@corpGetDate1", effectiveDate)
                                 .Add("@corpGetDate2", effectiveDate)
                                 .Add("@corpGetDate3", effectiveDate)
                                 .Add("@negSiteName", siteName)
                                 .Add("@negSiteServiceCode", siteServiceCode)
                                 .Add("@negSpecialServiceName", specialServiceName)
                                 .Add("@negAccountNumber", accountNumber ?? string.Empty)
                                 .Add("@negGetDate1", accountNumber == null ? StatementParameters.MinDate : effectiveDate)
                                 .Add("@negGetDate2", accountNumber == null ? StatementParameters.MinDate : effectiveDate)
                                 .Add("@negGetDate3", accountNumber == null ? StatementParameters.MinDate : effectiveDate);

            // When accountNumber is null, the negotiated tier gets an empty account number and
            // StatementParameters.MinDate for all three of its date bounds instead of
            // effectiveDate. Published and corporate tiers always use effectiveDate.
            List<SpecialServiceRate> result = new List<SpecialServiceRate>();

            using (var data = new DatabaseClient(DataSources.WeltaZo))
            using (var r = data.ExecuteReader(cmdText, parameters))
                while (r.Read())
                {
                    var specialServiceRate = new SpecialServiceRate();
                    specialServiceRate.SpecialServiceName = r["SpecialServiceName"].ToString();
                    specialServiceRate.ShipmentPackageFlag = r["ShipmentPackageFlag"].ToString();
                    specialServiceRate.CalculationField = r["CalculationField"].ToString();
                    specialServiceRate.ChargeFee = r["ChargeFee"] != DBNull.Value ? (decimal)r["ChargeFee"] : -1;
                    specialServiceRate.ChargeType = r["ChargeType"].ToString();
                    specialServiceRate.ChargeUnit = r["ChargeUnit"].ToString();
                    specialServiceRate.MaximumAmount = r["MaximumAmount"] != DBNull.Value ? (decimal)r["MaximumAmount"] : -1;
                    specialServiceRate.MaximumCharge = r["MaximumCharge"] != DBNull.Value ? (decimal)r["MaximumCharge"] : -1;
                    specialServiceRate.MinimumAmount = r["MinimumAmount"] != DBNull.Value ? (decimal)r["MinimumAmount"] : -1;
                    specialServiceRate.MinimumCharge = r["MinimumCharge"] != DBNull.Value ? (decimal)r["MinimumCharge"] : -1;

                    // Rows are added in the query's pos order, so index 0 is the most specific
                    // tier that matched.
                    result.Add(specialServiceRate);
                }

            return result;
        }

        /// <summary>
        /// Resolves the carrier service from the site and requested service first. The cache key is
        /// built from that result's CarrierAbbreviation and ServiceCode together with the special
        /// service, account and date. A cache miss runs LoadSpecialServiceRates, and the entry
        /// expires FetchRateCacheDurationSeconds after now, by default 3360 seconds.
        /// </summary>
        public static Dictionary<string, SpecialServiceRate> IY(string siteName, string carrierAbbreviation, string requestedService, string specialServiceName, string accountNumber, DateTime effectiveDate)
        {
            var serviceInfo = CarrierServiceInfo.GetCarrierService(siteName, requestedService);

            return CacheAccessor.GetOrLoadOrDefault(new CarrierSpecialServiceCacheKey(siteName, serviceInfo.CarrierAbbreviation, serviceInfo.ServiceCode, specialServiceName, accountNumber, effectiveDate), LoadSpecialServiceRates,
                DateTime.Now.AddSeconds(FetchRateCacheDurationSeconds));
        }

        /// <summary>
        /// Cache load callback for IY. It returns null when the key is not a
        /// CarrierSpecialServiceCacheKey or when the procedure returns no rows. An empty dictionary
        /// is never handed back.
        /// </summary>
        private static Dictionary<string, SpecialServiceRate> LoadSpecialServiceRates(CacheKey key)
        {
            var ssrKey = key as CarrierSpecialServiceCacheKey;

            if (ssrKey != null)
            {
                var ssr =
                    FetchSpecialServiceRates(ssrKey.SiteName, ssrKey.CarrierAbbreviation, ssrKey.RequestedService, ssrKey.SpecialServiceName, ssrKey.AccountNumber, ssrKey.EffectiveDate);

                if (ssr.Count > 0)
                {
                    return ssr;
                }

            }

            return null;
        }

        /// <summary>
        /// Read from app settings on every call, so a changed value applies to entries cached from
        /// then on. A missing, unparsable, zero or negative setting falls back to 56*60 = 3360
        /// seconds: "120" gives 120, while "0" or "abc" gives 3360. double.TryParse uses the
        /// current culture, so the decimal separator follows it.
        /// </summary>
        private static double FetchRateCacheDurationSeconds
        {
            get
            {
                double srfcdDurasec;

                if (double.TryParse(ConfigurationManager.AppSettings["SpecialServiceFetchRateCacheDuration"], out srfcdDurasec)
                    && srfcdDurasec > 0)
                {
                    return srfcdDurasec;
                }

                return 56*60;
            }
        }



        /// <summary>
        /// Uses the current local time as the effective date and no account number.
        /// </summary>
        public static SpecialServiceRate Ja(string siteName, string siteServiceCode, string specialServiceName)
        {
            return Ja(siteName, siteServiceCode, specialServiceName, DateTime.Now);
        }

        /// <summary>
        /// Passes a null account number, which makes IX run its negotiated tier against
        /// StatementParameters.MinDate.
        /// </summary>
        public static SpecialServiceRate Ja(string siteName, string siteServiceCode, string specialServiceName, DateTime effectiveDate)
        {
            return Ja(siteName, siteServiceCode, specialServiceName, null, effectiveDate);
        }

        

        /// <summary>
        /// Caches a single best rate under a key of site, service code, special service, account
        /// and date. The entry expires RateCacheDurationSeconds after now, by default 9 seconds. A
        /// cache miss runs LoadSpecialServiceRate.
        /// </summary>
        public static SpecialServiceRate Ja(string siteName, string siteServiceCode, string specialServiceName, string accountNumber, DateTime effectiveDate)
        {
            return CacheAccessor.GetOrLoadOrDefault(new SiteSpecialServiceCacheKey(siteName, siteServiceCode, specialServiceName, accountNumber, effectiveDate), LoadSpecialServiceRate,
                DateTime.Now.AddSeconds(RateCacheDurationSeconds));
        }

        /// <summary>
        /// Cache load callback for Ja that returns the first row of IX, which has the lowest pos.
        /// With a corporate row and a published row but no negotiated row, the corporate rate is
        /// returned. It returns null for a foreign key type or for no rows.
        /// </summary>
        private static SpecialServiceRate LoadSpecialServiceRate(CacheKey key)
        {
            var ssrKey = key as SiteSpecialServiceCacheKey;

            if (ssrKey != null)
            {
                var ssr =
                    IX(ssrKey.SiteName, ssrKey.SiteServiceCode, ssrKey.SpecialServiceName, ssrKey.AccountNumber, ssrKey.EffectiveDate);

                if (ssr.Count > 0)
                {
                    return ssr[0];
                }

            }

            return null;
        }

        /// <summary>
        /// Falls back to 9 seconds when the setting is missing, unparsable, zero or negative; a
        /// positive value such as "30" is used as given.
        /// </summary>
        private static double RateCacheDurationSeconds
        {
            get
            {
                double srdurasec;

                if (double.TryParse(ConfigurationManager.AppSettings["SpecialServiceRateCacheDuration"], out srdurasec) &&
                    srdurasec > 0)
                {
                    return srdurasec;
                }

                return 9;
            }
        }
    }
}

/*
 * Answers two kinds of service query against the WeltaZo database and returns ServiceInfo lists.
 * ListServiceInfo turns an array of attribute and value filter pairs into one parameterised query
 * over sites, site services, carriers and site accounts. Each filter left unset matches any value,
 * and a configuration setting decides whether the rows keep their account data or are reduced to
 * one row per service code. ListAvailableServices finds services usable for a ship date and
 * weight, then filters them in code by domestic or international indicator and, when given, by how
 * many days remain before the in-hand date. Every query opens and disposes its own DatabaseClient
 * and reader.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Linq;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Rating;
using Bx;
using WeltaZo.Data;
using App.Shipping.Support;
using Resources = WeltaZo.Integration.Resources;

namespace Fz
{
    internal class ServiceInfoProvider
    {
        /// <summary>
        /// Builds the full filter set, binds it, reads one ServiceInfo per matching site service
        /// and account row, and may then strip account data. A site service with several matching
        /// site accounts appears once per account until RemoveAccountIdentifiers runs.
        /// </summary>
        public static List<ServiceInfo> ListServiceInfo(ServiceInfoFilterParameter[] filter)
        {
            StringDictionary sd;
            List<ServiceInfo> serviceInfo;
            DatabaseClient di;
            IDataReader idr;
            StatementParameters parameters;
            ServiceInfo tmpServiceInfo;
            bool applyAccountFilter;
            string sql;

            // The filter array is required, although an empty array is accepted and leaves every
            // criterion at its default.
            if (filter == null)
            {
                throw ShipmentHelpers.CreateException(Resources.MessageKeys.Exceptions.Parameters.Required, "ServiceInfoFilter");
            }


            // Each criterion comes as a Test parameter and a value parameter: when the Test value
            // has length zero the column is compared with itself, so the condition matches any
            // row. ServiceTypeCode, AccountName and AccountNumber are compared through a case that
            // turns null into '-1' on both sides, so rows with a null there, including services
            // with no site account from the left join, still pass when that filter is unset. A
            // filter value of '-1' then selects exactly those null rows.
            sql = @"
                            select 
	                            SiteName,
	                            rstCarriers.CarrierAbbreviation,
	                            rstSiteServices.SiteServiceCode,
	                            rstSiteServices.[Description] as SiteServiceDescription,
	                            rstCarrierServices.ServiceCode,
	                            rstCarrierServices.ServiceName,
                                rstCarrierServices.ServiceType,
								rstCarrierServices.ServiceTypeCode,
								NullIf(rstCarrierServices.ServiceLevel,-1) as ServiceLevel,
                                rstSiteAccounts.AccountName,
                                rstSiteAccounts.AccountNumber,
                                rstSiteAccountGen.FreightCompany,
                                rstSiteAccountGen.FreightDiscount
                            from 
	                            rstSites
	                            inner join rstSiteServices on rstSites.SiteId = rstSiteServices.Site_Id
	                            inner join rstCompanyServices on rstSiteServices.CompanyService_ID = rstCompanyServices.CompanyServiceId
	                            inner join rstCarrierServices on rstCompanyServices.CarrierService_ID = rstCarrierServices.CarrierServiceID
	                            inner join rstCarriers on rstCarrierServices.Carrier_Id = rstCarriers.CarrierId
                                inner join rstSiteCarriers on SiteCarrierID = rstSiteServices.SiteCarrier_Id and CarrierID = rstSiteCarriers.Carrier_Id 
                                left join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and rstSiteAccounts.SiteCarrier_Id = SiteCarrierId
                                left join rstSiteAccountGen on SiteAccountId = SiteAccount_Id
                            where 
	                            rstSites.SiteName = case when len(@SiteNameTest) = 0 then rstSites.SiteName else @SiteName end and
	                            rstCarriers.CarrierAbbreviation = case when len(@CarrierAbbreviationTest) = 0 then rstCarriers.CarrierAbbreviation else @CarrierAbbreviationName end and
	                            rstCarrierServices.ServiceCode  = case when len(@ServiceCodeTest) = 0 then rstCarrierServices.ServiceCode else @ServiceCode end and
	                            rstCarrierServices.ServiceName  = case when len(@ServiceNameTest) = 0 then rstCarrierServices.ServiceName else @ServiceName end and
                                rstCarrierServices.ServiceType  = case when len(@ServiceTypeTest) = 0 then rstCarrierServices.ServiceType else @ServiceType end and
                                case when rstCarrierServices.ServiceTypeCode is null then '-1' else rstCarrierServices.ServiceTypeCode end  = case when len(@ServiceTypeCodeTest) = 0 then case when rstCarrierServices.ServiceTypeCode is null then '-1' else rstCarrierServices.ServiceTypeCode end else @ServiceTypeCode end and
                                rstCarrierServices.ServiceLevel  = case when len(@ServiceLevelTest) = 0 then rstCarrierServices.ServiceLevel else @ServiceLevel end and	
	                            rstSiteServices.SiteServiceCode = case when len(@SiteServiceCodeTest) = 0 then rstSiteServices.SiteServiceCode else @SiteServiceCode end and
	                            rstSiteServices.[Description] = case when len(@SiteServiceDescriptionTest) = 0 then rstSiteServices.[Description] else @SiteServiceDescription end and
	                            rstSiteServices.Active = case when len(@ActiveTest) = 0 then rstSiteServices.Active else @Active end and
                                rstCarriers.CarrierId >= case when len(@IsGenericCarrierTest) = 0 then rstCarriers.CarrierId else case when @IsGenericCarrier = 1 then 9000 else 0 end end and
                                case when rstSiteAccounts.AccountName is null then '-1' else rstSiteAccounts.AccountName end = case when len(@AccountNameTest) = 0 then case when rstSiteAccounts.AccountName is null then '-1' else rstSiteAccounts.AccountName end else @AccountName end and 
	                            case when rstSiteAccounts.AccountNumber is null then '-1' else rstSiteAccounts.AccountNumber end = case when len(@AccountNumberTest) = 0 then case when rstSiteAccounts.AccountNumber is null then '-1' else rstSiteAccounts.AccountNumber end else @AccountNumber end and 
                                datediff(d, @ExpirationDate,case when rstCarrierServices.ExpirationDate is not null then rstCarrierServices.ExpirationDate else @ExpirationDateIsNull end) >= 0
                            ";


            // The dictionary returned here supplies the keys the filter loop may overwrite and the
            // values later bound for criteria the caller leaves out.
            sd = ShipmentHelpers.fx(typeof(ServiceInfoFilterAttribute));

            // These two defaults are written before the caller's filters, so a filter entry for
            // Active or IsGenericCarrier replaces them.
            sd[ServiceInfoFilterAttribute.Active.ToString()] = bool.TrueString;
            sd[ServiceInfoFilterAttribute.IsGenericCarrier.ToString()] = bool.FalseString;

            // Only attributes already present as keys in the dictionary are taken; a filter naming
            // any other attribute is skipped. When the same attribute appears twice, the later
            // value wins.
            foreach (ServiceInfoFilterParameter pf in filter)
            {
                if (sd.ContainsKey(pf.ServiceInfoFilterAttribute.ToString()))
                {
                    sd[pf.ServiceInfoFilterAttribute.ToString()] = pf.ServiceInfoFilterValue;
                }
            }




            // Each value is bound twice under different names because the query uses it once for
            // the length test and once for the comparison itself.
            parameters = new StatementParameters();
            parameters.Add("@SiteNameTest", sd[ServiceInfoFilterAttribute.SiteName.ToString()]);
            parameters.Add("@SiteName", sd[ServiceInfoFilterAttribute.SiteName.ToString()]);
            parameters.Add("@CarrierAbbreviationTest", sd[ServiceInfoFilterAttribute.CarrierAbbreviation.ToString()]);
            parameters.Add("@CarrierAbbreviationName", sd[ServiceInfoFilterAttribute.CarrierAbbreviation.ToString()]);
            parameters.Add("@ServiceCodeTest", sd[ServiceInfoFilterAttribute.ServiceCode.ToString()]);
            parameters.Add("@ServiceCode", sd[ServiceInfoFilterAttribute.ServiceCode.ToString()]);
            parameters.Add("@ServiceNameTest", sd[ServiceInfoFilterAttribute.ServiceName.ToString()]);
            parameters.Add("@ServiceName", sd[ServiceInfoFilterAttribute.ServiceName.ToString()]);
            parameters.Add("@ServiceTypeTest", sd[ServiceInfoFilterAttribute.ServiceType.ToString()]);
            parameters.Add("@ServiceType", sd[ServiceInfoFilterAttribute.ServiceType.ToString()]);
            parameters.Add("@ServiceTypeCodeTest", sd[ServiceInfoFilterAttribute.ServiceTypeCode.ToString()]);
            parameters.Add("@ServiceTypeCode", sd[ServiceInfoFilterAttribute.ServiceTypeCode.ToString()]);
            parameters.Add("@ServiceLevelTest", sd[ServiceInfoFilterAttribute.ServiceLevel.ToString()]);
            parameters.Add("@ServiceLevel", sd[ServiceInfoFilterAttribute.ServiceLevel.ToString()]);
            parameters.Add("@SiteServiceCodeTest", sd[ServiceInfoFilterAttribute.SiteServiceCode.ToString()]);
            parameters.Add("@SiteServiceCode", sd[ServiceInfoFilterAttribute.SiteServiceCode.ToString()]);
            parameters.Add("@SiteServiceDescriptionTest", sd[ServiceInfoFilterAttribute.SiteServiceDescription.ToString()]);
            parameters.Add("@SiteServiceDescription", sd[ServiceInfoFilterAttribute.SiteServiceDescription.ToString()]);
            // Active and IsGenericCarrier are bound as the integer result of Convert.ToInt32, so
            // their Test value is a number whose text is never empty and these two conditions
            // always apply. With the defaults, only rows whose Active equals 1 are kept, and the
            // generic test becomes CarrierId >= 0; setting IsGenericCarrier to true raises that
            // floor to 9000.
            parameters.Add("@ActiveTest", Convert.ToInt32(ShipmentHelpers.fy(sd[ServiceInfoFilterAttribute.Active.ToString()])));
            parameters.Add("@Active", Convert.ToInt32(ShipmentHelpers.fy(sd[ServiceInfoFilterAttribute.Active.ToString()])));
            parameters.Add("@IsGenericCarrierTest", Convert.ToInt32(ShipmentHelpers.fy(sd[ServiceInfoFilterAttribute.IsGenericCarrier.ToString()])));
            parameters.Add("@IsGenericCarrier", Convert.ToInt32(ShipmentHelpers.fy(sd[ServiceInfoFilterAttribute.IsGenericCarrier.ToString()])));
            parameters.Add("@AccountNameTest", sd[ServiceInfoFilterAttribute.AccountName.ToString()]);
            parameters.Add("@AccountName", sd[ServiceInfoFilterAttribute.AccountName.ToString()]);
            parameters.Add("@AccountNumberTest", sd[ServiceInfoFilterAttribute.AccountNumber.ToString()]);
            parameters.Add("@AccountNumber", sd[ServiceInfoFilterAttribute.AccountNumber.ToString()]);
            // The expiration test is datediff in days from today to the service's expiration date,
            // with today standing in for a null date. A service expiring today gives 0 and stays,
            // one with no expiration date gives 0 and stays, and one that expired yesterday gives
            // -1 and is dropped.
            parameters.Add("@ExpirationDate", DateTime.Today);
            parameters.Add("@ExpirationDateIsNull", DateTime.Today);

            using (di = new DatabaseClient(Resources.DataSources.WeltaZo))
            using (idr = di.ExecuteReader(sql, parameters))
            {
                serviceInfo = new List<ServiceInfo>();

                while (idr.Read())
                {
                    tmpServiceInfo = new ServiceInfo();

                    tmpServiceInfo.SiteName = idr["SiteName"].ToString();
                    tmpServiceInfo.CarrierAbbreviation = idr["CarrierAbbreviation"].ToString();
                    tmpServiceInfo.RequestedService = idr["ServiceCode"].ToString();
                    // The account columns come from left joins, so for a service with no site
                    // account they are DBNull, whose ToString gives an empty string rather than
                    // null.
                    tmpServiceInfo.AccountIdentifier = new AccountIdentifier
                    {
                        SiteName = idr["SiteName"].ToString(),
                        CarrierAbbreviation = idr["CarrierAbbreviation"].ToString(),
                        SiteAccountName = idr["AccountName"].ToString(),
                        SiteAccountNumber = idr["AccountNumber"].ToString()
                    };

                    tmpServiceInfo.FreightCompany = idr["FreightCompany"].ToString();
                    // FreightDiscount stays unset when the column is null, so callers can tell a
                    // missing discount from a discount of zero.
                    if (!DatabaseClient.IsNull(idr["FreightDiscount"]))
                    {
                        tmpServiceInfo.FreightDiscount = new ServiceInfoFreightDiscount { Amount = Convert.ToDecimal(idr["FreightDiscount"]) };
                    }

                    serviceInfo.Add(tmpServiceInfo);
                }
            }

            // The setting is parsed with Convert.ToBoolean: a missing setting reads as false,
            // which applies the account filter, and text that is not a boolean throws
            // FormatException. Only an explicit true keeps every row with its account data.
            applyAccountFilter = !Convert.ToBoolean(ConfigurationManager.AppSettings["IncludeAccountsInListServiceInfoResponse"]);

            if (applyAccountFilter)
            {
                return ServiceInfoProvider.RemoveAccountIdentifiers(serviceInfo);
            }
            else
            {
                return serviceInfo;
            }
        }

        /// <summary>
        /// Finds services that can carry a shipment on shipDate, then keeps those whose indicator
        /// matches the destination and, when inhandDate is given, whose service level fits in the
        /// days between the two dates. Only the carrier abbreviation and service code are filled on
        /// each result.
        /// </summary>
        public static List<ServiceInfo> ListAvailableServices(DateTime shipDate, decimal weight, string destinationCountryName, DateTime? inhandDate)
        {
            DatabaseClient di;
            IDataReader idr;
            StatementParameters parameters;

            // Three unioned sets are combined. The first holds services that have a published rate
            // at or above the weight, with both the rate and the service effective on the ship
            // date. The second holds every carrier with id 9000 or above whose service is
            // effective, whatever its rates. The third holds services of carriers up to 9000 that
            // have no rate rows at all. Each coalesce treats a null expiration date as the ship
            // date itself, so open-ended rates and services count as effective. The union drops
            // rows repeated across the sets.
            string sql = @"
                            select 
		                            CarrierAbbreviation, 
		                            ServiceCode,
		                            ServiceIndicator,
		                            ServiceType,
		                            ServiceLevel
                                from 
                                (
                                    select CarrierAbbreviation, ServiceCode,ServiceIndicator,ServiceType,ServiceLevel, rstPubRates.ShipWeight
                                    FROM 
                                        rstPubRates
                                        inner join rstCarrierServices on rstPubRates.CarrierService_id = rstCarrierServices.CarrierServiceID 
			                            inner join rstCarriers on CarrierId = Carrier_Id 
                                    where 
                                        shipweight >= @WeightA
                                        and @ShipDateA1 between rstPubRates.EffectiveDate and coalesce(rstPubRates.ExpirationDate,@ShipDateA2)
			                            and @ShipDateA3 between rstCarrierServices.EffectiveDate and coalesce(rstCarrierServices.ExpirationDate,@ShipDateA4)
                                )  v
                            where 
	                            v.shipweight >= @WeightB
                            group by 
		                            CarrierAbbreviation, 
		                            ServiceCode,
		                            ServiceIndicator,
		                            ServiceType,
		                            ServiceLevel
                            union 
	                            select 
		                            CarrierAbbreviation, 
		                            ServiceCode,
		                            ServiceIndicator,
		                            ServiceType,
		                            ServiceLevel
	                            from
		                            rstCarriers 
		                            inner join rstCarrierServices on CarrierId = Carrier_Id and CarrierId >= 9000
                                where 
									@ShipDateB1 between rstCarrierServices.EffectiveDate and coalesce(rstCarrierServices.ExpirationDate,@ShipDateB2)
                            union 
	                            select 
                                    CarrierAbbreviation, 
                                    ServiceCode,
                                    ServiceIndicator,
                                    ServiceType,
                                    ServiceLevel
                                from
                                    rstCarriers 
                                    inner join rstCarrierServices on CarrierId = Carrier_Id and CarrierId <= 9000 and @ShipDateC1 between rstCarrierServices.EffectiveDate and coalesce(rstCarrierServices.ExpirationDate,@ShipDateC2)
		                            left join rstPubRates on rstPubRates.CarrierService_id = rstCarrierServices.CarrierServiceID 
	                            where 
		                            rstPubRates.CarrierService_id is null
                            ";

            // Every ship date and weight placeholder gets its own parameter name, although all
            // share the same two values.
            parameters = new StatementParameters();
            parameters.Add("@WeightA", weight);
            parameters.Add("@ShipDateA1", shipDate);
            parameters.Add("@ShipDateA2", shipDate);
            parameters.Add("@ShipDateA3", shipDate);
            parameters.Add("@ShipDateA4", shipDate);
            parameters.Add("@WeightB", weight);
            parameters.Add("@ShipDateB1", shipDate);
            parameters.Add("@ShipDateB2", shipDate);
            parameters.Add("@ShipDateC1", shipDate);
            parameters.Add("@ShipDateC2", shipDate);


            using (di = new DatabaseClient(Resources.DataSources.WeltaZo))
            using (idr = di.ExecuteReader(sql, parameters))
            {
                // Rows are matched against "D" when CountryLookup.IsUsJurisdiction accepts the
                // destination name and "I" otherwise; the ServiceIndicator comparison ignores case.
                string countryIndicator = RatingLookups.CountryLookup.IsUsJurisdiction(destinationCountryName) ? "D" : "I";

                List<ServiceInfo> lServices = new List<ServiceInfo>();
                while (idr.Read())
                {
                    // The indicator is filtered here in code rather than in the query, so rows of
                    // the other indicator are read and discarded.
                    if (countryIndicator.Equals(idr["ServiceIndicator"].ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        // With an in-hand date, a service is dropped when its level exceeds the
                        // whole days available. For a ship date three days before the in-hand
                        // date, TotalDays is 3, so level 3 is kept and level 5 is skipped. A time
                        // of day in either date makes TotalDays fractional, so 2.5 days keeps
                        // level 2 and drops level 3.
                        if (inhandDate != null)
                        {
                            TimeSpan ipd = inhandDate.Value - shipDate;

                            if ((int)idr["ServiceLevel"] > ipd.TotalDays)
                            {
                                continue;
                            }
                        }

                        ServiceInfo s = new ServiceInfo();
                        s.CarrierAbbreviation = idr["CarrierAbbreviation"].ToString();
                        s.RequestedService = idr["ServiceCode"].ToString();
                        lServices.Add(s);
                    }
                }

                return lServices;
            }
        }

        /// <summary>
        /// Keeps the first row for each RequestedService and drops the rest, clearing
        /// AccountIdentifier on the rows kept, and keeps the input order. The rows kept are the
        /// same objects as in the input list, so the clearing changes them. Because only the
        /// service code is compared, rows with the same code at different sites or carriers also
        /// collapse into the first one.
        /// </summary>
        private static List<ServiceInfo> RemoveAccountIdentifiers(List<ServiceInfo> services)
        {
            StringDictionary sd;
            List<ServiceInfo> retValue;

            sd = new StringDictionary();
            retValue = new List<ServiceInfo>();

            foreach (ServiceInfo i in services)
            {
                // StringDictionary stores its keys in lower case, so service codes that differ
                // only in case count as duplicates here.
                if (!sd.ContainsKey(i.RequestedService))
                {
                    sd.Add(i.RequestedService, i.RequestedService);
                    i.AccountIdentifier = null;
                    retValue.Add(i);
                }
            }

            return retValue;
        }
    }
}

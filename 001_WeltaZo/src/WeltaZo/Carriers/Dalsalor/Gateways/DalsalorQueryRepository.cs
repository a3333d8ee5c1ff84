using System;
using System.Data;
using System.Linq;
using System.Web.Services.Protocols;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Utility.Extensions;
#endif
using WeltaZo.Data;
using Newtonsoft.Json;

namespace WeltaZo.Carriers.Dalsalor.Gateways
{
    internal sealed class DalsalorQueryRepository
    {
        /// <summary>
        /// Retrieves the active DALSALOR service options configured for the requested site.
        /// </summary>
        /// <param name="siteName">the site name is the identifier of the site retrieving the options</param>
        /// <returns>
        /// a options collection containing site service(s) that match with the site name provided
        /// </returns>
        public static DalsalorServiceOptions SelectDalsalorOptions(string siteName)
        {
            const string sql = @"
                            select 
                                CarrierAbbreviation,
	                            SiteServiceCode,
	                            rstCarrierServices.ServiceCode as CarrierServiceCode,
	                            CwtServiceCode,
                                ServiceType,
                                ServiceTypeCode,
                                ServiceLevel,
	                            CWTAvailable,
                                CarrierServiceId
                            from 
	                            rstSites 
	                            inner join rstSiteServices on SiteId = Site_Id and SiteName = ? and rstSiteServices.Active = 1 
	                            inner join rstCompanyServices on CompanyServiceId = CompanyService_Id and rstCompanyServices.Active = 1
	                            inner join rstCarrierServices on CarrierServiceId = CarrierService_Id  
	                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = 'DALSALOR' 
	                            inner join 
	                            (
		                            select 'DALSALOR1' as ServiceCode,'DALSALOR1H' as CwtServiceCode union
		                            select 'DALSALOR1P' as ServiceCode, 'DALSALOR1PH' as CwtServiceCode union
		                            select 'DALSALOR2A' as ServiceCode, 'DALSALOR2AH' as CwtServiceCode union
		                            select 'DALSALOR2' as ServiceCode, 'DALSALOR2H' as CwtServiceCode union
		                            select 'DALSALOR3' as ServiceCode, 'DALSALOR3H' as CwtServiceCode union
		                            select 'UPSG' as ServiceCode, 'UPSGH' as CwtServiceCode union
		                            select 'DALSALOR1H' as ServiceCode,'DALSALOR1H' as CwtServiceCode union
		                            select 'DALSALOR1PH' as ServiceCode, 'DALSALOR1PH' as CwtServiceCode union
		                            select 'DALSALOR2AH' as ServiceCode, 'DALSALOR2AH' as CwtServiceCode union
		                            select 'DALSALOR2H' as ServiceCode, 'DALSALOR2H' as CwtServiceCode union
		                            select 'DALSALOR3H' as ServiceCode, 'DALSALOR3H' as CwtServiceCode union
		                            select 'UPSGH' as ServiceCode, 'UPSGH' as CwtServiceCode
	                            ) Hundreweight on rstCarrierServices.ServiceCode = Hundreweight.ServiceCode
                            ";

            StatementParameters cmdParms = new StatementParameters();
            // Parameters are bound by position ("?"), so the order of AddInputParameter calls must
            // match the order of placeholders in the SQL. The same rule holds for every query in
            // this file.
            cmdParms.Add("@SiteName", siteName);
            using (IDataReader record = Database.ExecuteReader(DataSources.WeltaZo, sql, cmdParms))
            {
                DalsalorServiceOptions options = new DalsalorServiceOptions();

                while (record.Read())
                {
                    // Column order here must match the constructor signature. CwtAvailable and
                    // CarrierServiceId throw on DBNull or on values that cannot be converted.
                    options.Add(new DalsalorServiceOption(record["CarrierAbbreviation"].ToString(), record["SiteServiceCode"].ToString(), record["CarrierServiceCode"].ToString(), record["CwtServiceCode"].ToString(),
                                                     record["ServiceType"].ToString(), record["ServiceTypeCode"].ToString(), record["ServiceLevel"].ToString(), Convert.ToBoolean(record["CwtAvailable"]), Convert.ToInt32(record["CarrierServiceId"])));
                }
                return options;
            }
        }

        /// <summary>
        /// True only when the table holds at least one row. Each of the three checks below follows
        /// the same pattern for its own table.
        /// </summary>
        public static bool VerifyDalsalorWwvGoodsAvailable()
        {
            object value = Database.ExecuteScalar(DataSources.WeltaZo, "select top 1 1 from rstRouteDalsalorWWVSrv", null);
            if (value == null || value == DBNull.Value)
            {
                return false;
            }
            return true;
        }

        public static bool VerifyDalsalorWwvBaseServicesAvailable()
        {
            object value = Database.ExecuteScalar(DataSources.WeltaZo, "select top 1 1 from rstRouteDalsalorWWVBaseService", null);
            if (value == null || value == DBNull.Value)
            {
                return false;
            }
            return true;
        }

        public static bool VerifyDalsalorWwvBillingsAvaliable()
        {
            object value = Database.ExecuteScalar(DataSources.WeltaZo, "select top 1 1 from rstRouteDalsalorWWVBill", null);
            if (value == null || value == DBNull.Value)
            {
                return false;
            }
            return true;
        }

        public static bool VerifyDalsalorWwvAccessoryAvaliable()
        {
            object value = Database.ExecuteScalar(DataSources.WeltaZo, "select top 1 1 from rstRouteDalsalorWWVAcc", null);
            if (value == null || value == DBNull.Value)
            {
                return false;
            }
            return true;
        }

        public static bool VerifyDalsalorWwvSurchargeAttribute(string originCode, string destinationCode, string accessoryCode)
        {

            StatementParameters cmdParms = new StatementParameters();
            cmdParms.Add("@originCode", originCode);
            cmdParms.Add("@destinationCode", destinationCode);
            cmdParms.Add("@accessoryCode", accessoryCode);
            // The SQL uses named @ parameters rather than "?", so here the names must match the
            // names in the SQL text.
            object value = Database.ExecuteScalar(DataSources.WeltaZo, @"if exists(select * from [rstRouteDalsalorWWVAcc] t where t.GPN_XPT_CNY_CD = @originCode and  t.GPN_IPT_CNY_CD = @destinationCode and t.SPM_LIN_CD = @accessoryCode) begin select 1 allowed end else begin select 0 allowed end", cmdParms);
            if (value == null || value == DBNull.Value)
            {
                return false;
            }
            // The cast to int assumes the provider returns the literal 1 or 0 as Int32.
            return (int)value > 0;
        }

        /// <summary>
        /// The origin is fixed in SQL to 'US48' with the 'USPR' Worldwide movement, so
        /// originIsoAlpha2 is only echoed back in the result.
        /// </summary>
        public static DalsalorWorldwideService.DalsalorWorldwideServiceCatalogResult VerifyDalsalorWwvGoodsService(string originIsoAlpha2, string destinationIsoAlph2, string serviceTypeCode)
        {
            const string sql = @"
                            select 
                                COUNT(1) Allowed
                            from 
                                rstRouteDalsalorWWVSrvCode t1 
                                inner join rstRouteDalsalorWWVSrv t2 on t1.ServiceCode = t2.SVC_TYPE_CD and t1.Origin = 'USPR' and t1.Movement = 'Worldwide'
                            where 
                                t1.DALSALORServiceType = ? and
                                t2.GPN_XPT_CNY_CD = 'US48' and 
                                t2.GPN_IPT_CNY_CD = ?
                            ";
            StatementParameters cmdParms = new StatementParameters();
            cmdParms.Add("@ServiceTypeCode", serviceTypeCode);
            cmdParms.Add("@Destination", destinationIsoAlph2);
            DalsalorWorldwideService.DalsalorWorldwideServiceCatalogResult result = new DalsalorWorldwideService.DalsalorWorldwideServiceCatalogResult { OriginIsoAlpha2 = originIsoAlpha2, DestinationIsoAlpha2 = destinationIsoAlph2, ServiceTypeCode = serviceTypeCode };
            object value = Database.ExecuteScalar(DataSources.WeltaZo, sql, cmdParms);
            if (value == null || value == DBNull.Value)
            {
                result.Allowed = false;
                return result;
            }
            // COUNT returns an int. Any matching catalog row means the service is allowed.
            result.Allowed = (int)value > 0;
            return result;
        }

        /// <summary>
        /// A matching row marks the service as not allowed, and the DenyPackage and DenyLetter
        /// flags come from that row. A blank IsDutyAssessable denies both.
        /// </summary>
        public static DalsalorWorldwideService.DalsalorWorldwideServiceResult VerifyDalsalorWwvServiceAllowedToDutyAssessable(string serviceTypeCode, string originIsoAlpha2, string originPostalCode, string originCity, string destinationIsoAlpha2, string destinationPostalCode, string destinationCity)
        {
            const string NON_DESITATION_POSTAL_CODE_SQL = @"
                            select 
	                            case  when NullIf(IsDutyAssessable,'') is null then 1 when IsDutyAssessable = '1'  then 1 else 0 end as  DenyPackage, 
	                            case  when NullIf(IsDutyAssessable,'') is null then 1 when IsDutyAssessable = '0'  then 1 else 0 end as  DenyLetter
                            from 
	                            rstRouteDalsalorWWVSrvCode t1 
	                            inner join rstRouteDalsalorWWVBaseService t2 on t1.ServiceCode = t2.ServiceCode and t1.Origin = 'USPR' and t1.Movement = 'Worldwide'
                            where 
	                            t1.DALSALORServiceType = ? and 
	                            ((t2.OriginCountry = ? or t2.OriginCountry = '') and (t2.OriginPostalLow = '' or ? between t2.OriginPostalLow and t2.OriginPostalHigh) and (t2.OriginCityName = ? or t2.OriginCityName = ''))and 
	                            (t2.DestinationCountry = ? and ? between t2.DestinationPostalLow and t2.DestinationPostalHigh)
                            ";
            const string NON_DESITATION_CITY_SQL = @"
                            select 
	                            case  when NullIf(IsDutyAssessable,'') is null then 1 when IsDutyAssessable = '1'  then 1 else 0 end as  DenyPackage, 
	                            case  when NullIf(IsDutyAssessable,'') is null then 1 when IsDutyAssessable = '0'  then 1 else 0 end as  DenyLetter
                            from 
	                            rstRouteDalsalorWWVSrvCode t1 
	                            inner join rstRouteDalsalorWWVBaseService t2 on t1.ServiceCode = t2.ServiceCode and t1.Origin = 'USPR' and t1.Movement = 'Worldwide'
                            where 
	                            t1.DALSALORServiceType = ? and 
	                            ((t2.OriginCountry = ? or t2.OriginCountry = '') and (t2.OriginPostalLow = '' or ? between t2.OriginPostalLow and t2.OriginPostalHigh) and (t2.OriginCityName = ? or t2.OriginCityName = ''))and 
	                            (t2.DestinationCountry = ? and (t2.DestinationCityName = ? or t2.DestinationCityName = ''))
                            ";
            string sql, target;
            // Countries that pass IsCityState are matched by destination postal range and must
            // supply a postal code. All others are matched by city name, where a blank table city
            // also matches.
            if (CountryPostalRules.Instance.IsCityState(destinationIsoAlpha2))
            {
                if (string.IsNullOrEmpty(destinationPostalCode))
                {
                    throw new CarrierModuleException("DALSALOR Worldwide Service Verification requires postal code for destinations in " + RatingLookups.CountryLookup.ResolveCountry(destinationIsoAlpha2).CountryName);
                }
                sql = NON_DESITATION_POSTAL_CODE_SQL;
                // GB and Canadian postal codes are normalized differently from other countries
                // before the range comparison. Canadian codes only have their spaces removed.
                if (destinationIsoAlpha2 == "GB")
                {
                    target = Upg.DalsalorAddressQueryRepository.GetPostalCodeNonCombined(destinationPostalCode);
                }
                else if (!Upg.DalsalorAddressQueryRepository.IsCanadaPostal(destinationPostalCode))
                {
                    target = Upg.DalsalorAddressQueryRepository.GetPostalCodeTruncated(destinationPostalCode);
                }
                else
                {
                    target = destinationPostalCode.Replace(" ", string.Empty);
                }
            }
            else
            {
                sql = NON_DESITATION_CITY_SQL;
                target = destinationCity;
            }
            StatementParameters cmdParms = new StatementParameters();
            cmdParms.Add("@ServiceTypeCode", serviceTypeCode);
            cmdParms.Add("@OriginCountry", originIsoAlpha2);
            cmdParms.Add("@OriginPostalCode", originPostalCode);
            cmdParms.Add("@OriginCity", originCity);
            cmdParms.Add("@DestinationCountry", destinationIsoAlpha2);
            // The @target value fills the last "?" in either SQL string, so it must be added last.
            cmdParms.Add("@target", target);
            DalsalorWorldwideService.DalsalorWorldwideServiceResult result = new DalsalorWorldwideService.DalsalorWorldwideServiceResult { 
                ServiceTypeCode = serviceTypeCode, 
                OriginIsoAlpha2 = originIsoAlpha2, 
                OriginCity = originCity, 
                OriginPostalCode = originPostalCode, 
                DestinationIsoAlpha2 = destinationIsoAlpha2, 
                DestinationCity = destinationCity, 
                DestinationPostalCode = destinationPostalCode 
            };

            // This scalar result is never read afterwards. The reader below runs the same query
            // again and decides the outcome.
            object value = Database.ExecuteScalar(DataSources.WeltaZo, sql, cmdParms);
            if (value == null || value == DBNull.Value)
            {
                value = 0;
            }
            using (IDataReader record = Database.ExecuteReader(DataSources.WeltaZo, sql, cmdParms))
            {
                // Only the first matching row sets the deny flags.
                if (record.Read())
                {
                    result.Allowed = false;
                    result.DenyPackage = record["DenyPackage"].ToString() == "1";
                    result.DenyLetter = record["DenyLetter"].ToString() == "1";
                }
                else
                {
                    result.Allowed = true;
                }
            }
            return result;
        }

        public static DalsalorWorldwideService.DalsalorWorldwideBillingResult VerifyDalsalorWwvBillingService(string originIsoAlpha2, string destinationIsoAlph2, string billingCode)
        {
            // Like the goods check, the origin is fixed to 'US48'. The billing code fills the
            // second placeholder even though its parameter name says ServiceTypeCode.
            const string sql = @"
                            select 
                                COUNT(1) Allowed
                            from 
                                rstRouteDalsalorWWVBill t
                            where 
                                t.GPN_XPT_CNY_CD = 'US48' and 
                                t.GPN_IPT_CNY_CD = ? and 
                                t.BIL_TER_TYPE_CD = ?
                            ";
            StatementParameters cmdParms = new StatementParameters();
            cmdParms.Add("@Destination", destinationIsoAlph2);
            cmdParms.Add("@ServiceTypeCode", billingCode);
            DalsalorWorldwideService.DalsalorWorldwideBillingResult result = new DalsalorWorldwideService.DalsalorWorldwideBillingResult { OriginIsoAlpha2 = originIsoAlpha2, DestinationIsoAlpha2 = destinationIsoAlph2, BillingCode = billingCode };
            object value = Database.ExecuteScalar(DataSources.WeltaZo, sql, cmdParms);
            if (value == null || value == DBNull.Value)
            {
                result.Allowed = false;
                return result;
            }
            result.Allowed = (int)value > 0;
            return result;
        }
    }
}

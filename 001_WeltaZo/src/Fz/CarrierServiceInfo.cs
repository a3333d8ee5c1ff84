/*
 * Looks up the carrier and service behind a service code for one site. GetCarrierService hands a
 * SiteServiceCacheKey and LoadCarrierService, as the loader, to CacheAccessor.GetOrLoadOrDefault,
 * and turns a null result into a not-found exception. LoadCarrierService runs one query that tries
 * the code at three levels in turn: as a site service code for the named site, then as a company
 * service code, then as a plain carrier service code. Only the first, most specific row becomes
 * the returned CarrierServiceInfo.
 */
using System;
using System.Linq;
using Bx;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Data;
using App.Shipping.Support;
using Resources = WeltaZo.Integration.Resources;

namespace Fz
{
    /// <summary>
    /// Read-only lookup result: LoadCarrierService fills every property in one object initializer
    /// and nothing in this class changes them afterwards.
    /// </summary>
    internal class CarrierServiceInfo
    {
        public int CarrierId { get; set; }

        public int CarrierServiceId { get; set; }

        public string CarrierAbbreviation { get; set; }

        public string ServiceCode { get; set; }

        public string ServiceName { get; set; }

        public int ServiceLevel { get; set; }

        public string ServiceIndicator { get; set; }

        public string ServiceType { get; set; }

        public string ServiceTypeCode { get; set; }

        /// <summary>
        /// Set from the carrier id alone: ids of 9000 and above count as generic, so 9000 gives
        /// true and 8999 gives false.
        /// </summary>
        public bool IsGenericCarrier { get; set; }

        /// <summary>
        /// Returns the carrier service information for the specified site and service.
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="siteServiceCode"></param>
        /// <returns></returns>
        public static CarrierServiceInfo GetCarrierService(string siteName, string siteServiceCode)
        {
            // The site name and service code together form the key, so the same service code can
            // resolve differently for different sites; LoadCarrierService is passed as the loader
            // and gets that same key object.
            CarrierServiceInfo cs = CacheAccessor.GetOrLoadOrDefault<CarrierServiceInfo>(new SiteServiceCacheKey(siteName, siteServiceCode), LoadCarrierService);

            // A service code that matches at none of the three query levels ends here as a
            // not-found exception naming the code, so callers never receive null.
            if (cs == null)
            {
                throw ShipmentHelpers.CreateException(Resources.MessageKeys.Exceptions.NotFound, "Service " + siteServiceCode);
            }

            return cs;
        }

        /// <summary>
        /// Cache load method for the carrier service cache.
        /// </summary>
        /// <param name="key">Cache key information.</param>
        /// <returns>The carrier service.</returns>
        public static CarrierServiceInfo LoadCarrierService(CacheKey key)
        {
            SiteServiceCacheKey grsk = key as SiteServiceCacheKey;
            // Any other key type, including a null key, is rejected, because the query needs both
            // the site name and the service code that only this key type carries.
            if (grsk == null)
            {
                throw new Exception("Invalid cache key for carrier service info");
            }

            // The three branches carry pos 1, 2 and 3 and the result is ordered by pos, so a
            // site-level match comes before a company-level one, which comes before a match on the
            // carrier's own service code. The differing pos values also keep the union from
            // merging equal rows across levels.
            string sql = @"
                        select 
                            CarrierID,
                            CarrierServiceID,
                            CarrierAbbreviation,
                            ServiceCode,
                            ServiceName,
	                        ServiceLevel,
                            ServiceIndicator,
                            ServiceType,
                            ServiceTypeCode,
                            1 as pos
                        from 
                            rstSites 
                            inner join rstSiteServices on SiteId = rstSiteServices.Site_Id and SiteName = @SiteName
                            inner join rstCompanyServices on CompanyServiceId = CompanyService_Id
                            inner join rstCarrierServices on CarrierServiceId = CarrierService_Id 
                            inner join rstCarriers on CarrierId = Carrier_Id 
                        where 
                            SiteServiceCode = @SiteServiceCode
                        union
                        select 
                            CarrierID,
                            CarrierServiceID,
                            CarrierAbbreviation,
                            ServiceCode,
                            ServiceName,
	                        ServiceLevel,
                            ServiceIndicator,
                            ServiceType,
                            ServiceTypeCode,
                            2 as pos
                        from 
                            rstCompany 
                            inner join rstCompanyServices on CompanyId = Company_Id
                            inner join rstCarrierServices on CarrierServiceId = CarrierService_Id 
                            inner join rstCarriers on CarrierId = Carrier_Id 
                        where 
                            CompanyServiceCode = @CompanyServiceCode
                        union
                        select 
                            CarrierID,
                            CarrierServiceID,
                            CarrierAbbreviation,
                            ServiceCode,
                            ServiceName,
	                        ServiceLevel,
                            ServiceIndicator,
                            ServiceType,
                            ServiceTypeCode,
                            3 as pos
                        from 
                            rstCarriers 
                            inner join rstCarrierServices on CarrierId = Carrier_Id 
                        where 
                            ServiceCode = @ServiceCode
                        order by pos
                    ";

            StatementParameters pd = new StatementParameters();
            // A null site name is bound as an empty string, so the first branch then matches only
            // a site whose name is empty, and the lookup falls through to the company and carrier
            // levels.
            pd.Add("@SiteName", grsk.SiteName ?? string.Empty);
            // The same code is bound to all three level parameters; each branch reads it under its
            // own name.
            pd.Add("@SiteServiceCode", grsk.SiteServiceCode);
            pd.Add("@CompanyServiceCode", grsk.SiteServiceCode);
            pd.Add("@ServiceCode", grsk.SiteServiceCode);

            using (DatabaseClient db = new DatabaseClient(Resources.DataSources.WeltaZo))
            using (System.Data.IDataReader idr = db.ExecuteReader(sql, pd))
            {
                // No row at any level gives null, which GetCarrierService reports as not found.
                if (!idr.Read())
                {
                    return null;
                }
                else
                {
                    // Only the first row is read, which the pos ordering makes the most specific
                    // match; any further rows are ignored.
                    return new CarrierServiceInfo()
                    {
                        CarrierId = (int)idr["CarrierID"],
                        CarrierServiceId = (int)idr["CarrierServiceID"],
                        CarrierAbbreviation = idr["CarrierAbbreviation"].ToString(),
                        ServiceCode = idr["ServiceCode"].ToString(),
                        ServiceName = idr["ServiceName"].ToString(),
                        ServiceLevel = ShipmentHelpers.fr(idr["ServiceLevel"]),
                        ServiceIndicator = idr["ServiceIndicator"].ToString(),
                        ServiceType = idr["ServiceType"].ToString(),
                        ServiceTypeCode = idr["ServiceTypeCode"].ToString(),
                        IsGenericCarrier = ((int)idr["CarrierID"]) >= 9000
                    };
                }
            }
        }
    }
}

/*
 * Answers whether a site's service code has a named special service enabled, by querying the
 * WeltaZo database through OleDb. True answers are kept in a dictionary stored in the ASP.NET
 * runtime cache. One static lock serialises every lookup, including the database round trip, so
 * the shared dictionary is never touched concurrently.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Web;
using System.Web.Caching;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
    sealed internal class SpecialServiceVerify
    {
        private static readonly Cache theCache = HttpRuntime.Cache;
        /// <summary>
        /// The whole dictionary is stored under this key. Entries inside it are keyed
        /// "specialServiceName|siteServiceCode|siteName".
        /// </summary>
        private static readonly string CacheKey = "Verify.SpecialService.SiteService.Web.WeltaZo";
        private static readonly object objLock = new object();

        static SpecialServiceVerify()
        {

        }

        private SpecialServiceVerify()
        {

        }

        /// <summary>
        /// Checks for the availability of a Site Service enabled Special Service.
        /// </summary>
        public static bool IsAvailable(string siteName, string siteServiceCode, string specialServiceName)
        {
            lock (objLock)
            {
                if (theCache[CacheKey.ToString()] == null)
                {
                    // The dictionary gets an absolute expiry 20 minutes after creation and no
                    // sliding window. All cached answers are therefore dropped together and
                    // rebuilt on later calls.
                    theCache.Insert(CacheKey.ToString(), new Dictionary<string, bool>(), null, DateTime.Now.AddMinutes(20), Cache.NoSlidingExpiration);
                }
                if (theCache[CacheKey.ToString()] is Dictionary<string, bool> theCacheItem)
                {
                    var specialServiceId = specialServiceName + "|" + siteServiceCode + "|" + siteName;
                    if (!theCacheItem.ContainsKey(specialServiceId))
                    {
                        bool isAvailable = QueryIsAvailable(siteName, siteServiceCode, specialServiceName);
                        // A false result is returned without being stored, so an unavailable
                        // service is queried again on each call. True results stay until the
                        // dictionary expires.
                        if (!isAvailable) return false;
                        theCacheItem.Add(specialServiceId, isAvailable);
                    }
                    return theCacheItem[specialServiceId];
                }
            }
            return false;
        }

        private static bool QueryIsAvailable(string siteName, string siteServiceCode, string specialServiceName)
        {
            // The query yields a single 1 or 0 through if exists. It returns 1 when an active site
            // special service links the site and service code, through the company service,
            // carrier service and carrier tables, to a special service with that name.
            const string query = "if exists(select SpecialServiceId\r\n\tFROM \r\n\trstSites \r\n\tinner join rstSiteServices on SiteId = Site_Id and SiteName = ? and SiteServiceCode = ?\r\n\tinner join rstSiteSpecialServices on SiteServiceId = SiteService_ID and rstSiteSpecialServices.Active = 1\r\n\tinner join rstCompanyServices on CompanyServiceId = CompanyService_Id \r\n\tinner join rstCarrierServices on CarrierServiceId = rstCompanyServices.CarrierService_ID \r\n\tinner join rstCarriers on CarrierId = rstCarrierServices.Carrier_Id \r\n\tinner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceID = rstSiteSpecialServices.CarrierServiceSpecialService_ID and CarrierServiceId = rstCarrierServicesSpecialServices.CarrierService_ID \r\n\tinner join rstSpecialServices on SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id and CarrierId = rstSpecialServices.Carrier_ID and SpecialServiceName = ?\r\n) begin select 1 IsAvailable end else begin select 0 IsAvailable end";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(query, connection))
                {
                    // OleDb binds ? placeholders by position, not by name, so these must be added
                    // in the order the placeholders appear in the query.
                    command.Parameters.AddWithValue("siteName", siteName);
                    command.Parameters.AddWithValue("siteServiceCode", siteServiceCode);
                    command.Parameters.AddWithValue("specialServiceName", specialServiceName);
                    return 1 == (int)command.ExecuteScalar();
                }
            }
        }

    }
}

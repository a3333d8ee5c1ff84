/*
 * Stores, per site and service code, whether labels print per shipment or per package, held in
 * rstSiteCarrierDefaults rows of object type 'Label Print Mode' for the FDX carrier. Get reads one
 * setting through CacheManager with Fetch as the loader, so repeat reads skip the database until
 * the entry is evicted or the cache is cleared. Set and Remove change the database first and then
 * evict the matching FdxGroundLabelsCacheKey entry so the next Get reloads. All reads the full
 * list straight from the database without caching.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
    public sealed class FdxGroundLabels
    {
        /// <summary>
        /// Recognised service codes; the names double as the FieldName values stored in the
        /// database.
        /// </summary>
        public enum Services
        {
            FDXG,
            FDXH,
            FDXIG
        }

        /// <summary>
        /// Stored in the database as the member name text, not the number; Fetch and FetchAll read
        /// back only the name.
        /// </summary>
        public enum Mode
        {
            PerShipment = 2,
            PerPackage = 3
        }

        static FdxGroundLabels()
        {

        }

        private FdxGroundLabels()
        {
        }

        /// <summary>
        /// Enum.IsDefined matches names case-sensitively, so the code is upper-cased first: "fdxh"
        /// passes, while "" and null fail.
        /// </summary>
        public static bool IsGroundService(string carrierServiceCode)
        {
            return !String.IsNullOrEmpty(carrierServiceCode) &&
                Enum.IsDefined(typeof(Services), carrierServiceCode.ToUpper());            
        }

        public static Services? Convert(string carrierServiceCode)
        {
            if (IsGroundService(carrierServiceCode))
                return (Services)Enum.Parse(typeof(Services), carrierServiceCode, true);
            return null;
        }

        public static IEnumerable<FdxGroundLabelSetting> All()
        {
           return FetchAll();
        }
        /// <summary>
        /// Takes the default CacheManager path with the file dependency and no expiry; Fetch always
        /// returns a Mode, so a missing row does not make this throw.
        /// </summary>
        public static Mode Get(string siteName, Services service)
        {
            return CacheManager.Get((CacheKey)(new FdxGroundLabelsCacheKey(siteName, service)), new CacheManager.Load<FdxGroundLabels.Mode>(FdxGroundLabels.Fetch));
        }

        public static void Set(string siteName, Services service, Mode mode)
        {            
            //First try to save to the database and then try to remove any possible cache entry
            Save(siteName, service, mode);         
            // Evicted even when Save rolled back, so the next Get reflects whatever the database
            // now holds.
            CacheManager.Remove<FdxGroundLabels.Mode>(new FdxGroundLabelsCacheKey(siteName, service));
        }
        
        public static void Remove(string siteName, Services service, Mode mode)
        {
            // Deletes only a row whose stored value equals the mode's name; a different stored
            // mode is left in place, yet the cache entry is still evicted.
            Delete(siteName, service, mode);
            CacheManager.Remove<FdxGroundLabels.Mode>(new FdxGroundLabelsCacheKey(siteName, service));
        }

        private static Mode Fetch(CacheKey key)
        {
            // A key of any other type skips the query and falls through to PerShipment.
            var fdxGroundLabelsKey = key as FdxGroundLabelsCacheKey;
            if (fdxGroundLabelsKey != null)
            {
                var sql = @"
select 
	FieldValue
from 
	rstSites 
	inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_ID and SiteName = ?
	inner join rstCarriers on CarrierID = rstSiteCarriers.Carrier_ID and CarrierAbbreviation = 'FDX'  
	inner join rstSiteCarrierDefaults t1 on SiteId = t1.Site_ID and CarrierID = t1.Carrier_ID and FieldName = ?
	inner join rstObjectTypes on ObjectTypeId = t1.ObjectType_ID and ObjectTypeCode = 'Label Print Mode'
;";
                using (var conn = new OleDbConnection(Connections.WeltaZo))
                {
                    conn.Open();
                    using (var cmd = new OleDbCommand(sql, conn))
                    {
                        // OleDb binds ? placeholders by position, so these two calls must stay in
                        // the SQL's order: site, then service.
                        cmd.Parameters.AddWithValue("@siteName", fdxGroundLabelsKey.SiteName);
                        cmd.Parameters.AddWithValue("@service", fdxGroundLabelsKey.Service.ToString());
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // Only a case-insensitive "PerPackage" yields PerPackage; any
                                // other text, such as "PerShipment", maps to PerShipment, as does
                                // having no matching row.
                                return (string.Compare(reader["FieldValue"].ToString(), "PerPackage", true) == 0)
                                           ? Mode.PerPackage
                                           : Mode.PerShipment;
                            }
                        }
                    }
                }
            }
            return Mode.PerShipment;
        }

        private static IEnumerable<FdxGroundLabelSetting> FetchAll()
        {
            var sql = @"
select 
    SiteName,
	FieldName,
	FieldValue
from 
	rstSites 
	inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_ID
	inner join rstCarriers on CarrierID = rstSiteCarriers.Carrier_ID and CarrierAbbreviation = 'FDX'  
	inner join rstSiteCarrierDefaults t1 on SiteId = t1.Site_ID and CarrierID = t1.Carrier_ID and FieldName in ('FDXG','FDXH','FDXIG')
	inner join rstObjectTypes on ObjectTypeId = t1.ObjectType_ID and ObjectTypeCode = 'Label Print Mode'
;";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(sql, conn))
                {
                    var result = new List<FdxGroundLabelSetting>();
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Rows whose FieldName is not a known service code are skipped.
                            var service = FdxGroundLabels.Convert(reader["FieldName"].ToString());
                            if (service != null)
                            {
                                var setting = new FdxGroundLabelSetting();
                                setting.SiteName = reader["SiteName"].ToString();
                                setting.Service = service.Value;
                                setting.Mode = (string.Compare(reader["FieldValue"].ToString(), "PerPackage", true) == 0)
                                    ? Mode.PerPackage
                                    : Mode.PerShipment;

                                result.Add(setting);
                            }
                        }
                    }

                    return result;
                }
            }

        }

        private static void Save(string siteName, Services service, Mode mode)
        {
            // Delete then insert replaces the site's row for this service; the insert selects the
            // site and FDX carrier IDs, so an unknown site or one without FDX inserts nothing.
            var sql = @"
delete rstSiteCarrierDefaults 
from 
	rstSites 
	inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_ID and SiteName = ?
	inner join rstCarriers on CarrierID = rstSiteCarriers.Carrier_ID and CarrierAbbreviation = 'FDX'  
	inner join rstSiteCarrierDefaults t1 on SiteId = t1.Site_ID and CarrierID = t1.Carrier_ID and FieldName = ?
	inner join rstObjectTypes on ObjectTypeId = t1.ObjectType_ID and ObjectTypeCode = 'Label Print Mode'
;
insert into rstSiteCarrierDefaults(Site_ID,Carrier_ID,ObjectType_ID,FieldName,FieldValue)
select	
	SiteID,
	CarrierID,
	(select ObjectTypeId from rstObjectTypes where ObjectTypeCode = 'Label Print Mode'),
	?,
	?
from
	rstSites 
	inner join rstSiteCarriers on SiteID = Site_ID and SiteName = ?
	inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = 'FDX'
;";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(sql, conn))
                {
                    // Five positional values in placeholder order: site and service for the
                    // delete, then service, mode and site for the insert.
                    cmd.Parameters.AddWithValue("@DelSiteName", siteName);
                    cmd.Parameters.AddWithValue("@DelService", service.ToString());
                    cmd.Parameters.AddWithValue("@InsService", service.ToString());
                    // Saved as the enum name, e.g. "PerPackage", which Fetch compares against.
                    cmd.Parameters.AddWithValue("@InsMode", mode.ToString());
                    cmd.Parameters.AddWithValue("@InsSiteName", siteName);
                    // Both statements run in one serializable transaction so the delete and insert
                    // commit or roll back together.
                    cmd.Transaction = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);
                    try
                    {
                        cmd.ExecuteNonQuery();
                        cmd.Transaction.Commit();
                    }
                    catch //success or failure the cache will be updated later so there is no need for extra handling
                    {
                        // The exception is swallowed after rollback, so Set returns normally and
                        // still evicts the cache entry.
                        cmd.Transaction.Rollback();//reset/abort the transaction for safety
                    }
                }
            }

        }

        private static void Delete(string siteName, Services service, Mode mode)
        {
            var sql = @"
delete rstSiteCarrierDefaults 
from 
	rstSites 
	inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_ID and SiteName = ?
	inner join rstCarriers on CarrierID = rstSiteCarriers.Carrier_ID and CarrierAbbreviation = 'FDX'  
	inner join rstSiteCarrierDefaults t1 on SiteId = t1.Site_ID and CarrierID = t1.Carrier_ID and FieldName = ? and FieldValue = ?
	inner join rstObjectTypes on ObjectTypeId = t1.ObjectType_ID and ObjectTypeCode = 'Label Print Mode'
;";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@DelSiteName", siteName);
                    cmd.Parameters.AddWithValue("@DelService", service.ToString());
                    cmd.Parameters.AddWithValue("@DelMode", mode.ToString());
                    cmd.Transaction = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);
                    try
                    {
                        cmd.ExecuteNonQuery();
                        cmd.Transaction.Commit();
                    }
                    catch //success or failure the cache will be updated later so there is no need for extra handling
                    {
                        cmd.Transaction.Rollback();//reset/abort the transaction for safety
                    }
                }
            }

        }
    }

}

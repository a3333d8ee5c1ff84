/*
 * Keeps the enabled Amazon-to-site service mappings in the ASP.NET runtime cache and loads them
 * from AMZ_MWS_SERVICE on a miss. Find and Reset lock on the interned cache key, so a load or
 * removal in one request does not interleave with another in the same process. Callers get the
 * same cached array instance until the 45-minute absolute expiry or until Reset removes it, after
 * which the next Find reloads it.
 */
using WeltaZo.Plugins.Helpers;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Caching;

namespace WeltaZo.Plugins.Amazon.MWS
{
	public sealed class MWSShippingServicesFinder
	{
		private static readonly Cache theCache;

		private static string CacheKey;

		private MWSShippingServicesFinder()
		{
		}

		static MWSShippingServicesFinder()
		{
			MWSShippingServicesFinder.theCache = HttpRuntime.Cache;
            MWSShippingServicesFinder.CacheKey = "WeltaZo.Amazon.MWS.MWSShippingServices";
        }

        public static MWSShippingService[] Find()
		{
            MWSShippingService[] mWSShippingServices;
            // The interned key string is one shared object, so any code in the process that locks
            // the same literal shares this lock.
            lock (string.Intern(MWSShippingServicesFinder.CacheKey.ToString()))
            {
                object item = MWSShippingServicesFinder.theCache[MWSShippingServicesFinder.CacheKey.ToString()];
                if (item == null)
                {
                    item = MWSShippingServicesFinder.Load();
                    // Absolute 45-minute expiry with no sliding, so changes to the mapping table
                    // appear within 45 minutes, or at once after Reset.
                    MWSShippingServicesFinder.theCache.Insert(MWSShippingServicesFinder.CacheKey.ToString(), item, null, DateTime.Now.AddMinutes(45), System.Web.Caching.Cache.NoSlidingExpiration);
                }
                // The as-cast yields null if something other than this array type sits under the
                // key.
                mWSShippingServices = item as MWSShippingService[];
            }
            return mWSShippingServices;
		}

		public static void Reset()
		{
			lock (string.Intern(MWSShippingServicesFinder.CacheKey.ToString()))
			{
				MWSShippingServicesFinder.theCache.Remove(MWSShippingServicesFinder.CacheKey.ToString());
			}
		}

		private static MWSShippingService[] Load()
		{
			MWSShippingService[] array;
			using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
			{
				conn.Open();
				// Loads only enabled rows, so Enabled on every loaded entry comes from
				// GetIndicator on rows already filtered to 1.
				using (OleDbCommand cmd = new OleDbCommand("Select * from AMZ_MWS_SERVICE where Enabled = 1", conn))
				{
					using (OleDbDataReader reader = cmd.ExecuteReader())
					{
						List<MWSShippingService> temp = new List<MWSShippingService>();
						while (reader.Read())
						{
							temp.Add(new MWSShippingService
							{
								ShippingServiceId = reader["ShippingServiceId"].ToString(),
								ShippingServiceName = reader["ShippingServiceName"].ToString(),
								SiteServiceCode = reader["SiteServiceCode"].ToString(),
								Enabled = StringsAndNumbers.GetIndicator(reader["Enabled"])
							});
						}
						array = temp.ToArray();
					}
				}
			}
			return array;
		}
	}
}

/*
 * Caches service groups, which are named sets of Amazon shipping service ids, and the names of
 * enabled groups in the ASP.NET HttpRuntime cache. Each is loaded from the database on a cache
 * miss. Entries expire 45 minutes after insertion whether or not they are used, and Reset drops
 * one group's entry so the next Find loads it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Data.OleDb;

namespace WeltaZo.Plugins.Amazon.MWS {
	public sealed class MWSServiceGroupFinder {
		private readonly static Cache theCache;
		private readonly static string CacheKey;
		private readonly static string GroupNamesCacheKey;

		private MWSServiceGroupFinder() { }	
		
		static MWSServiceGroupFinder() {
			theCache = HttpRuntime.Cache;
            CacheKey = "WeltaZo.Amazon.MWS.MWSServiceGroup";
			GroupNamesCacheKey = "WeltaZo.Amazon.MWS.MWSServiceGroupNames";
        }

		/// <summary>
		/// A name with no rows still yields a group with an empty ShippingServiceIds array, and
		/// that group is cached too. Callers can therefore read ShippingServiceIds.Length without a
		/// null check.
		/// </summary>
		public static MWSServiceGroup Find(string groupName) {
			var key = MakeKey(groupName);

			lock (key) {
				object o = theCache[key];
				
				if (o == null) { 
					o = Load(groupName);
					
					// The expiry is absolute; Cache.NoSlidingExpiration means reads do not extend
					// it.
					theCache.Insert(key, o, null, DateTime.Now.AddMinutes(45.0d), Cache.NoSlidingExpiration);
				}

				return o as MWSServiceGroup;
			}
		}

		public static void Reset(string groupName) {
			lock (String.Intern(CacheKey)) {
                theCache.Remove(MakeKey(groupName));
            }
		}

		/// <summary>
		/// Uses the same cache pattern as Find, for the names of groups whose Enabled flag is 1.
		/// </summary>
		public static string[] FindEnabledGroupsNames() {
			lock (GroupNamesCacheKey) {
				object o = theCache[GroupNamesCacheKey];

				if (o == null) {
					o = LoadNames();

					theCache.Insert(GroupNamesCacheKey, o, null, DateTime.Now.AddMinutes(45.0d), Cache.NoSlidingExpiration);
				}

				return o as string[];
			}
		}

		private static string[] LoadNames() {
			using (OleDbConnection cn = new OleDbConnection(Connections.WeltaZo)) {
				cn.Open();

				using (OleDbCommand cmd = new OleDbCommand("select GroupName from AMZ_MWS_GROUP where Enabled = 1", cn))
				using (OleDbDataReader dr = cmd.ExecuteReader()) {
					List<string> groups = new List<string>();
					
					while (dr.Read()) {
						groups.Add(dr["GroupName"].ToString());
					}

					return groups.ToArray();
				 }
			}
		}

		private static MWSServiceGroup Load(string groupName) { 
			using (OleDbConnection cn = new OleDbConnection(Connections.WeltaZo)) {
				cn.Open();

				// OleDb binds the ? placeholder by position, so the parameter name does not matter
				// and order alone binds groupName.
				using (OleDbCommand cmd = new OleDbCommand("select * from AMZ_MWS_GROUP inner join AMZ_MWS_GROUP_ITEM on AMZ_MWS_GROUP.GROUP_ID = AMZ_MWS_GROUP_ITEM.GROUP_ID where GroupName = ?", cn)) {
					cmd.Parameters.AddWithValue("@GroupName", groupName);
					
					using (OleDbDataReader dr = cmd.ExecuteReader()) {
						var group = new MWSServiceGroup();
						var listOfServices = new List<string>();

						// Each joined row is one group item. The group name and description repeat
						// on every row, and the values from the last row read are kept.
						while (dr.Read()) {
							group.GroupName = dr["GroupName"].ToString();
							group.Description = dr["Description"].ToString();
							listOfServices.Add(dr["ShippingServiceId"].ToString());
						}

						group.ShippingServiceIds = listOfServices.ToArray();

						return group;
					}
				}
			}
		}

		/// <summary>
		/// For example, the group "PO BOX" gets the key "WeltaZo.Amazon.MWS.MWSServiceGroup.PO
		/// BOX".
		/// </summary>
		private static string MakeKey(string groupName) {
			return string.Format("{0}.{1}", CacheKey, groupName);
		}
	}

	public class MWSServiceGroup {
		public string GroupName { get; set; }
		public string Description { get; set; }
		public string[] ShippingServiceIds { get; set; }
	}
}

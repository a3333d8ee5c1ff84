/*
 * Turns DataServices lookups into plain string lists. Each method runs one query and returns an
 * empty list when the result is null, has no tables or has an empty first table. Otherwise it
 * returns one named column from every row of the first table, in query order. GetCountryNames is
 * the only method that sorts its result.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Plugins.Assurant;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Extensions
{
	public class AssurantConditionsHelper
	{
		/// <summary>
		/// Static, so every helper instance shares one DataServices.
		/// </summary>
		static DataServices services = new DataServices();

		public List<string> GetSiteNames()
		{
			List<string> names = new List<string>();
			System.Data.DataSet ds = services.ListSites();

			// Guards against a null dataset, no tables and no rows before reading rows.
			if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
			{
				foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
				{
					// ToString turns a DBNull cell into an empty string rather than failing.
					names.Add(dr["SiteName"].ToString());
				}
			}
			return names;
		}

		public List<string> GetCountryNames()
		{
			List<string> names = new List<string>();
			System.Data.DataSet ds = services.ListCountries();

			if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
			{
				foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
				{
					names.Add(dr["CountryName"].ToString());
				}
			}

			// Sorted case-insensitively with invariant culture, so "france" and "France" sort
			// together.
			names.Sort(StringComparer.InvariantCultureIgnoreCase);
			return names;
		}

		public List<string> GetCarrierAbbreviations(string siteName)
		{
			List<string> abbreviations = new List<string>();
			System.Data.DataSet ds = services.ListCarrierAbbreviationBySite(siteName);

			if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
				{
					abbreviations.Add(dr["CarrierAbbreviation"].ToString());
				}
			}

			return abbreviations;

		}

		public List<string> GetRateShopGroups(string siteName)
		{
			List<string> abbreviations = new List<string>();
			// Reads each row's "GroupName" column into the list.
			System.Data.DataSet ds = services.ListRateShopGroups(siteName);

			if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
				{
					abbreviations.Add(dr["GroupName"].ToString());
				}
			}

			return abbreviations;

		}

		public List<string> GetServices(string siteName, string carrierAbbreviation)
		{
			// Named services_ so it does not shadow the static services field used on the next
			// line.
			List<string> services_ = new List<string>();
			System.Data.DataSet ds = services.ListSiteServiceCodesBySiteCarrier(siteName, carrierAbbreviation);

			if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
			{
				foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
				{
					services_.Add(dr["SiteServiceCode"].ToString());
				}
			}

			return services_;
		}

		public List<string> GetAccounts(string siteName, string carrierAbbreviation)
		{
			List<string> accounts = new List<string>();
			// Reads each row's "AccountNumber" column for the given site and carrier.
			System.Data.DataSet ds = services.ListSiteAccounts(siteName, carrierAbbreviation);

			if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
			{
				foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
				{
					accounts.Add(dr["AccountNumber"].ToString());
				}
			}

			return accounts;
		}
	}
}

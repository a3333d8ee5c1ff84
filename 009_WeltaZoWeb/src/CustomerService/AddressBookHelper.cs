using System.Collections.Generic;
using System.Data;
using WeltaZo.Web.Core;


namespace WeltaZo.Web.CustomerService
{
    /// <summary>
    /// This class provides various lists and support functions for the AddressBook
    /// pages. The best place for this code would be in the Plugins.BusinessRules
    /// assemply, but it is unclear whether it is a good idea for it to access the database.
    /// However, for simplicity, they are put in the Web assembly.
    /// </summary>
    class AddressBookHelper
    {
        /// <summary>
        /// One static instance is shared by every AddressBookHelper and every request.
        /// </summary>
        private static DataServices services = new DataServices();

        /// <summary>
        /// Every lookup here returns an empty list, never null, when the query gives no table or no
        /// rows.
        /// </summary>
        public List<string> GetSiteNames()
        {
            var list = new List<string>();

            var ds = services.ListSites();
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return list;
            }

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                list.Add(row["SiteName"].ToString());
            }

            return list;
        }

        /// <summary>
        /// Gets a list of countries for which shipments can be made.
        /// </summary>
        public List<string> GetCountryNames()
        {
            var countries = new List<string>();

            var ds = services.ListCountries();
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return countries;
            }

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                countries.Add(row["CountryName"].ToString());
            }

            // Sorted with the invariant culture, ignoring case, so that the order does not depend
            // on the server's culture.
            countries.Sort(System.StringComparer.InvariantCultureIgnoreCase);
            return countries;
        }

        /// <summary>
        /// Returns a list of carrier names by carrier abbreviation for a specified site name.
        /// </summary>
        public List<string> GetCarrierAbbreviations(string siteName)
        {
            var carriers = new List<string>();

            var ds = services.ListCarrierAbbreviationBySite(siteName);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    carriers.Add(row["CarrierAbbreviation"].ToString());
                }
            }

            return carriers;
        }

        /// <summary>
        /// Gets all rate shop groups by site name.
        /// </summary>
        public List<string> GetRateShopGroups(string siteName)
        {
            var groups = new List<string>();

            var ds = services.ListRateShopGroups(siteName);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    groups.Add(row["GroupName"].ToString());
                }
            }

            return groups;
        }

        public List<string> GetServices(string siteName, string carrierAbbreviation)
        {
            var services = new List<string>();

            // The class name is needed because the local list named services hides the static
            // field.
            var ds = AddressBookHelper.services.ListSiteServiceCodesBySiteCarrier(siteName, carrierAbbreviation);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    services.Add(row["SiteServiceCode"].ToString());
                }
            }

            return services;
        }

        public List<string> GetAccounts(string siteName, string carrierAbbreviation)
        {
            var accounts = new List<string>();
            var ds = services.ListSiteAccounts(siteName, carrierAbbreviation);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    accounts.Add(row["AccountNumber"].ToString());
                }
            }

            return accounts;
        }
    }
}

/*
 * Turns DataServices lookups into plain lists of strings for drop-down choices. Each method calls
 * one listing query, reads a single named column from the first table of the returned DataSet, and
 * converts each value with ToString. A null DataSet, a DataSet with no tables, or an empty first
 * table all give an empty list, never null. All methods share one static DataServices instance.
 * Only the country list is sorted; the other lists keep the order the query returns.
 */
using System;
using System.Collections.Generic;
using System.Data;

using WeltaZo.Web.Core;

namespace WeltaZo.Web.CustomerService {
    internal class UserAddressBookHelper {
        /// <summary>
        /// Static, so it is created once with the type and shared by every instance of this helper.
        /// </summary>
        private static DataServices services = new DataServices();

        public List<string> GetSiteNames() {
            List<string> result = new List<string>();

            DataSet sites = services.ListSites();
            // The checks run in this order so Tables[0] is never touched when the set is null or
            // has no tables.
            if (sites == null || sites.Tables.Count == 0 || sites.Tables[0].Rows.Count == 0) {
                return result;
            }

            foreach (DataRow siteRow in sites.Tables[0].Rows) {
                result.Add(siteRow["SiteName"].ToString());
            }

            return result;
        }

        public List<string> GetCountryNames() {
            List<string> result = new List<string>();

            DataSet countries = services.ListCountries();
            if (countries == null || countries.Tables.Count == 0 || countries.Tables[0].Rows.Count == 0) {
                return result;
            }

            foreach (DataRow reference in countries.Tables[0].Rows) {
                result.Add(reference["CountryName"].ToString());
            }
            // Sorted with the invariant culture and ignoring case, so "canada" and "Canada" sort
            // together whatever the server's locale.
            result.Sort(StringComparer.InvariantCultureIgnoreCase);

            return result;
        }

        public List<string> GetCarrierAbbreviations(string siteName) {
            List<string> result = new List<string>();

            // The site name goes straight to the query. The per-site methods after this one follow
            // the same guard-and-collect pattern.
            DataSet cas = services.ListCarrierAbbreviationBySite(siteName);
            if (cas != null && cas.Tables.Count > 0 && cas.Tables[0].Rows.Count > 0) {
                foreach (DataRow reference in cas.Tables[0].Rows) {
                    result.Add(reference["CarrierAbbreviation"].ToString());
                }
            }

            return result;
        }

        public List<string> GetRateShopGroups(string siteName) {
            List<string> result = new List<string>();

            DataSet groups = services.ListRateShopGroups(siteName);
            if (groups != null && groups.Tables.Count > 0 && groups.Tables[0].Rows.Count > 0) {
                foreach (DataRow group in groups.Tables[0].Rows) {
                    result.Add(group["GroupName"].ToString());
                }
            }

            return result;
        }

        public List<string> GetServices(string siteName, string carrierAbbreviation) {
            List<string> result = new List<string>();

            DataSet codes = services.ListSiteServiceCodesBySiteCarrier(siteName, carrierAbbreviation);
            if (codes != null && codes.Tables.Count > 0 && codes.Tables[0].Rows.Count > 0) {
                foreach (DataRow code in codes.Tables[0].Rows) {
                    result.Add(code["SiteServiceCode"].ToString());
                }
            }

            return result;
        }

        public List<string> GetAccounts(string siteName, string carrierAbbreviation) {
            List<string> result = new List<string>();

            DataSet codes = services.ListSiteAccounts(siteName, carrierAbbreviation);
            if (codes != null && codes.Tables.Count > 0 && codes.Tables[0].Rows.Count > 0) {
                foreach (DataRow code in codes.Tables[0].Rows) {
                    result.Add(code["AccountNumber"].ToString());
                }
            }

            return result;
        }
    }
}

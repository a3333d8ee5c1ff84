using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Security.AntiXss;
using System.Web.UI.WebControls;

using WeltaZo.Web.Core;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// CtrlLib box used to display list of Country names
    /// </summary>
    internal sealed class ListOfCountryNames
    {
        #region Constructors

        /// <summary>
        /// Private constructor: the type is used only through its static members and is never
        /// instantiated.
        /// </summary>
        private ListOfCountryNames()
        {
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Returns a list of Country names as List items
        /// </summary>
        public static ListItem[] ToListItems()
        {
            // A fresh array of ListItem objects is built on every call; only the string list is
            // cached.
            return GetListOfCountryNames().ToList().ConvertAll(StringToListItemConverter).ToArray();
        }
        #endregion

        #region Private Methods


        /// <summary> Returns configured list of Country names from cache </summary>
        /// <returns> List of Country names from cache. If not found in cache, loads Country names from database </returns>
        private static IEnumerable<string> GetListOfCountryNames()
        {
            // One fixed key serves every site, so all sites share a single cached country list
            // loaded on first request.
            return CacheManager.Get(key, LoadCountryNames);
        }

        /// <summary> Returns list of Country names from database </summary>
        /// <returns> list of Country names names </returns>
        private static IEnumerable<string> LoadCountryNames(CacheKey key)
        {
            var listOfCountries = new List<string>();

            // Rows are sorted by CountryName before copying, so the cached list and the drop-down
            // come out in alphabetical order.
            var dataSetCountryNames = new DataView(dataServices.ListCountries().Tables[0]) { Sort = "CountryName ASC" };
            foreach (DataRowView row in dataSetCountryNames)
            {
                // ToString turns a DBNull value into an empty string rather than throwing, so the
                // list keeps one entry per row.
                listOfCountries.Add(row["CountryName"].ToString());
            }
            return listOfCountries;
        }

        /// <summary> Returns the Country name as list item object </summary>
        private static ListItem StringToListItemConverter(string item)
        {
            // Names are HTML-encoded as list items are built, so the cache holds the raw database
            // text.
            return new ListItem(AntiXssEncoder.HtmlEncode(item, false));
        }
        #endregion

        #region User Defined Attributes
        private static DataServices dataServices = new DataServices();
        private static CacheKey key = new CacheKey(new[] { "ListOfCountryNames" });
        #endregion
    }
}

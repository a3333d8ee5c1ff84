/*
 * Returns the full matching address book records, serialized with Json.NET, for a lookup given by
 * "term" and the status name "sn". The session's "addressBookMode" chooses the shared book ("0")
 * or the logged-in user's book ("1"). Mode "2" uses the user's book and falls back to the shared
 * one when it has no records. The term is turned into criteria by ConvertTermToCriteria, and every
 * search asks page 1 for MaxResults + 1 rows.
 */
using System;
using System.Web;
using System.Web.UI;

using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.AddressBook;
using WeltaZo.Web.Core.UserAddressBook;
using Newtonsoft.Json;

namespace WeltaZo.Web
{
    public class AddressBookLookup : Page
    {
        DataServices dataServices = new DataServices();

        readonly protected static int DefaultMaxResults = 11;

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Clear();
            Response.Buffer = false;
            Response.ClearContent();
            Response.ClearHeaders();
            Response.ContentType = "text/plain";
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetNoStore();

            string term = this.Request.Params["term"];
            string statusName = this.Request.Params["sn"];

            if (string.IsNullOrWhiteSpace(term) || string.IsNullOrWhiteSpace(statusName)) 
            {
                Response.Write("\n");
                Response.End();
            }

            // Convert the term here
            string termConverted = ConvertTermToCriteria(term);

            // Each branch ends the response itself, so at most one search runs and its JSON array
            // is the whole body.
            if (UABMode == "0")
            {
                // One row more than MaxResults is requested; with the default of 11 that is 12
                // rows.
                AddressBookPagedData ds = AddressBookModifier.FindWithFilter(statusName, termConverted, 1, MaxResults + 1);

                if (Response.IsClientConnected)
                {
                    Response.Output.Write(JsonConvert.SerializeObject(ds.data));
                }

                Response.End();
            }

            if (UABMode == "1")
            {
                UserAddressBookPagedData ds = UserAddressBookModifier.FindWithFilter(LoggedInUser, termConverted, 1, MaxResults + 1);

                if (Response.IsClientConnected)
                {
                    Response.Output.Write(JsonConvert.SerializeObject(ds.data));
                }

                Response.End();
            }

            if (UABMode == "2")
            {
                UserAddressBookPagedData dataSetUST = UserAddressBookModifier.FindWithFilter(LoggedInUser, termConverted, 1, MaxResults + 1);
                
                // The shared book is searched only when the user's book reports zero total
                // records.
                if (dataSetUST.TotalRecords > 0)
                {
                    if (Response.IsClientConnected)
                    {
                        Response.Output.Write(JsonConvert.SerializeObject(dataSetUST.data));
                    }

                    Response.End();
                }
                else
                {
                    AddressBookPagedData ds = AddressBookModifier.FindWithFilter(statusName, termConverted, 1, MaxResults + 1);

                    if (Response.IsClientConnected)
                    {
                        Response.Output.Write(JsonConvert.SerializeObject(ds.data));
                    }

                    Response.End();
                }
            }
        }

        /// <summary>
        /// Appends ":id" unless smart search is on or the term already ends with it: "smi" becomes
        /// "smi:id" and "smi:id" stays as is. With smart search, "smi" passes unchanged, and null
        /// becomes an empty string.
        /// </summary>
        protected virtual string ConvertTermToCriteria(string term)
        {
            if (!string.IsNullOrWhiteSpace(term) && !UseSmartSearch && !term.EndsWith(":id"))
            {
                return term + ":id";
            }

            return term ?? string.Empty;
        }

        public static bool UseSmartSearch
        {
            get
            {
                return SettingsHelper.ApplicationSettingEquals("AddressBookLookupSmartSearch", bool.TrueString);
            }
        }
        /// <summary>
        /// Read on every access, so a setting of "20" gives 20 and a missing or non-numeric one
        /// gives 11.
        /// </summary>
        public static int MaxResults
        {
            get
            {
                string value = SettingsHelper.GetApplicationSetting("AddressBookLookupMaxResults");

                int num;
                if (!string.IsNullOrEmpty(value) && int.TryParse(value, out num))
                    return num;

                return DefaultMaxResults;
            }
        }

        public string LoggedInUser
        {
            get { return Session["UserName"] as string ?? "UNKNOWN"; }
        }

        public string UABMode
        {
            get { return Session["addressBookMode"] as string ?? "0"; }
        }
    }
}

/*
 * Answers an autocomplete request with a plain-text JSON array of HTML-encoded lookup IDs that
 * match the "term" request value. The session value "addressBookMode" picks the source: "0"
 * searches the shared address book filtered by the "sn" status name, and "1" searches the
 * logged-in user's own book. "2" tries the user's book first and falls back to the shared one when
 * it has no records. Every search asks for page 1, with "term:id" as the filter and at most
 * MaxResults rows.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using AntiXss = System.Web.Security.AntiXss;

using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.AddressBook;
using WeltaZo.Web.Core.UserAddressBook;

namespace WeltaZo.Web
{
    public class AddressBookAutoComplete : Page
    {
        /// <summary>
        /// Static, so the setting is read once per application domain, when the class is first
        /// used.
        /// </summary>
        protected static string max = ConfigurationManager.AppSettings["AddressBookAutoCompleteMaxResults"];

        protected void Page_Load(object sender, EventArgs e)
        {
            // Buffering is turned off so each Write below goes straight to the client, and
            // no-cache and no-store keep an earlier result from being reused for a new term.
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
                // A missing or blank term or status name yields a single newline, and Response.End
                // stops the page here, so none of the searches below run.
                Response.Write("\n");
                Response.End();
            }

            // The mode defaults to "0" when the session lacks it; any value other than "0", "1" or
            // "2" matches no branch and leaves the body empty.
            if (UABMode == "0")
            {
                var dataSet = AddressBookModifier.FindWithFilter(statusName, term + ":id", 1, MaxResults);
                if (Response.IsClientConnected)
                {
                    Response.Output.Write("[");
                    if (dataSet.data != null)
                        for (int i = 0; i < dataSet.data.Count(); i++)
                        { 
                            // The comma is written only between items, so three results A, B, C
                            // produce ["A","B","C"], and null data produces [].
                            string item = AntiXss.AntiXssEncoder.HtmlEncode(dataSet.data[i].LookupID, false);
                            Response.Output.Write("\"" + item + "\"");
                            if (i < dataSet.data.Count() - 1)
                                Response.Output.Write(",");
                        }
                    Response.Output.Write("]");
                }
            }

            if (UABMode == "1")
            {
                var dataSet = UserAddressBookModifier.FindWithFilter(LoggedInUser, term + ":id", 1, MaxResults);
                if (Response.IsClientConnected)
                {
                    Response.Output.Write("[");
                    if (dataSet.data != null)
                        for (int i = 0; i < dataSet.data.Count(); i++)
                        {
                            string item = AntiXss.AntiXssEncoder.HtmlEncode(dataSet.data[i].LookupID, false);
                            Response.Output.Write("\"" + item + "\"");
                            if (i < dataSet.data.Count() - 1)
                                Response.Output.Write(",");
                        }
                    Response.Output.Write("]");
                }
            }

            if (UABMode == "2")
            {
                var dataSetUST = UserAddressBookModifier.FindWithFilter(LoggedInUser, term + ":id", 1, MaxResults);

                // The fallback depends on TotalRecords; when the user's book has any match, the
                // shared book is never searched.
                if (dataSetUST.TotalRecords > 0)
                {
                    if (Response.IsClientConnected)
                    {
                        Response.Output.Write("[");
                        if (dataSetUST.data != null)
                            for (int i = 0; i < dataSetUST.data.Count(); i++)
                            {
                                string item = AntiXss.AntiXssEncoder.HtmlEncode(dataSetUST.data[i].LookupID, false);
                                Response.Output.Write("\"" + item + "\"");
                                if (i < dataSetUST.data.Count() - 1)
                                    Response.Output.Write(",");
                            }
                        Response.Output.Write("]");

                    }
                }
                else
                {
                    var dataSet = AddressBookModifier.FindWithFilter(statusName, term + ":id", 1, MaxResults);
                    if (Response.IsClientConnected)
                    {
                        Response.Output.Write("[");
                        if (dataSet.data != null)
                            for (int i = 0; i < dataSet.data.Count(); i++)
                            {
                                string item = AntiXss.AntiXssEncoder.HtmlEncode(dataSet.data[i].LookupID, false);
                                Response.Output.Write("\"" + item + "\"");
                                if (i < dataSet.data.Count() - 1)
                                    Response.Output.Write(",");
                            }
                        Response.Output.Write("]");
                  }
                }
            }

            Response.End();
        }

        readonly int DefaultMaxResults = 30;
        /// <summary>
        /// A setting that parses as an int is used as is, so "25" gives 25, while a missing or
        /// non-numeric setting such as "abc" gives 30.
        /// </summary>
        protected virtual int MaxResults
        {
            get
            {
                int num;

                if (!string.IsNullOrEmpty(max) &&
                    int.TryParse(max, out num))
                    return num;

                return DefaultMaxResults;
            }
        }

        public string LoggedInUser
        {
            // Without a user name in session, "UNKNOWN" is passed to the user address book search.
            get { return Session["UserName"] as string ?? "UNKNOWN"; }
        }

        public string UABMode
        {
            get { return Session["addressBookMode"] as string ?? "0"; }
        }
    }
}

/*
 * Supports the console's page chrome: titles, tab highlighting and navigation targets, plus values
 * kept in ASP.NET application state and product configuration. The static constructor builds a
 * list of seven tabs once, mapping each TabNames value to its view page. IsActiveTab,
 * GetClassForTab and GetViewForTabName all look tabs up by exact name in that list. The
 * application-state members go through HttpContext.Current.Application, so they need a current
 * HTTP request.
 */
using WeltaZo.Integration.Resources;
using System;
using System.Web;

namespace WeltaZo.ManagementConsole.Components
{
    class TabItem
    {
        public TabItem() { }

        public TabItem(string name, string view, string number)
        {
            Name = name;
            View = view;
            Number = number;
        }

        public string Name { get; set; }

        public string View { get; set; }

        public string Number { get; set; }
    }

    public class SOLVETORApiUser
    {
        public int Id { get; set; }
        public string ApiKey { get; set; }
        public string AppName { get; set; }
        public bool IsActive { get; set; }
        public DateTime? LastUsed { get; set; }
    }
    public sealed class AppHelper
    {
        /// <summary>
        /// With TabName "Sites" the result is "Sites - WeltaZo Management Console"; a null page or
        /// an empty TabName gives the bare title.
        /// </summary>
        public static string GetPageTitle(BasePage page)
        {
            var title = "WeltaZo Management Console";
            if (page == null)
            {
                return title;
            }

            if (string.IsNullOrEmpty(page.TabName))
            {
                return title;
            }

            return string.Format("{0} - {1}", page.TabName, title);
        }


        /// <summary>
        /// Filled once by the static constructor in tab-bar order; each Number string, "0" to "6",
        /// equals its list index, and the shown code only reads the list afterwards.
        /// </summary>
        static readonly System.Collections.Generic.List<TabItem> tabs;
        static AppHelper()
        {
            tabs = new System.Collections.Generic.List<TabItem>();
            tabs.Add(new TabItem(TabNames.Company, "CompanyView.aspx", "0"));
            tabs.Add(new TabItem(TabNames.Sites, "SitesView.aspx", "1"));
            tabs.Add(new TabItem(TabNames.Carriers, "CarriersView.aspx", "2"));
            tabs.Add(new TabItem(TabNames.Accounts, "AccountsView.aspx", "3"));
            tabs.Add(new TabItem(TabNames.Users, "UsersView.aspx", "4"));
            tabs.Add(new TabItem(TabNames.Workstations, "WorkstationsView.aspx", "5"));
            tabs.Add(new TabItem(TabNames.RateShops, "RateShopsView.aspx", "6"));
        }


        public static bool IsActiveTab(BasePage page, string tabName)
        {
            if (page == null)
            {
                return false;
            }

            // A tab name not in the list is never active, even when page.TabName holds that same
            // unknown string.
            if (!tabs.Exists(x => x.Name == tabName))
            {
                return false;
            }

            var view = tabs.Find(x => x.Name == tabName).View;

            // This is a plain substring test on path and query. For "/Admin/SitesView.aspx?id=4",
            // the Sites tab is active whatever page.TabName says.
            if (page.Request.Url.PathAndQuery.Contains(view))
            {
                // This is a redundant check, but I felt more secure keeping the predicate to 
                // internal constants, instead of using the page.TabName for both the parameter and the match.
                return true;
            }

            // Reached only when the URL does not contain the view name: the tab is active only if
            // the page itself declares this same tab name.
            return tabs.Exists(x => x.Name == page.TabName && x.Name == tabName);
        }


        public static string GetClassForTab(BasePage page, string tabName)
        {
            if (IsActiveTab(page, tabName))
            {
                return "active";
            }

            return string.Empty;
        }


        public static string GetViewForTabName(string tabName)
        {
            // An unknown or null name falls back to the first tab's view, CompanyView.aspx.
            var index = tabs.FindIndex(x => x.Name == tabName);
            if (index == -1)
            {
                return tabs[0].View;
            }

            return tabs[index].View;
        }

        public static string UnexpectedErrorContactMessage
        {
            get
            {
                return "If this problem persists, or if you have additional questions, please contact WeltaZo support at support@vendor.example or 555-0100";
            }
        }


        public static Exception LastError
        {
            // The as cast gives null both when the key is absent and when it holds something other
            // than an Exception.
            get { return HttpContext.Current.Application.Get("lastError") as Exception; }
        }

        public static string LastTab
        {
            get
            {
                object o = HttpContext.Current.Application.Get("lastTab");
                if (o != null)
                {
                    return o.ToString();
                }

                return string.Empty;
            }
        }


        public static bool IsExpress
        {
            get
            {
                // Equals here is ordinal and case-sensitive, so every product name other than
                // exactly this string counts as express.
                return !WeltaZoConfig.GetProductName().Equals("WeltaZo.Web.Enterprise");
            }
        }

        public static string ProductVersion
        {
            get
            {
                return WeltaZoConfig.GetProductCode(WeltaZoConfig.GetProductName());
            }
        }


        public static void SetApplicationState(string key, object value)
        {
            // A key whose stored value is null is treated as absent and goes to the Add branch.
            if (HttpContext.Current.Application.Get(key) != null)
            {
                HttpContext.Current.Application.Set(key, value);
            }
            else
            {
                HttpContext.Current.Application.Add(key, value);
            }
        }
    }


    public sealed class TabNames
    {
        public static string Company = "Company";
        public static string Sites = "Sites";
        public static string Carriers = "Carriers";
        public static string Accounts = "Accounts";
        public static string Users = "Users";
        public static string Workstations = "Workstations";
        public static string RateShops = "RateShops";
    }
}

/*
 * Builds the sorted hyperlinks for one named menu, for a given site and user group. Menu rows come
 * from the database, and a row is kept only when its menu name matches ignoring case,
 * FormManagerHelper reports its form viewable for the group and feature set, and a viewable form
 * with the same relative path exists. MakeLink turns each kept row into a link: a few well-known
 * views go to fixed report and history pages, and every other view goes to its form's own page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.Security.AntiXss;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Management
{
    public class MenuHelper
    {
        protected readonly HttpRequest request;
        /// <summary>
        /// Read once when the helper is created, from the OpenShipmentHistoryInNewWindow
        /// application setting; it only affects the shipment history link.
        /// </summary>
        private readonly bool openHistoryPageInNewWindow = SettingsHelper.ApplicationSettingEquals("OpenShipmentHistoryInNewWindow", Boolean.TrueString);
        public MenuHelper(HttpRequest request)
        {
            this.request = request;
        }
        public List<HyperLink> GetMenuLinks(string menuName, string siteName, string userGroup)
        {
            // Features and viewable forms are loaded once and reused for every row.
            var featureSet = AllFeatureReader.Get().ToList();
            var allViewableForms = FormManagerHelper.GetViewableForms();
            var allMenusForSiteByGroup = ListMenuItemsByGroup(siteName, userGroup);
            var links = new List<HyperLink>();

            if (allMenusForSiteByGroup != null && (allMenusForSiteByGroup.Tables.Count > 0))
            {
                foreach (DataRow row in allMenusForSiteByGroup.Tables[0].Rows)
                {
                    if ((string.Compare(row["MenuName"].ToString(), menuName, true) == 0) && FormManagerHelper.IsViewableForm(row["FormName"].ToString(), userGroup, featureSet, allViewableForms))
                    {
                        // The path is compared ignoring case, so a row naming
                        // "management/ratesviewsettings" still finds a form registered as
                        // "Management/RatesViewSettings".
                        var foundForm = allViewableForms.FirstOrDefault(x => x.RelativePath.Equals(row["FormName"].ToString(), StringComparison.InvariantCultureIgnoreCase));
                        if (foundForm != null)
                        {
                            links.Add(MakeLink(row["ViewName"].ToString(), foundForm.RelativePath, "aspx"));
                        }
                    }
                }
            }

            // Links are ordered by displayed text using the current culture's ordering, not in
            // database row order.
            links.Sort((x, y) => x.Text.CompareTo(y.Text));
            return links;
        }

        private DataSet ListMenuItemsByGroup(string siteName, string userGroup)
        {
            return new DataServices().ListMenuItemsByGroup(siteName, userGroup);
        }

        private HyperLink MakeLink(string view, string form, string formType)
        {
            var rval = new HyperLink { CssClass = "menuItemLink", Text = Util.FormMessage(view) };
            // Matches the raw view name ignoring case, before FormMessage formatting is applied.
            switch (view.ToLower())
            {
                case "shipment history":
                    rval.NavigateUrl = MakeShipmentHistoryLink();
                    if (openHistoryPageInNewWindow)
                        rval.Target = "_blank";
                    break;
                case "carrier manifest":
                    rval.NavigateUrl = WellKnownLocations.CarrierManifest;
                    break;
                case "reports":
                    rval.NavigateUrl = WellKnownLocations.ReportListing;
                    break;
                default:
                    // The default target is the form path plus the extension, so form
                    // "Management/RatesViewSettings" with type "aspx" gives
                    // "Management/RatesViewSettings.aspx".
                    rval.NavigateUrl = string.Format("{0}.{1}", form, AntiXssEncoder.UrlEncode(formType));
                    break;
            }
            
            return rval;
        }

        protected string MakeShipmentHistoryLink()
        {
            return WellKnownLocations.ShipmentHistoryViews;
        }

        /// <summary>
        /// Relative page paths used for the views that MakeLink routes specially.
        /// </summary>
        public sealed class WellKnownLocations
        {
            public static string CarrierManifest = "Reports/CarrierManifest.aspx";
            public static string ReportListing = "Reports/ReportListing.aspx";
            public static string ShipmentHistoryViews = "HistoryPages/ShipmentHistoryView.aspx?today=1";
            public static string ShipmentHistory = "HistoryPages/ShipmentHistory.aspx?today=1";
        }
    }
}

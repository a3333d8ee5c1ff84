/*
 * Renders a printable summary of the dsBaseClass order that the rate shop wizard stores under
 * Session["Order"]. Page_Load binds the order's package table to the TORS_Packages grid, then
 * GetSummary fills the address, date, carrier and rate labels, and the version label is set last.
 * Label text is built as HTML. Free-text values pass through DisplayItem or Util.FormMessage, and
 * line breaks are added as <br /> tags. The rate labels are then shown or hidden by the current
 * user's group, using the TotalOrderRateShopRateSettings found by the rate manager.
 */
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security.AntiXss;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.TotalOrderRateShop
{

    public class TotalOrderRateShopPrint : BasePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label AddressLine1;
        protected global::System.Web.UI.WebControls.Label AddressLine2;
        protected global::System.Web.UI.WebControls.Label Addressline3;
        protected global::System.Web.UI.WebControls.Label CityState;
        protected global::System.Web.UI.WebControls.Label PostalCode;
        protected global::System.Web.UI.WebControls.Label Country;
        protected global::System.Web.UI.WebControls.Label Residential;
        protected global::System.Web.UI.WebControls.Label ShipDate;
        protected global::System.Web.UI.WebControls.Label InhandDate;
        protected global::System.Web.UI.WebControls.Label SaturdayDelivery;
        protected global::System.Web.UI.WebControls.Label RateShopGroup;
        protected global::System.Web.UI.WebControls.Label Carrier;
        protected global::System.Web.UI.WebControls.Label Account;
        protected global::System.Web.UI.WebControls.Label Service;
        protected global::System.Web.UI.WebControls.Label PubRate;
        protected global::System.Web.UI.WebControls.Label NegRate;
        protected global::System.Web.UI.WebControls.Label PackageCount;
        protected global::System.Web.UI.WebControls.GridView TORS_Packages;
        protected global::System.Web.UI.WebControls.Label notesLabel;
        protected global::System.Web.UI.WebControls.Label versionLabel;

        /// <summary>
        /// There is no postback check, so the grid and every label are rebuilt from the session
        /// order on each request.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            BindGrid();
            GetSummary();
            versionLabel.Text = ProductHelper.GetProductNameAndVersion();
        }

        /// <summary>
        /// Returns without binding when the session holds no order or the order has no package
        /// dataset, and the grid then stays empty.
        /// </summary>
        protected void BindGrid()
        {
            var order = HttpContext.Current.Session["Order"] as dsBaseClass;
            if (order == null || order.OrderPackagesDataSet == null) return;
            TORS_Packages.DataSource = order.OrderPackagesDataSet.OrderPackagesTable;
            TORS_Packages.DataBind();
        }

        /// <summary>
        /// Blank or whitespace-only input returns an empty string, so no stray &lt;br /&gt; is
        /// emitted for missing address lines. Other text is HTML-encoded before an optional break
        /// is appended, so the value shows as text while the added tag still renders as a line
        /// break.
        /// </summary>
        private static string DisplayItem(string content, bool appendBreak)
        {
            if (string.IsNullOrWhiteSpace(content)) return string.Empty;
            return appendBreak
                ? AntiXssEncoder.HtmlEncode(content, false) + "<br />"
                : AntiXssEncoder.HtmlEncode(content, false);
        }

        public void GetSummary()
        {
            var order = HttpContext.Current.Session["Order"] as dsBaseClass;
            // Without an order, every summary label keeps its markup default.
            if (order == null) return;

            AddressLine1.Text = DisplayItem(order.ShipToAddress1, true);
            AddressLine2.Text = DisplayItem(order.ShipToAddress2, true);
            Addressline3.Text = DisplayItem(order.ShipToAddress3, true);
            // City and state are joined with a comma, and spaces and commas are then trimmed from
            // both ends. "Austin" with an empty state gives "Austin", both present gives
            // "Austin,TX", and both empty leaves an empty string.
            CityState.Text = (DisplayItem(order.ShipToCity, false) + "," + DisplayItem(order.ShipToState, false)).Trim(' ',',');
            // A break is added only when some city or state text remains, so a missing city and
            // state leave no blank line.
            if (!string.IsNullOrEmpty(CityState.Text))
            {
                CityState.Text += "<br/>";
            }
            PostalCode.Text = DisplayItem(order.ShipToZip, true);
            Country.Text = DisplayItem(order.ShipToCountry, true);

            Residential.Text = order.IsResidential
                ? "Residential Address"
                : string.Empty;

            // The "Ship Date: " prefix is always written, even when the date text is blank.
            ShipDate.Text = "Ship Date: " + DisplayItem(order.ShipDate, true);
            // InHandDate is nullable. A missing value prints "NA" in place of a date in MM/dd/yyyy
            // form.
            InhandDate.Text = order.InHandDate != null
                ? string.Format("Inhand Date: {0}<br />", order.InHandDate.Value.ToString("MM/dd/yyyy"))
                : "Inhand Date: NA<br />";
            SaturdayDelivery.Text = order.PlanForSaturdayDelivery
                ? "Saturday Delivery<br/>"
                : string.Empty;

            // Each carrier field below is printed only when it is non-empty, and its value goes
            // through Util.FormMessage.
            RateShopGroup.Text = !string.IsNullOrEmpty(order.RateShopGroup)
                ? string.Format("Rate Shop Group: {0}<br />", Util.FormMessage(order.RateShopGroup))
                : string.Empty;
            Carrier.Text = string.IsNullOrEmpty(order.CarrierAbbrev)
                ? string.Empty
                : string.Format("Carrier: {0}<br />", Util.FormMessage(order.CarrierAbbrev));
            Account.Text = string.IsNullOrEmpty(order.AccountNumber)
                ? string.Empty
                : string.Format("Account: {0}<br />", Util.FormMessage(order.AccountNumber));
            Service.Text = string.IsNullOrEmpty(order.RequestedService)
                ? string.Empty
                : string.Format("Service: {0}<br />", Util.FormMessage(order.RequestedService));
            // A rate of -1 means no rate, and the label is then left empty. Any other value uses
            // the current culture's currency format.
            PubRate.Text = order.PubRate == -1
                ? string.Empty
                : string.Format("Pub Rate: {0:C}<br />", order.PubRate);
            NegRate.Text = order.NegRate == -1
                ? string.Empty
                : string.Format("Neg Rate: {0:C}<br />", order.NegRate);

            // The package count line appears only when the package table exists and holds at least
            // one row.
            PackageCount.Text = order.OrderPackagesDataSet != null && order.OrderPackagesDataSet.OrderPackagesTable.Count > 0
                ? string.Format("Number of Packages: {0}", order.OrderPackagesDataSet.OrderPackagesTable.Count())
                : string.Empty;

            // Rates in Reports           
            var settings = new TotalOrderRateShopRateManager().Find<TotalOrderRateShopRateSettings>();

            // When settings exist, each rate label's visibility follows the user's group. A hidden
            // label does not render even though its text was set above. With no settings, both
            // rates are shown.
            if (settings != null)
            {
                PubRate.Visible = UserCanViewRate(false, settings);
                NegRate.Visible = UserCanViewRate(true, settings);
            }
            else
            {
                PubRate.Visible = true;
                NegRate.Visible = true;
            }
        }

        /// <summary>
        /// Picks the Pub or Neg flag for the session's user group. The group is matched
        /// case-insensitively against four names, so "power user" with Neg true returns
        /// PWR_View_Neg.
        /// </summary>
        protected bool UserCanViewRate(bool Neg, TotalOrderRateShopRateSettings settings)
        {
            var userGroup = Session["UserGroup"].ToString();

            if (userGroup.Equals("Standard User", StringComparison.InvariantCultureIgnoreCase))
            {
                return !Neg ? settings.STD_View_Pub : settings.STD_View_Neg;
            }

            if (userGroup.Equals("Power User", StringComparison.InvariantCultureIgnoreCase))
            {
                return !Neg ? settings.PWR_View_Pub : settings.PWR_View_Neg;
            }

            if (userGroup.Equals("CSR", StringComparison.InvariantCultureIgnoreCase))
            {
                return !Neg ? settings.CSR_View_Pub : settings.CSR_View_Neg;
            }

            if (userGroup.Equals("Administrator", StringComparison.InvariantCultureIgnoreCase))
            {
                return !Neg ? settings.ADM_View_Pub : settings.ADM_View_Neg;
            }

            // Any other group, including an empty one, gets false, and the rate is hidden.
            return false;
        }

        private List<Label> NoDataNote
        {
            get
            {
                Label boldedAsterisk = new Label { Text = "* ", Visible = true };
                boldedAsterisk.Font.Bold = true;
                return new List<Label> {
                    boldedAsterisk ,
                    new Label { Text = "No data available or not applicable", Visible = true }
                };
            }
        }

        private List<Label> FreightClassNote
        {
            get
            {
                Label boldedAsterisk = new Label { Text = "Freight Class* ", Visible = true };
                boldedAsterisk.Font.Bold = true;
                return new List<Label> {
                    boldedAsterisk ,
                    new Label { Text = "contains multiple freight class values", Visible = true }
                };
            }
        }

        private List<Label> ServiceDaysNote
        {
            get
            {
                Label boldedAsterisk = new Label { Text = "Service Days ", Visible = true };
                boldedAsterisk.Font.Bold = true;
                return new List<Label> {
                    boldedAsterisk ,
                    new Label { Text = "the number of shipping days to arrive at the destination. Does not include cut-off time, weekends, or holidays", Visible = true }
                };
            }
        }

    }
}

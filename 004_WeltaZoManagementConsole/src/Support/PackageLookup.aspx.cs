/*
 * Shows one package's details by tracking number. For packages whose carrier abbreviation is FDX,
 * it also shows a table of carrier tracking events built from web service data. BindDetailsView is
 * the single path that fills the page: the first request uses the Trk query string, the lookup
 * button uses the text box, and Void_Click calls it again after voiding so the shown status is
 * current. Whether the void buttons appear or are enabled depends on the AllowPackageVoid setting
 * and on the package status read from the bound row's data keys.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WeltaZo.Plugins;
using System.IO;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.ExternalCarrierActions.FDX.FWS.Track;
using WeltaZo.ManagementConsole.ExternalCarrierActions.FDX.FWS;

namespace WeltaZo.ManagementConsole.Support
{
    public partial class PackageLookup : BasePage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageLookup"/> class.
        /// </summary>
        public PackageLookup() : base(string.Empty)
        {
        }

        /// <summary>
        /// Page_ loads.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
            if (!this.IsPostBack)
            {
                // ASP.NET query string lookups ignore case, so the "trk" link built by OrderLookup
                // also lands here.
                string trk = Request.QueryString["Trk"];
                if (!string.IsNullOrEmpty(trk))
                {
                    TrackingNumber.Text = trk;
                    // This binding runs only on first load; on postbacks the controls keep their
                    // state and the buttons do the rebinding.
                    this.BindDetailsView(trk);
                }
            }
        }

        /// <summary>
        /// Lookpus the button_ click.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void LookpuButton_Click(object sender, EventArgs e)
        {
            BindDetailsView(TrackingNumber.Text);
        }

        /// <summary>
        /// Voids the click.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Void_Click(object sender, EventArgs e)
        {
            // The data keys come from the row bound by the last BindDetailsView call, so they
            // identify the package currently shown.
            string siteName = PackageDetailsView.DataKey["SiteName"].ToString().Trim();
            string orderNumber = PackageDetailsView.DataKey["OrderNumber"].ToString().Trim();
            string shipmentNumber = PackageDetailsView.DataKey["ShipmentNumber"].ToString().Trim();
            int packageNumber;
            // A package number that does not parse as int skips the void call and shows no
            // message, but the view is still rebound below.
            if (int.TryParse(PackageDetailsView.DataKey["PackageNumber"].ToString().Trim(), out packageNumber))
            {
                if (ServiceHelper.VoidPackage(siteName, orderNumber, shipmentNumber, packageNumber))
                {
                    // Because of the "notify" key, only the first script block registered with
                    // that key on this page is emitted.
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Package Voided');});", true);
                }
                else
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Unable to compelete transaction');});", true);
                }
            }
            // Rebinding after the void shows the new status; with voiding allowed, a VOID status
            // then disables both void buttons.
            BindDetailsView(TrackingNumber.Text);
        }

        /// <summary>
        /// Binds the details view.
        /// </summary>
        /// <param name="trackingNumber">The tracking number.</param>
        protected void BindDetailsView(string trackingNumber)
        {
            // The tracking area is hidden up front, so any early return below, or a package from
            // another carrier, leaves no tracking table showing.
            TrackView.Visible = false;
            DataTable data = ViewPackageInfoDataSource.GetData(trackingNumber);
            PackageDetailsView.DataSource = data;
            PackageDetailsView.DataBind();
            // A null key value means no row was bound, so the button and tracking logic is
            // skipped.
            object oPackageStatus = PackageDetailsView.DataKey["PackageStatus"];
            if (oPackageStatus != null)
            {
                var packageStatus = oPackageStatus.ToString().Trim();
                // With voiding turned off, the Void button is both disabled and hidden. Otherwise,
                // for VOID, CLOSE or HOLD status compared without regard to case, Void and
                // VoidCommand stay visible but disabled.
                if (!this.AllowPackageVoid)
                {
                    Button voidButton0 = PackageDetailsView.FindControl("Void") as Button;
                    if (voidButton0 != null)
                    {
                        voidButton0.Enabled = false;
                        voidButton0.Visible = false;
                    }
                } else if (string.Compare(packageStatus, "VOID", true) == 0 || string.Compare(packageStatus, "CLOSE", true) == 0 || string.Compare(packageStatus, "HOLD", true) == 0)
                {
                    Button voidButton1 = PackageDetailsView.FindControl("Void") as Button;
                    if (voidButton1 != null)
                    {
                        voidButton1.Enabled = false;
                    }
                    Button voidButton2 = PackageDetailsView.FindControl("VoidCommand") as Button;
                    if (voidButton2 != null)
                    {
                        voidButton2.Enabled = false;
                    }
                }
                if (data.Rows.Count > 0)
                {
                    if (string.Compare(data.Rows[0]["CarrierAbbreviation"].ToString(), "FDX", true) == 0)
                    {
                        // This returns null when the site has no complete FWS account details or
                        // the service reports an error, and the tracking area then stays hidden.
                        System.Data.DataTable trackingData = ViewPackageInfoDataSource.GetFDXTrackingData(trackingNumber);
                        if (trackingData == null)
                        {
                            return;
                        }
                        if (trackingData.Rows == null)
                        {
                            return;
                        }


                        TrackView.Controls.Add(new HtmlGenericControl("br"));
                        TrackView.Controls.Add(new HtmlGenericControl("h3")
                        {
                            InnerText = "Carrier Tracking Information"
                        });
                        var table = new HtmlGenericControl("table");
                        table.Attributes.Add("class", "DS-Table");
                        // The header cells use TrackDataDisplayName, so a column named Timestamp
                        // is shown as Event Time.
                        var headerRow = new HtmlGenericControl("theader");
                        foreach (System.Data.DataColumn dc in trackingData.Columns)
                        {
                            headerRow.Controls.Add(new HtmlGenericControl("td")
                            {
                                InnerText = ViewPackageInfoDataSource.TrackDataDisplayName(dc.ColumnName)
                            });
                        }
                        table.Controls.Add(headerRow);
                        foreach (System.Data.DataRow row in trackingData.Rows)
                        {
                            // Each row's cells follow the table's column order, matching the
                            // header built above.
                            table.Controls.Add(MakeDataRow(row));
                        }
                        using (StringWriter stringWriter = new StringWriter())
                        {
                            using (HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter))
                            {
                                table.RenderControl(htmlWriter);
                            }
                        }
                        TrackView.Controls.Add(table);
                        TrackView.Visible = true;
                    }
                }
            }
        }

        private HtmlGenericControl MakeDataRow(System.Data.DataRow row)
        {
            var tableRow = new HtmlGenericControl("tr");
            for (int i = 0;i < row.ItemArray.Length;i++)
            {
                // DBNull becomes an empty string here, so missing values show as blank cells.
                var value = row[i].ToString().Trim();
                tableRow.Controls.Add(new HtmlGenericControl("td")
                {
                    InnerText = value
                });
            }
            return tableRow;
        }


        #region Properties

        /// <summary>
        /// Gets a value indicating whether allow package void.
        /// </summary>
        protected bool AllowPackageVoid
        {
            get
            {
                // By default do not allow it to be enabled

                var cfgVal = ConfigurationManager.AppSettings["EnbablePkgVoidOnPkgLkp"];
                bool isBool;
                // bool.TryParse accepts True or False in any letter case; a missing setting, or
                // any other value such as "1" or "yes", leaves voiding off.
                if (cfgVal != null && bool.TryParse(cfgVal, out isBool))
                {
                    return isBool;
                }
                return false;
            }
        }
        #endregion Properties
    }
}

/*
 * User control that lists every row of AMZ_MWS_SERVICE in a grid and saves row edits to the site
 * service code and the enabled flag. The grid is bound straight from GetData on the first request
 * and after each update. The two public methods under the ObjectDataSources region return option
 * lists. Each update writes one row by ROWID, signals amz.mws.services.reset through
 * ShipmentsPlugin, then rebinds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components.AppHelper;

namespace WeltaZo.Web.Extensions.Amazon.MWS
{
    public partial class AmazonMWSServices : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first load; after a postback the grid is restored from view state,
            // and the update handler rebinds on its own.
            if (!Page.IsPostBack) { BindGrid(); }
        }

        protected void BindGrid()
        {
            this.AmazonShippingServicesGridView.DataSource = GetData();
            this.AmazonShippingServicesGridView.DataBind();
        }

        #region ObjectDataSources
        public ListItem[] GetSiteServiceCodes()
        {
            // Lists distinct site service codes whose carrier abbreviation appears as a
            // CarrierAbbreviation property value, reading with NOLOCK hints.
            var SQLStmt = @"select DISTINCT(SiteServiceCode) SiteServiceCode
                         from 
	                        rstCarriers (nolock)
	                        inner join rstSiteCarriers (nolock) on CarrierID = Carrier_ID
	                        inner join rstSiteServices (nolock)on SiteCarrierID = SiteCarrier_ID
	                        inner join AMZ_MWS_PROPERTY (nolock) on PropertyValue = CarrierAbbreviation  and PropertyName = 'CarrierAbbreviation';";
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand cmd = new OleDbCommand(SQLStmt, conn))
                {
                    using (OleDbDataReader dr = cmd.ExecuteReader())
                    {
                        var items = new List<ListItem>();
                        while (dr.Read()) { items.Add(new ListItem(dr["SiteServiceCode"].ToString())); }
                        // An empty-valued "-- Select --" item goes first, so saving without a
                        // choice writes an empty SiteServiceCode.
                        items.Insert(0, new ListItem("-- Select --", string.Empty));
                        return items.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the display text to "0" and "1", the values the update handler passes to
        /// StringsAndNumbers.GetIndicator.
        /// </summary>
        public List<ListItem> EnableOptions()
        {
            return new List<ListItem>()
            {
                new ListItem("Disabled", "0"),
                new ListItem("Enabled", "1")
            };
        }
        #endregion

        /// <summary>
        /// Row values are found by control id inside the clicked button's row. A ROWID label that
        /// does not parse as an int makes the click do nothing.
        /// </summary>
        protected void UpdateServiceButton_Click(object sender, EventArgs e)
        {
            var container = ((sender as Button).NamingContainer as GridViewRow);
            var rowIdLabel = container.FindControl("ROWID") as Label;

            int rowId;
            if (int.TryParse(rowIdLabel.Text, out rowId))
            {

                var siteServiceOption = container.FindControl("SiteServiceCode") as DropDownList;
                var enabledOption = container.FindControl("Enabled") as DropDownList;
                using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
                {
                    conn.Open();
                    using (OleDbCommand cmd = new OleDbCommand("UPDATE AMZ_MWS_SERVICE SET SiteServiceCode = ?, [Enabled] = ? WHERE ROWID = ?", conn))
                    {
                        // The parameters bind by position, so they must stay in the order of the ?
                        // marks: code, enabled, then ROWID.
                        cmd.Parameters.AddWithValue("@SiteServicecode", siteServiceOption.SelectedValue);
                        cmd.Parameters.AddWithValue("@Enabled", StringsAndNumbers.GetIndicator(enabledOption.SelectedValue));
                        cmd.Parameters.AddWithValue("@ROWID", rowId);
                        cmd.ExecuteNonQuery();
                    }
                }
                SignalServicesReset();
                BindGrid();
            }
        }

        private void SignalServicesReset()
        {
            // Unlike the group signal, no list value is set, only the site name from session
            // (empty if missing) and the reset id.
            var parms = new dsBaseClass()
            {
                SiteName = (Session["SiteName"] as string) ?? string.Empty,
                DropDownListId = "amz.mws.services.reset"
            };
            ShipmentsPlugin.SetDropDownListValues(parms);
        }

        /// <summary>
        /// Loads the whole table with no filter or paging, and the grid shows every row.
        /// </summary>
        private DataTable GetData()
        {
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand("SELECT * FROM AMZ_MWS_SERVICE", conn))
                {
                    var dt = new DataTable();
                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                    }
                    return dt;
                }
            }
        }
    }
}

/*
 * Manages stop orders. A form picks a site or "ALL", a condition field from a fixed list, a value,
 * a message and a date, and adds a stop order. A grid lists the stop orders with Release and
 * Delete buttons. Grid commands find an order again from its site, condition and value cells,
 * turning "ALL" into an empty site name with the all-sites flag, as Add_Click does. Each change
 * rebinds the grid from StopOrderHelper, and every request registers the client scripts that set
 * up release and delete confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using DataServices = WeltaZo.Web.Core.DataServices;

namespace WeltaZo.Web.CustomerService
{
    [ViewableForm("Stop Orders", "CustomerService/StopOrders", true)]
    public partial class StopOrders : BasePage
    {
        private DataServices dataServices = new DataServices();
        
        /// <summary>
        /// The form lists are built and the grid is bound only on the first request; postbacks keep
        /// them from view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitializeForm();
                BindStopOrders();
            }

            // Registered on every request, because script blocks are rendered only for the request
            // that registers them.
            SetConfirmState();
        }

        private void InitializeForm()
        {
            // Setup the Site List...
            var ds = dataServices.ListSites();
            if (ds != null && ds.Tables.Count > 0)
            {
                SiteList.DataSource = ds.Tables[0];
                SiteList.DataTextField = "SiteName";
                SiteList.DataMember = "SiteName";
                SiteList.DataBind();

                // The inserted "ALL" item sits at index 0. CurrentSiteName treats that index as no
                // specific site, and Add_Click treats it as all sites.
                SiteList.Items.Insert(0, "ALL");
            }

            // Setup Conditions...
            var options = new List<string> { "OrderNumber", "InternalShipmentNumber", "RequestedService", "CustomerPreference", "ShipToCustomer", "ShipToState", "ShipToZip", "ReferenceS1", "ReferenceS2", "ReferenceS3", "ReferenceS4" };

            StopCondition.DataSource = options;
            StopCondition.DataBind();
            // Defaults the condition to the first option, OrderNumber.
            StopCondition.SelectedIndex = 0;
        }

        private void SetConfirmState()
        {
	        ClientScript.RegisterClientScriptBlock(typeof(Page), "releaseConfirm", "$(document).ready(function() { InitReleaseConfirm();});", true);
	        ClientScript.RegisterClientScriptBlock(typeof(Page), "deleteConfirm", "$(document).ready(function() { InitDeleteConfirm();});", true);
        }

        protected void BindStopOrders()
        {
            IEnumerable<StopOrder> orders = StopOrderHelper.GetStopOrders();
            managementDataGrid.DataSource = orders.ToList();
            managementDataGrid.DataBind();
        }

        /// <summary>
        /// Uses the chosen site when a real site (index above 0) is selected. With "ALL" or nothing
        /// selected it falls back to the base page's site name.
        /// </summary>
        protected override string CurrentSiteName
        {
            get
            {
                if (SiteList.SelectedIndex > 0)
                {
                    return SiteList.SelectedValue;
                }

                return base.CurrentSiteName;
            }
        }

        /// <summary>
        /// A valid date other than today is returned at midnight of that day. Empty or unparsable
        /// text falls back to the current time.
        /// </summary>
        private DateTime CurrentStopDate
        {
            get
            {
                DateTime date;
                if (DateTime.TryParse(StopDate.Text, out date))
                {
                    // A date entered as today carries no time of day (12:00:00 AM), so use the
                    // current time instead so that comparisons against it work as expected.
                    if (date.Date.CompareTo(DateTime.Today) == 0)
                    {
                        return DateTime.Now;
                    }
                    else
                    {
                        return date;
                    }
                }

                return DateTime.Now;
            }
        }

        /// <summary>
        /// Rebinds the grid when the site choice changes.
        /// </summary>
        protected void SiteList_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindStopOrders();
        }

        /// <summary>
        /// For "ALL", compared ignoring case, the site name is stored empty and AppliesToAllSites
        /// is set. The creation date comes from CurrentStopDate and the creator from the session's
        /// UserName.
        /// </summary>
        protected void Add_Click(object sender, EventArgs e)
        {
            string siteName = SiteList.SelectedValue;
            bool forAllSites = string.Compare(SiteList.SelectedValue, "ALL", true) == 0;
            if (forAllSites)
            {
                siteName = string.Empty;
            }

            var stopOrder = new StopOrder
            {
                SiteName = siteName,
                AppliesToAllSites = forAllSites,
                StopCondition = StopCondition.SelectedItem.Value,
                StopValue = StopValue.Text,
                StopMessage = StopMessage.Text,
                CreatedOn = CurrentStopDate,
                CreatedBy = Session["UserName"].ToString()
            };

            StopOrderHelper.Add(stopOrder);
            BindStopOrders();
        }

        /// <summary>
        /// Cells 0, 1 and 2 of the row hold the site, condition and value. A site of "ALL" becomes
        /// an empty name with the all-sites flag, matching how Add_Click stored it, so the lookup
        /// finds the same order.
        /// </summary>
        protected void managementDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                string siteName = e.Item.Cells[0].Text.Trim();
                bool forAllSites = string.Compare(siteName, "ALL", true) == 0;
                if (forAllSites)
                {
                    siteName = string.Empty;
                }
                string condition = e.Item.Cells[1].Text.Trim();
                string value = e.Item.Cells[2].Text.Trim();

                StopOrder order = StopOrderHelper.GetStopOrderBySetting(siteName, forAllSites, condition, value);
                // Nothing is deleted when no order matches those three values.
                if (order != null)
                {
                    StopOrderHelper.Delete(order);
                }
            }

            if (e.CommandName == "Release")
            {
                string siteName = e.Item.Cells[0].Text.Trim();
                bool forAllSites = string.Compare(siteName, "ALL", true) == 0;
                if (forAllSites)
                {
                    siteName = string.Empty;
                }
                string condition = e.Item.Cells[1].Text.Trim();
                string value = e.Item.Cells[2].Text.Trim();

                StopOrder order = StopOrderHelper.GetStopOrderBySetting(siteName, forAllSites, condition, value);
                // Orders already released are skipped. For the others, the releasing user is set
                // from the session before Release is called.
                if (order != null && !order.IsReleased)
                {
                    order.ReleasedBy = Session["UserName"].ToString();
                    StopOrderHelper.Release(order);
                }
            }
            
            // Rebinds after any command, including unrecognised ones, so the grid shows the
            // current state.
            BindStopOrders();
        }

        /// <summary>
        /// Sets tooltips on the row's release and delete buttons from the second and third cells,
        /// which ItemCommand reads as condition and value, giving for example "Release OrderNumber
        /// 1001". Header, footer and pager rows are skipped.
        /// </summary>
        protected void managementDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string site = e.Item.Cells[1].Text.Trim();
                string conditionValue = e.Item.Cells[2].Text.Trim();

                Button release = e.Item.FindControl("ReleaseOrder") as Button;
                if (release != null)
                    release.ToolTip = string.Format("Release {0} {1}", site, conditionValue);

                Button delete = e.Item.FindControl("DeleteOrder") as Button;
                if (delete != null)
                    delete.ToolTip = string.Format("Delete {0} {1}", site, conditionValue);
            }
        }
    }
}

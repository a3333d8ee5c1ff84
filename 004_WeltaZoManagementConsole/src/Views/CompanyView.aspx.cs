/*
 * Shows the company's address, licence details and top-level carrier list, binding all three once
 * on the first request. The licence labels are filled from GEN messages fetched through
 * ServiceHelper. The carrier grid lets each carrier be toggled active or inactive, edited through
 * a detail page, or sorted. The toggle reads back the status text that RowDataBound wrote into
 * each row, then rebinds the grid.
 */
using System;
using System.Web.UI.WebControls;
using WeltaZo.Integration.Common;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.Views
{
    public partial class CompanyView : BasePage
    {
        public CompanyView()
            : base(TabNames.Company)
        {

        }

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                this.BindCompany();
                this.BindLicense();
                this.BindCarriers();
            }
        }

        private void BindLicense()
        {
            // The first two characters of each message choose the label: ED, SN or PN. Messages
            // with other prefixes are skipped, and a later message with the same prefix overwrites
            // an earlier one.
            MessageProperties[] cl = ServiceHelper.GetMessages("GEN", "DS-SYS", "DS6973777", "DS-SYS");
            if (cl != null)
            {
                foreach (MessageProperties m in cl)
                {
                    var g = m.Item as GenMessageProperties;
                    if (g != null && !string.IsNullOrWhiteSpace(g.Message))
                    {
                        if (g.Message.StartsWith("ED"))
                        {
                            try
                            {
                                // After the prefix, an ED message carries a Unix time in
                                // milliseconds, which is shown as a local MM/dd/yyyy date. If the
                                // rest is not a number, for example "EDnone", the raw message is
                                // shown instead.
                                var dateTimeOffset = DateTimeOffset.FromUnixTimeMilliseconds(Int64.Parse(g.Message.Substring(2)));
                                LicExpr.Text = dateTimeOffset.LocalDateTime.ToString("MM/dd/yyyy");
                            }
                            catch
                            {
                                LicExpr.Text = g.Message;
                            }
                        }
                        else if (g.Message.StartsWith("SN"))
                        {
                            try
                            {
                                var sn = g.Message.Substring(2);
                                SerialNum.Text = sn;
                            }
                            catch 
                            { 
                                SerialNum.Text = string.Empty;
                            }
                        }
                        else if (g.Message.StartsWith("PN"))
                        {
                            try
                            {
                                var pn = g.Message.Substring(2);
                                ProdName.Text = pn;
                            }
                            catch
                            {
                                ProdName.Text = string.Empty;
                            }
                        }
                    }
                }
            }
        }

        private void BindCompany()
        {
            // A ManagementException leaves the form unbound while the rest of the page still
            // loads; any other exception propagates.
            try
            {
                FormView1.DataSource = WeltaZo.ManagementConsole.Components.ServiceHelper.GetCompanyAddress();
                FormView1.DataBind();
            }
            catch (ManagementException) { }
        }

        private void BindCarriers()
        {
            GridView1.DataSource = WeltaZo.ManagementConsole.Components.ServiceHelperDB.GetCompanyCarriersTopLevelOnly();
            GridView1.DataBind();
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The casts are direct, so a row item that is not a Carrier, or a row without a
                // CarrierStatus label, throws during binding.
                Carrier item = (Carrier)e.Row.DataItem;
                Label lblCarrierStatus = (Label)e.Row.FindControl("CarrierStatus");
                lblCarrierStatus.Text = item.IsActive ? "Active" : "Inactive";

                // The link in the fourth cell names the opposite action, for example "Inactivate"
                // for an active carrier.
                LinkButton lnkCarrierStatus = e.Row.Controls[3].Controls[0] as LinkButton;
                if (lnkCarrierStatus != null)
                {
                    lnkCarrierStatus.Text = !item.IsActive ? "Activate" : "Inactivate";
                }

                HyperLink link = e.Row.FindControl("EditCompanyLink") as HyperLink;
                if (link != null)
                {
                    link.NavigateUrl = string.Format("CarrierDetailView.aspx?CarrierAbbreviation={0}", Server.UrlEncode(item.CarrierAbbreviation));
                }
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Sort")
            {
                return;
            }
            // Every command other than Sort is treated as a status toggle, and CommandArgument
            // must be the row index on the current page.
            int rowIndex = Convert.ToInt32(e.CommandArgument);
            string companyCode = GridView1.DataKeys[rowIndex].Value.ToString();
            Label lblCarrierStatus = GridView1.Rows[rowIndex].FindControl("CarrierStatus") as Label;

            if (lblCarrierStatus == null)
            {
                throw new ArgumentNullException("CarrierStatus");
            }

            // The flag is true when the row shows anything other than "Active", so an "Inactive"
            // row sends true and an "Active" row sends false. There is no catch here, so a service
            // failure propagates.
            WeltaZo.ManagementConsole.Components.ServiceHelper.ChangeCarrierStatus(companyCode, lblCarrierStatus.Text != "Active");

            BindCarriers();
        }

        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            // Sorting fetches the full carrier list again and hands it, with the sort event, to
            // the base page's SortAndBind.
            SortAndBind<Carrier>(GridView1, WeltaZo.ManagementConsole.Components.ServiceHelperDB.GetCompanyCarriersTopLevelOnly(), e);
        }
    }
}

/*
 * Lists carrier accounts in a paged grid and sends the user to the commissioning page for a chosen
 * row. As each row is bound, rows showing the missing-shipper placeholder get their commission
 * link disabled. Searching rebinds the grid from its first page.
 */
using WeltaZo.ManagementConsole.GoLive.DSGoLiveAPI;
using System;

namespace WeltaZo.ManagementConsole.GoLive
{
    public partial class DALSALORAccountStatus : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void DalsalorAccountCommissionButton_Click(object sender, EventArgs e)
        {
            // sender = Manage Button
            // start sender name is DalsalorAccountCommissionButton
            var dalsalorAccountStatusButton = sender as System.Web.UI.WebControls.LinkButton;
            // The ID check limits navigation to the row's commission link. That link's naming
            // container is the grid row that holds the SiteName and AccountNumber labels.
            if (dalsalorAccountStatusButton != null && dalsalorAccountStatusButton.ID == "DalsalorAccountCommissionButton")
            {
                var ctln = (System.Web.UI.WebControls.GridViewRow)dalsalorAccountStatusButton.NamingContainer;
                var siteName = ctln.FindControl("SiteName") as System.Web.UI.WebControls.Label;
                var accountNumber = ctln.FindControl("AccountNumber") as System.Web.UI.WebControls.Label;
                if (siteName != null && accountNumber != null)
                {
                    // URL-encoding stops a value such as "A&B" from splitting into an extra query
                    // parameter on the commissioning page.
                    Response.Redirect(string.Format("../GoLive/DalsalorAccountCommissioning.aspx?AccountNumber={0}&SiteName={1}", System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(accountNumber.Text), System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(siteName.Text)));
                }
            }
        }

        protected void AccountsGrid_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                var shipperNumberLabel = e.Row.FindControl("ShipperNumber") as System.Web.UI.WebControls.Label;
                if (shipperNumberLabel != null && DalsalorAccountStatusData.MISSING_SHIPPER_NUMBER.Equals(shipperNumberLabel.Text))
                {
                    var commissionButton = e.Row.FindControl("DalsalorAccountCommissionButton") as System.Web.UI.WebControls.LinkButton;
                    if (commissionButton != null)
                        commissionButton.Enabled = false;
                }
            }
        }

        

        protected void searchButton_Click(object sender, EventArgs e)
        {
            // Resetting PageIndex before DataBind makes a new filter start at page one, rather
            // than at a page past the end of the smaller result.
            AccountsGrid.PageIndex = 0;
            AccountsGrid.DataBind();
        }
    }
}

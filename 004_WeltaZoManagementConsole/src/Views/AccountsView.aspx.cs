/*
 * Lists site accounts in a paged grid where each account can be toggled active, edited or deleted.
 * The first request prefills the search inputs from the query string and binds the grid, and
 * RowDataBound then fills in each row from its SiteAccountInfo item. Toggles arrive as the grid's
 * Select command and rebind afterwards. Deletes run through the grid's own delete path and are
 * reported in RowDeleted. Both report back through a jQuery notification script registered under
 * the key "notify".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.Views
{
    public partial class AccountsView : BasePage
    {
        public AccountsView()
            : base(TabNames.Accounts)
        {

        }

        #region UI

        protected void Page_Load(object sender, EventArgs e)
        {

            // Only the first GET prefills and binds, so a postback never overwrites what the user
            // typed with query-string values.
            if (!this.Page.IsPostBack)
            {
                this.InitSearch();
                this.BindData();
            }
        }

        protected void InitSearch()
        {
            // Both query values are required; with either one missing or empty, for example
            // "?Search=SiteName" alone, nothing is prefilled.
            if (string.IsNullOrEmpty(Request["Search"]) || string.IsNullOrEmpty(Request["Criteria"]))
            {
                return;
            }
            this.searchValueTextBox.Text = Request["Criteria"];
            this.searchByDropDown.SelectedValue = Request["Search"];
        }

        protected void BindData()
        {
            this.accountsGridView.DataBind();
        }

        protected void accountsGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows with a SiteAccountInfo item are filled in, and any control that
            // cannot be found is skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var account = e.Row.DataItem as SiteAccountInfo;
                if (account != null)
                {
                    var pnlIsDefault = e.Row.FindControl("IsDefaultPanel") as Panel;
                    if (pnlIsDefault != null)
                    {
                        pnlIsDefault.Visible = account.IsDefault;
                    }

                    Label lblAccountStatus = e.Row.FindControl("AccountStatus") as Label;
                    if (lblAccountStatus != null)
                    {
                        lblAccountStatus.Text = account.IsActive ? "Active" : "Inactive";
                    }

                    // The link in column 6 names the opposite action, so an active account reads
                    // "Inactivate" and an inactive one reads "Activate".
                    LinkButton lnkAccountStatus = e.Row.Cells[6].Controls[0] as LinkButton;
                    if (lnkAccountStatus != null)
                    {
                        lnkAccountStatus.Text = !account.IsActive ? "Activate" : "Inactivate";
                    }

                    HyperLink link = e.Row.FindControl("EditAccountLink") as HyperLink;
                    if (link != null)
                    {
                        // Both values are URL-encoded so that an account number or site name
                        // containing & or spaces cannot split the query string.
                        link.NavigateUrl = string.Format("AccountDetailView.aspx?AccountNumber={0}&SiteName={1}", Server.UrlEncode(account.AccountNumber), Server.UrlEncode(account.SiteName));
                    }

                    this.SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count - 1], "account number: " + account.AccountNumber);

                    Button cmd = e.Row.FindControl("deleteCommand") as Button;
                    // Accounts with shipments keep their delete controls, but disabled, and the
                    // image button is switched to the grey icon.
                    if (cmd != null && account.HasShipment)
                    {
                        cmd.Enabled = false;
                    }

                    ImageButton imgbtn = e.Row.FindControl("ImageButtonDelete") as ImageButton;
                    if (imgbtn != null && account.HasShipment)
                    {
                        imgbtn.Enabled = false;
                        imgbtn.ImageUrl = "../Content/Images/delete-gray.png";
                    }

                    LinkButton lnk = e.Row.Controls[8].Controls[0] as LinkButton;
                    if (lnk != null)
                    {
                        // JavaScriptStringEncode escapes quotes and backslashes, so a name such as
                        // O'Neil becomes O\'Neil and cannot close the confirm() string early.
                        lnk.OnClientClick = string.Format("return confirm('Are you sure you want to delete {0} account: {1}?')", HttpUtility.JavaScriptStringEncode(account.CarrierAbbreviation), HttpUtility.JavaScriptStringEncode(account.AccountName));
                    }
                }
            }
        }

        protected void accountsGridView_RowDeleted(object sender, GridViewDeletedEventArgs e)
        {
            // Both outcomes use the key "notify". A page registers only one script per type and
            // key, so the first registration in a request wins.
            if (e.Exception == null)
            {
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Account Deleted');});", true);
            }
            else
            {
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Unable to compelete transaction');});", true);
            }
        }

        protected void accountsGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Sort and Delete are left to the grid's built-in handling. Only Select is acted on
            // here, and any other command name is ignored.
            if (e.CommandName == "Sort")
            {
                return;
            }
            if (e.CommandName == "Delete")
            {
                return;
            }
            if (e.CommandName == "Select")
            {
                // CommandArgument is the row index on the current page. The grid's DataKeyNames
                // order must keep the account number first and the site name third.
                int rowIndex = Convert.ToInt32(e.CommandArgument);
                string accountNumber = this.accountsGridView.DataKeys[rowIndex].Values[0].ToString();
                string siteName = this.accountsGridView.DataKeys[rowIndex].Values[2].ToString();
                string modifiedUser = Session["UserName"] as string;

                // Failures become an error notification, and the rebind in the finally block
                // refreshes the grid either way.
                try
                {
                    ServiceHelper.ChangeAccountStatus(accountNumber, siteName, modifiedUser ?? "NA");
                    this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify",
                        "$(document).ready(function(){$.dsNotification('success', 'Account updated');});", true);
                }
                catch
                {
                    this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify",
                        "$(document).ready(function(){$.dsNotification('error', 'Unable to compelete transaction');});", true);
                }
                finally
                {
                    this.BindData();
                }
            }
        }

        protected void searchButton_Click(object sender, EventArgs e)
        {
            this.BindData();
        }

        protected void odsOperator_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
        }

        #endregion
    }
}

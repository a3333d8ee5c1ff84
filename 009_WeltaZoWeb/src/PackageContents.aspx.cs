/*
 * Lets a user search the items of the shipment held in session, edit how many of each go into the
 * current package, and see which packages each item sits in. Page_Load fetches the shared dsBase
 * object from session on every request, and the ObjectDataSource Selecting and Updating handlers
 * pass its PackageCommoditiesDataSet and CurrentPackage to the data methods. The search text
 * travels between requests in session under "PkgCntItemNumber". After an update the package
 * contents plugin runs and the current package grid and done indicator are rebuilt. Search and
 * edit outcomes register client scripts (BeginEdit, EndEdit, FindAgain) that run on document
 * ready.
 */
namespace WeltaZo.Web
{
    using System;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using WeltaZo.Plugins.dsBaseClass;
    using WeltaZo.Web.Components;
    using WeltaZo.Web.Support;

    public class PackageContents : SidePanelBasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DropDownList FindByList;
        protected TextBox FindItem;
        protected Button Submit;
        protected Button ShowAll;
        protected Label CurrrentPackageLabel;
        protected Label CurrentPackage;
        protected Label DoneIndicatorLabel;
        protected Label Feedback;
        protected GridView ItemGridView;
        protected ObjectDataSource PackageContentsDataSource;
        protected GridView CurrentPkgView;
        protected Button CloseButton;

        protected override void OnInit(System.EventArgs e)
        {
            // The base initialization runs first; the form then gets autocomplete="off" only when
            // the application setting matches bool.TrueString.
            base.OnInit(e);
            if (SettingsHelper.ApplicationSettingEquals("DisableShipmentPageBrowserAutocomplete", bool.TrueString))
            {
                form1.Attributes.Add("autocomplete", "off");
            }
        }

        /// <summary>
        /// Reassigned from session in every Page_Load; all handlers below read it, so they rely on
        /// Page_Load having run earlier in the request.
        /// </summary>
        private dsBaseClass dsBase;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Requires a dsBaseClass stored under "dsBase"; if the entry is missing or of another
            // type the as cast yields null and the next line throws.
            dsBase = Session["dsBase"] as dsBaseClass;
            CurrentPackage.Text = dsBase.CurrentPackage.ToString();
            // Cleared on each request so an error shown by an update handler appears only on the
            // request that set it.
            this.Feedback.CssClass = "Label";
            this.Feedback.Text = String.Empty;

            if (!this.Page.IsPostBack)
            {
                // Only the first load builds the view here; on postbacks it is rebuilt after an
                // update by PackageContentsDataSource_Updated.
                SetCurrentPackageView();
            }
        }

        protected void SetCurrentPackageView()
        {
            // The label shows when no row has RemainingQuantity above zero, which includes an
            // empty table, since Any then returns false.
            if (!dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Any(x => x.RemainingQuantity > 0))
            {
                DoneIndicatorLabel.Visible = true;
            }
            else
            {
                DoneIndicatorLabel.Visible = false;
            }
            // Only rows of the current package with a positive CommodityQuantity are shown, so
            // items with zero quantity drop out of this grid.
            var differentView = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PackageNumber == dsBase.CurrentPackage && x.CommodityQuantity > 0);
            CurrentPkgView.DataSource = differentView;
            CurrentPkgView.DataBind();

        }

        protected void ItemGridView_PreRender(object sender, EventArgs e)
        {
            // http://aspnet.4guysfromrolla.com/articles/122607-1.aspx
            GridView gvo = sender as GridView;
            // The bottom pager row is made visible whenever the grid holds more than one data key.
            if (gvo != null && gvo.DataKeys != null && gvo.DataKeys.Count > 1)
            {
                GridViewRow pagerRow = gvo.BottomPagerRow;
                if (pagerRow != null)
                    pagerRow.Visible = true;
            }
        }

        protected void ItemGridView_DataBound(object sender, EventArgs e)
        {

        }

        protected void ItemGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var row = (PackageCommoditiesDataSet.PackageCommoditiesTableRow)e.Row.DataItem;
                var pkgsAssigned = e.Row.FindControl("PkgAssignedLabel") as Label;
                if (pkgsAssigned != null)
                {
                    // Every package holding a positive quantity of this row's order and part
                    // number, in table order.
                    int[] pkgs =
                        (from p in dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
                         where p.OrderNumber == row.OrderNumber && p.PartNumber == row.PartNumber && p.CommodityQuantity > 0
                         select p.PackageNumber).ToArray();
                    if (pkgs == null || pkgs.Length == 0)
                    {
                        pkgsAssigned.Text = "-";
                        return;
                    }
                    // At most three numbers are listed; for packages {4,7,9,12} the label is
                    // "4,7,9" followed by a superscript marker, while for {4} it is "4" with no
                    // tooltip.
                    string label = pkgs[0].ToString();
                    if (pkgs.Length > 1)
                        label += "," + pkgs[1].ToString();
                    if (pkgs.Length > 2)
                        label += "," + pkgs[2].ToString();
                    if (pkgs.Length > 3)
                        label += "...<sup>*</sup>";
                    pkgsAssigned.Text = label;
                    if (pkgs.Length > 1)
                        pkgsAssigned.ToolTip = "Assigned to more than one package";
                }
            }
        }

        protected void ItemGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // The key includes the command argument, so each row's Edit gets its own script
                // block, while Update and Cancel share "EndEditMode" and register it once per
                // request.
                this.Page.ClientScript.RegisterClientScriptBlock(
                    typeof(Page),
                    "BeginEditMode" + e.CommandArgument?.ToString(),
                    "$(document).ready(function() {BeginEdit();})",
                    true);
            }

            if (e.CommandName == "Update")
            {
                this.Page.ClientScript.RegisterClientScriptBlock(
                    typeof(Page),
                    "EndEditMode",
                    "$(document).ready(function() {EndEdit();})",
                    true);
            }

            if (e.CommandName == "Cancel")
            {
                this.Page.ClientScript.RegisterClientScriptBlock(
                    typeof(Page),
                    "EndEditMode",
                    "$(document).ready(function() {EndEdit();})",
                    true);
            }
        }

        protected void Submit_Click(object sender, EventArgs e)
        {
            // Stored in session because odsOperator_Selecting reads the search item from there;
            // the page index is reset before binding so results start on the first page.
            Session["PkgCntItemNumber"] = FindItem.Text;
            ItemGridView.PageIndex = 0;
            ItemGridView.DataBind();
            // No keys means no match, so FindAgain runs; exactly one key opens that row for
            // editing at index 0.
            if (ItemGridView.DataKeys == null || ItemGridView.DataKeys.Count == 0)
            {
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "FindAgain", "$(document).ready(function() {FindAgain();})", true);
            }
            else if (ItemGridView.DataKeys.Count == 1)
            {  
                ItemGridView.EditIndex = 0;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "BeginEditMode", "$(document).ready(function() {BeginEdit();})", true);
            }
            else
            {  // more than one match: no row in edit mode
                ItemGridView.EditIndex = -1;
            }
        } // Submit_Click

        protected void ShowAll_Click(object sender, EventArgs e)
        {
            // Clearing both the box and the session value makes the next select receive an empty
            // item.
            FindItem.Text = string.Empty;
            Session["PkgCntItemNumber"] = String.Empty;
            ItemGridView.DataBind();
            ItemGridView.PageIndex = 0;
            ItemGridView.EditIndex = -1;
        } // ShowAll_Click

        protected void Reset_Click(object sender, EventArgs e)
        {
            var pView = new System.Data.DataView(dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable, string.Empty, string.Empty, System.Data.DataViewRowState.ModifiedCurrent);

            FindItem.Text = string.Empty;
            Session["PkgCntItemNumber"] = FindItem.Text;
            // Discards every uncommitted change in the table, restoring the previous values before
            // the grid is rebound.
            dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.RejectChanges();
            ItemGridView.DataBind();
            ItemGridView.PageIndex = 0;
        } // Reset_Click

        /// <summary>
        /// Passes the session dataset and current package to the update method; any failure is
        /// logged, the update cancelled and the error title shown.
        /// </summary>
        protected void odsOperator_Updating(object sender, ObjectDataSourceMethodEventArgs e)
        {
            try
            {
                var data = dsBase.PackageCommoditiesDataSet;
                e.InputParameters["data"] = data;
                e.InputParameters["packageNumber"] = dsBase.CurrentPackage;
            }
            catch (Exception ex)
            {
                TransactionException exception = new TransactionException(ex);
                (new TransactionExceptionLogger()).Log(exception);
                e.Cancel = true; // prevent the update
                Feedback.CssClass = "LabelError";
                this.Feedback.Text = exception.ErrorTitle;
            }
        }

        protected void odsOperator_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            var data = dsBase.PackageCommoditiesDataSet;
            e.InputParameters["data"] = data;
            // A missing session entry becomes an empty string rather than null.
            e.InputParameters["item"] = Session["PkgCntItemNumber"] as string ?? string.Empty;
            e.InputParameters["packageNumber"] = dsBase.CurrentPackage;
        }

        protected void PackageContentsDataSource_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            try
            {
                // The plugin gets the whole session object after each update; its failure is
                // logged and shown but not rethrown.
                AppHelper.PackageContentsPlugin.On_PackageContents(dsBase);
            }
            catch (Exception ex)
            {
                TransactionException exception = new TransactionException(TransactionExceptionSourceType.PackageContentsPlugin, $"On_PackageContents", ex);
                (new TransactionExceptionLogger()).Log(exception);
                this.Feedback.CssClass = "LabelError";
                this.Feedback.Text = exception.ErrorTitle;
            }
            finally
            {
                // Runs even when the plugin throws, so the done indicator and current package grid
                // always reflect the updated data.
                SetCurrentPackageView();
            }
        }
    }
}

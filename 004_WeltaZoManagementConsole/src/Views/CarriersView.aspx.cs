/*
 * Lists carriers in a grid, taking optional search criteria from the query string on first load.
 * Each bound row gets its status text, an activate or inactivate toggle label, an edit link to the
 * carrier detail page and a delete confirmation. Delete is disabled for carriers that are not
 * generic. A Select command flips the carrier's active status through ServiceHelper and rebinds
 * the grid.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;
using System;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.Views
{
    public partial class CarriersView : BasePage
    {
        public CarriersView()
            : base(TabNames.Carriers)
        { }

        protected void Page_Load(object sender, EventArgs e)
        {

            // The grid is bound here only on the first request; later rebinds come from the search
            // button and from status toggles.
            if (!Page.IsPostBack)
            {
                InitSearch();
                BindData();
            }
        }

        protected void InitSearch()
        {
            // Both Search and Criteria must be present; otherwise the search fields keep their
            // defaults.
            if (string.IsNullOrEmpty(Request["Search"]) || string.IsNullOrEmpty(Request["Criteria"]))
                return;

            searchValueTextBox.Text = Request["Criteria"];
            searchByDropDown.SelectedValue = Request["Search"];
        }

        protected void BindData()
        {
            CarriersGridView.DataBind();
        }

        protected void CarriersGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                var item = e.Row.DataItem as CarrierInfo;

                if (item != null)
                {
                    // status
                    var statusLabel = e.Row.FindControl("CarrierStatus") as System.Web.UI.WebControls.Label;
                    if (statusLabel != null)
                    {
                        statusLabel.Text = item.IsActive ? "Active" : "Inactive";
                    }
                    // Expects the toggle link to be the first control in the fourth cell; its text
                    // names the action opposite to the current status.
                    var statusLink = e.Row.Cells[3].Controls[0] as LinkButton;
                    if (statusLink != null)
                    {
                        statusLink.Text = !item.IsActive ? "Activate" : "Inactivate";
                    }

                    // link to edit
                    var editLink = e.Row.FindControl("EditCarrierLink") as HyperLink;
                    if (editLink != null)
                    {
                        string link = string.Format("CarrierDetailView.aspx?CarrierAbbreviation={0}", FormHelper.FormatParameter(item.CarrierAbbreviation));
                        // When searching by site name, the typed site is URL-encoded and carried
                        // to the detail page as SiteName.
                        if (searchByDropDown.SelectedValue == "SiteName" && searchValueTextBox.Text.Length > 0)
                        {
                            link = link + "&SiteName=" + Server.UrlEncode(searchValueTextBox.Text);
                        }
                        editLink.NavigateUrl = link;
                    }

                    // link to delete with confirm
                    SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count - 1], "carrier: " + FormHelper.FormatMessage(item.CarrierAbbreviation));

                    // Non-generic carriers cannot be deleted: the delete button and the image
                    // button are both disabled, and the image is swapped for a gray icon.
                    var deleteButton = e.Row.FindControl("deleteCommand") as Button;
                    if (deleteButton != null)
                    {
                        if (!item.IsGeneric)
                            deleteButton.Enabled = false;
                    }


                    var imgButton = e.Row.FindControl("ImageButtonDelete") as ImageButton;
                    if (imgButton != null)
                    {
                        if (!item.IsGeneric)
                        {
                            imgButton.Enabled = item.IsGeneric;
                            imgButton.ImageUrl = @"../Content/Images/delete-gray.png";
                        }
                    }

                }
            }
        }

        protected void CarriersGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Sort and Delete are left to the grid's own handling; only Select is acted on here.
            if (e.CommandName == "Sort")
                return;

            if (e.CommandName == "Delete")
                return;


            if (e.CommandName == "Select")
            {
                // CommandArgument holds the row index, which locates both the data key and the
                // row's status label. A label reading Active sends false and anything else sends
                // true, so the status flips.
                int index = Convert.ToInt32(e.CommandArgument);
                string carrierAbbreviation = CarriersGridView.DataKeys[index].Value.ToString();


                var statusLabel = CarriersGridView.Rows[index].FindControl("CarrierStatus") as Label;
                if (statusLabel == null)
                    throw new ArgumentNullException("CarrierStatus");

                ServiceHelper.ChangeCarrierStatus(carrierAbbreviation, statusLabel.Text == "Active" ? false : true);

                BindData();
            }
        }

        protected void searchButton_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void odsOperator_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
        }

    }
}

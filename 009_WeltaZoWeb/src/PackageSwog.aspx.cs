/*
 * Lets a user attach SWOG entries to the current package of the shipment held in the session's
 * dsBase object, and lists them in a grid bound to an ObjectDataSource. Page_Load reloads dsBase
 * from Session on every request and fills the order, shipment and package boxes, so every later
 * handler works on that object through the dsBase field. Add_Click runs the plugin's
 * Before_SWOG_Add hook, then finds or adds a SwogTable row keyed by child order, product code and
 * package, then runs After_SWOG_Add. It commits or rolls back SwogDataSet changes around each of
 * these steps. The data source events pass the same SwogDataSet and package number to the grid's
 * select, update and delete methods, and commit their changes afterwards.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WeltaZo.Plugins;
using WeltaZo.Web.Support;
using WeltaZo.Web.Components;
using WeltaZo.Plugins.Helpers;
using System.Data.SqlClient;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web
{
    public class PackageSwog : SidePanelBasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox txtOrderNumber;
        protected TextBox txtShipmentNumber;
        protected TextBox txtPackageNumber;
        protected TextBox txtSwogOrder;
        protected TextBox txtProductCode;
        protected TextBox txtSwogRef1;
        protected TextBox txtSwogRef2;
        protected Button ClientAdd;
        protected Button Add;
        protected Label Feedback;
        protected GridView ItemGridView;
        protected ObjectDataSource PackageSwogDataSource;
        protected Button CloseButton;

        /// <summary>
        /// Passes the UseDsClientManagerForHostMesssages setting through as a string, with one
        /// exception: a setting equal to "true" in any letter case becomes "false" when the
        /// session's dsBase is an address-book or non-order shipment. For example, "TRUE" with
        /// NonOrderShipment set gives "false", while "TRUE" with no dsBase in session comes back as
        /// "TRUE". A setting of "false" is never changed. It reads the session through
        /// HttpContext.Current, so it needs a current request with session state.
        /// </summary>
        public static string UseDsHostConnector
        {
            get {
                var setting = TelmeLinSettings.UseDsClientManagerForHostMesssages;
                if (String.Compare(setting, Boolean.TrueString, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    var dsBase = HttpContext.Current.Session["dsBase"] as dsBaseClass;
                    if (dsBase != null)
                    {
                        if (dsBase.AddressBookShipment || dsBase.NonOrderShipment)
                        {
                            return "false";
                        }
                    }
                }

                return setting;
            }
        }

        /// <summary>
        /// Order number of the session's dsBase, or an empty string when the session holds no
        /// dsBaseClass instance under "dsBase".
        /// </summary>
        public static string CurrentOrderNumber
        {
            get
            {
                var dsBase = HttpContext.Current.Session["dsBase"] as dsBaseClass;
                if (dsBase != null)
                {
                    return dsBase.OrderNumber;
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Session object this request works on. It is set in Page_Load and replaced in Add_Click
        /// by whatever the SWOG plugin hooks return. The Session entry itself is not reassigned by
        /// this page.
        /// </summary>
        private dsBaseClass dsBase;
        /// <summary>
        /// Shipments plugin that supplies the Before_SWOG_Add and After_SWOG_Add hooks run around
        /// adding an entry.
        /// </summary>
        private readonly IShipmentsPlugin plugin = WeltaZo.Web.Components.AppHelper.ShipmentsPlugin;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The server Add button stays rendered, so it can still be triggered to post back and
            // raise Add_Click, but an inline style hides it from view.
            Add.Attributes.Add("style", "display:none;");

            // Browser autocomplete is switched off for the whole form only when the
            // DisableShipmentPageBrowserAutocomplete application setting equals
            // Boolean.TrueString.
            if (SettingsHelper.ApplicationSettingEquals("DisableShipmentPageBrowserAutocomplete", Boolean.TrueString))
            {
                form1.Attributes.Add("autocomplete", "off");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the three boxes below always show the
            // session values and overwrite anything posted for them. Every handler below relies on
            // the dsBase field set here.
            dsBase = Session["dsBase"] as dsBaseClass;

            txtOrderNumber.Text = dsBase.OrderNumber;
            txtShipmentNumber.Text = dsBase.ShipmentNumber;
            txtPackageNumber.Text = dsBase.CurrentPackage.ToString();

            // Cleared here because Load runs before postback and data source events, so a failure
            // message set by those handlers shows only on the response to the request that set it.
            Feedback.Text = string.Empty;

            if (!Page.IsPostBack)
            {
                // Focus moves to the SWOG order box only on first load; Add_Click sets focus
                // itself after each attempt.
                txtSwogOrder.Focus();
            }
        }

        protected void ItemGridView_DataBound(object sender, EventArgs e)
        {
        }

        protected void ItemGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            var rowType = e.Row.RowType;
        }

        protected void ItemGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            // An empty or whitespace-only SWOG order stops the add before dsBase is touched and
            // shows a client-side message next to the box. The product code may be empty.
            if (string.IsNullOrWhiteSpace(txtSwogOrder.Text))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "error", "$(document).ready(function(){$.dsFormMessage('error','Input Required', $('#" + txtSwogOrder.ClientID + "'), 0, 'right');});", true);
                return;
            }

            // The order number is stored as typed while the product code is trimmed. These child
            // values, with IsSWOG, are what the plugin hooks and GetExistingOrNew read.
            dsBase.ChildOrderNumber = txtSwogOrder.Text;
            dsBase.ChildProductCode = txtProductCode.Text.Trim();
            dsBase.IsSWOG = true;

            // Each plugin hook is committed with AcceptChanges on success. On failure,
            // RejectChanges undoes any SwogDataSet edits made since the last commit, the error is
            // logged, and the handler returns before a row is added or the form is cleared.
            try
            {
                dsBase = this.plugin.Before_SWOG_Add(dsBase);
                dsBase.SwogDataSet.AcceptChanges();
            }
            catch (Exception ex)
            {
                dsBase.SwogDataSet.RejectChanges();

                var dsex = new TransactionException(ex);
                new TransactionExceptionLogger().Log(dsex);

                var message = "Unable to complete action.";
                // Only strong transaction exceptions show their own message, HTML-encoded before
                // it is placed in the script. Any other failure shows the generic text.
                if (dsex.StrengthType == TransactionExceptionStrengthType.Strong)
                {
                    message = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(ex.Message, false);
                }

                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "error", "$(document).ready(function(){$.dsNotification('error','" + message + "',15)});", true);
                txtSwogOrder.Focus();

                return;
            }

            // Adds a row only if no row already has this order number, product code and package
            // number. An existing match is left as it is, so repeating the same entry adds nothing
            // and does not update its references.
            GetExistingOrNew(dsBase,
                                dsBase.ChildOrderNumber,
                                dsBase.ChildProductCode,
                                dsBase.CurrentPackage,
                                txtSwogRef1.Text,
                                txtSwogRef2.Text);

            // Commits the new row before After_SWOG_Add, so a failure in that hook rolls back only
            // the hook's own edits and not the added row.
            dsBase.SwogDataSet.AcceptChanges();

            try
            {
                dsBase = this.plugin.After_SWOG_Add(dsBase);
                dsBase.SwogDataSet.AcceptChanges();
            }
            catch (Exception ex)
            {
                dsBase.SwogDataSet.RejectChanges();

                var dsex = new TransactionException(ex);
                new TransactionExceptionLogger().Log(dsex);

                var message = "Unable to complete action.";
                if (dsex.StrengthType == TransactionExceptionStrengthType.Strong)
                {
                    message = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(ex.Message, false);
                }

                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "error", "$(document).ready(function(){$.dsNotification('error','" + message + "',15)});", true);
                txtSwogOrder.Focus();

                return;
            }

            // After both hooks succeed, the inputs are cleared for the next entry and the grid
            // rebinds, which runs odsOperator_Selecting again with the updated data set.
            txtSwogOrder.Text = string.Empty;
            txtProductCode.Text = string.Empty;
            txtSwogRef1.Text = string.Empty;
            txtSwogRef2.Text = string.Empty;
            txtSwogOrder.Focus();
            ItemGridView.DataBind();
        }

        /// <summary>
        /// Looks up SwogTable by its order number, product code and package number key, and creates
        /// a row only when none matches. A new row takes its site, master order, shipment and ship
        /// date from dsBase. The two references are set only when non-empty, so empty ones leave
        /// those columns at their defaults. The row is added to the table, but SwogDataSet is not
        /// committed here.
        /// </summary>
        private SwogDataSet.SwogTableRow GetExistingOrNew(dsBaseClass dsBase, string orderNumber, string productCode, int packageNumber, string swogRef1, string swogRef2)
        {
            var row = dsBase.SwogDataSet.SwogTable.FindByOrderNumberProductCodePackageNumber(orderNumber, productCode, packageNumber);
            if (row == null)
            {
                row = dsBase.SwogDataSet.SwogTable.NewSwogTableRow();
                row.SiteName = dsBase.SiteName;
                row.MasterOrderNumber = dsBase.OrderNumber;
                row.OrderNumber = orderNumber;
                row.ShipmentNumber = dsBase.ShipmentNumber;
                row.ProductCode = productCode;
                row.PackageNumber = packageNumber;
                row.CreatedDateTime = dsBase.ShipDate;

                if (!String.IsNullOrEmpty(swogRef1))
                {
                    row.SwogRef1 = swogRef1;
                }

                if (!String.IsNullOrEmpty(swogRef2))
                {
                    row.SwogRef2 = swogRef2;
                }

                dsBase.SwogDataSet.SwogTable.AddSwogTableRow(row);
            }

            return row;
        }

        /// <summary>
        /// Gives the grid's update method the session SwogDataSet and the current package number as
        /// its data and packageNumber parameters. If that fails, the exception is logged, the
        /// update is cancelled and Feedback shows the failure.
        /// </summary>
        protected void odsOperator_Updating(object sender, ObjectDataSourceMethodEventArgs e)
        {
            try
            {
                var dataset = this.dsBase.SwogDataSet;

                e.InputParameters["data"] = dataset;
                e.InputParameters["packageNumber"] = this.dsBase.CurrentPackage;
            }
            catch (Exception ex)
            {
                new TransactionExceptionLogger().Log(new TransactionException(ex));
                e.Cancel = true;
                this.Feedback.Text = "Update failed";
            }
        }

        /// <summary>
        /// Delete gets only the data set, not the package number. A failure cancels the delete and
        /// is reported the same way as an update.
        /// </summary>
        protected void odsOperator_Deleting(object sender, ObjectDataSourceMethodEventArgs e)
        {
            try
            {
                var dataset = this.dsBase.SwogDataSet;

                e.InputParameters["data"] = dataset;
            }
            catch (Exception ex)
            {
                new TransactionExceptionLogger().Log(new TransactionException(ex));
                e.Cancel = true;
                this.Feedback.Text = "Delete failed";
            }
        }

        /// <summary>
        /// The whole session SwogDataSet is passed with the current package number each time the
        /// grid selects. Unlike update and delete, an exception here is not caught.
        /// </summary>
        protected void odsOperator_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            var filteredDataSet = this.dsBase.SwogDataSet;

            e.InputParameters["data"] = filteredDataSet;
            e.InputParameters["packageNumber"] = this.dsBase.CurrentPackage;
        }

        /// <summary>
        /// Commits the edits made by the data source's update method, so a later RejectChanges in
        /// Add_Click will not undo them.
        /// </summary>
        protected void PackageSwogDataSource_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            this.dsBase.SwogDataSet.AcceptChanges();
        }

        /// <summary>
        /// Commits deletions for the same reason as after an update.
        /// </summary>
        protected void PackageSwogDataSource_Deleted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            this.dsBase.SwogDataSet.AcceptChanges();
        }
    }
}

/*
 * Lets a user keep one bill-of-lading setting per site, covering shipper address source, shipper
 * and consignee reference fields and hazmat contact, and add, edit or delete those settings in a
 * grid. On the first request the page fills the entry drop-downs and the site list and binds the
 * grid from BOLSettingsHelper. Each add, update or delete calls the helper and then rebinds the
 * grid from its current list. Edit mode works through the grid's EditIndex: RowEditing sets it and
 * rebinds, and during that rebind RowDataBound fills the edit row's drop-downs and preselects each
 * row's stored values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Management
{
    /// <summary>
    /// Bill Of Lading functionality.
    /// </summary>
    [ViewableForm("Bill of Lading Settings", "Management/BillOfLadingSetting", true)]
    public class BillOfLadingSetting : BasePage
    {
        /// <summary>
        /// Control fields that ASP.NET wires up by ID from the page markup; the handlers below read
        /// and bind them directly.
        /// </summary>
        protected HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected DropDownList siteList;
        protected RequiredFieldValidator siteListRequired;
        protected DropDownList BOLShipperAddress;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected DropDownList BOLShippersRefFields;
        protected RequiredFieldValidator BOLShippersRefFieldsRequired;
        protected DropDownList BOLConsigneesRefFields;
        protected RequiredFieldValidator BOLConsigneesRefFieldsRequired;
        protected TextBox HazmatContactName;
        protected TextBox HazmatContactPhone;
        protected Button Add;
        protected GridView gridBOLSettings;

        /// <summary>
        /// One instance per page object; only BindSites uses it, to fetch the site list.
        /// </summary>
        private DataServices dataServices = new DataServices();

        #region Protected Events

        /// <summary>
        /// Page_Load method.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs object.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Drop-down items survive postbacks in view state, so they are bound only on the first
            // request; rebinding on every load would also discard the user's selections before
            // Add_Click reads them.
            if (!Page.IsPostBack)
            {
                BOLShipperAddress.DataSource = new string[] { "Site", "Shipment" };
                BOLShipperAddress.DataBind();

                BindReferenceFields(new DropDownList[] { BOLShippersRefFields, BOLConsigneesRefFields });

                BindSites();
                BindBOLSettings();
            }
        }

        /// <summary>
        /// Method to handle a Add operation.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs object</param>
        protected void Add_Click(object sender, EventArgs e)
        {
            // Index 0 is the "-- Select --" placeholder that BindSites inserts, so nothing is
            // saved until a real site is chosen.
            if (siteList.SelectedIndex == 0)
            {
                return;
            }

            string shippersReferenceField;
            // Index 0 is the "- Select -" placeholder from BindReferenceFields; it is stored as an
            // empty string, which BindBOLSettings later shows as "- Select -" again.
            if (BOLShippersRefFields.SelectedIndex == 0)
            {
                shippersReferenceField = string.Empty;
            }
            else
            {
                shippersReferenceField = BOLShippersRefFields.SelectedValue;
            }

            string consigneeReferenceField;
            if (BOLConsigneesRefFields.SelectedIndex == 0)
            {
                consigneeReferenceField = string.Empty;
            }
            else
            {
                consigneeReferenceField = BOLConsigneesRefFields.SelectedValue;
            }

            // The site is stored by its displayed name, because the list binds only DataTextField
            // "SiteName"; that name is also the key used for the duplicate check, for deletes and
            // for updates.
            var settings = new WeltaZo.Plugins.Settings.BillOfLadingSetting()
            {
                ShipperAddress = BOLShipperAddress.Text,
                ShippersReference = shippersReferenceField,
                ConsigneesReference = consigneeReferenceField,
                Site = siteList.SelectedItem.Text,
                HazmatContactName = HazmatContactName.Text,
                HazmatContactPhone = HazmatContactPhone.Text,
            };

            // Only one setting per site is allowed, so an existing one blocks the add. The client
            // script shows the message next to the Add button through the page's jQuery
            // dsFormMessage plugin, and no rebind happens.
            var existingSetting = BOLSettingsHelper.GetSiteBOLSettingsFor(settings.Site);
            if (existingSetting != null)
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "error", "$(document).ready(function(){$.dsFormMessage('error','Setting already exists for: " + settings.Site + "', $('#" + Add.ClientID + "'), 3, 'right');});", true);
                return;
            }

            BOLSettingsHelper.AddSiteBOLSetting(settings);

            // Rebinding from the helper makes the new row appear in the grid.
            BindBOLSettings();
        }

        /// <summary>
        /// Method to bind sites.
        /// </summary>
        protected void BindSites()
        {
            // The list is rebound only when ListSites returns a set with at least one table;
            // otherwise the drop-down keeps whatever items it had.
            DataSet ds = dataServices.ListSites();
            if (ds != null && ds.Tables.Count > 0)
            {
                siteList.DataSource = ds.Tables[0];
                siteList.DataTextField = "SiteName";
                siteList.DataMember = "SiteName";
                siteList.DataBind();
                // The placeholder is inserted after DataBind, because DataBind replaces the item
                // collection. This keeps the placeholder at index 0, which Add_Click depends on.
                siteList.Items.Insert(0, "-- Select --");
            }
        }

        /// <summary>
        /// Bind the BOL Settings into the grid
        /// </summary>
        protected void BindBOLSettings()
        {
            // Each call reads a fresh list, and empty fields are replaced with display text before
            // binding. RowDataBound later reads these same texts back from the row labels. For
            // example, an empty ConsigneesReference is shown as "- Select -", which matches the
            // placeholder item's value, so the edit drop-down opens on the placeholder.
            var list = BOLSettingsHelper.GetBOLSettings();

            // If the ShipperAddress is Null or Empty populate with "Site".
            foreach (var bolSetting in list)
            {
                if (string.IsNullOrEmpty(bolSetting.ShipperAddress))
                {
                    bolSetting.ShipperAddress = "Site";
                }

                if (string.IsNullOrEmpty(bolSetting.ConsigneesReference))
                {
                    bolSetting.ConsigneesReference = "- Select -";
                }

                if (string.IsNullOrEmpty(bolSetting.ShippersReference))
                {
                    bolSetting.ShippersReference = "- Select -";
                }
            }

            gridBOLSettings.DataSource = list;
            gridBOLSettings.DataBind();
        }

        /// <summary>
        /// Handle generating the Delete Tooltip
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">GridViewRowEventArgs object.</param>
        protected void gridBOLSettings_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // The site name is taken from the row's first cell, the same cell RowDeleting and
            // RowUpdating use to identify the setting.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Button deleteItem = e.Row.FindControl("DeleteItem") as Button;
                if (deleteItem != null)
                {
                    string siteName = e.Row.Cells[0].Text;
                    deleteItem.ToolTip = "Delete setting for " + siteName;
                }
            }

            // Only the row being edited gets its drop-downs filled. Its current values come from
            // the labels bound in the same row, so they are the display-adjusted values from
            // BindBOLSettings.
            if (e.Row.RowType == DataControlRowType.DataRow && e.Row.RowIndex == gridBOLSettings.EditIndex)
            {
                string shipperAddress       = (e.Row.Cells[1].FindControl("ShipperAddressValue") as Label).Text;
                string shipperRefValue      = (e.Row.Cells[2].FindControl("ShippersReferenceValue") as Label).Text;
                string consigneeRefValue    = (e.Row.Cells[3].FindControl("ConsigneesReferenceValue") as Label).Text;

                DropDownList shipperAddressList = e.Row.Cells[1].FindControl("ShipperAddressFields") as DropDownList;
                DropDownList shipperReferenceList = e.Row.Cells[2].FindControl("ShippersReferenceFields") as DropDownList;
                DropDownList consigneeReferenceList = e.Row.Cells[3].FindControl("ConsigneesReferenceFields") as DropDownList;

                // Bind the ListItems to the ShippersReferenceFields and ConsigneesReferenceFields

                BindReferenceFields( new DropDownList[] { shipperReferenceList, consigneeReferenceList } );

                // Unlike the reference lists, the shipper address list has no placeholder, so
                // index 0 is "Site".
                shipperAddressList.DataSource = new string[] { "Site", "Shipment" };
                shipperAddressList.DataBind();

                // Set the SelectedItem to the ShipperReference from the BOL Setting.
                AppHelper.SetListSelectionByValue(shipperAddressList, shipperAddress);
                // Values are matched against item values; for the reference lists, item text and
                // value are the same field name.
                AppHelper.SetListSelectionByValue(shipperReferenceList, shipperRefValue);
                AppHelper.SetListSelectionByValue(consigneeReferenceList, consigneeRefValue);

            }
        }

        /// <summary>
        /// Convenience method to bind reference fields lists.
        /// </summary>
        protected void BindReferenceFields( params DropDownList[] lists )
        {
            // Clearing first prevents items from piling up if the same list is filled again. The
            // placeholder goes at index 0 with text and value both "- Select -", the index the
            // handlers treat as "no reference".
            foreach( var datasource in lists )
            {
                datasource.Items.Clear();
                datasource.Items.AddRange(AvailableReferenceFields());
                datasource.Items.Insert(0, "- Select -");
            }
        }

        /// <summary>
        /// Get the available reference fields.
        /// </summary>
        /// <returns></returns>
        protected ListItem[] AvailableReferenceFields()
        {
            // The display text and the value are the same field name in every item.
            var listItems = new List<ListItem>() {
                new ListItem("OrderNumber",                 "OrderNumber"),                 
                new ListItem("FromReference",               "FromReference"),
                new ListItem("InternalShipmentNumber",      "InternalShipmentNumber"),
                new ListItem("ProductCode",                 "ProductCode"),
                new ListItem("ReferenceS1",                 "ReferenceS1"),
                new ListItem("ReferenceS2",                 "ReferenceS2"),
                new ListItem("ReferenceS3",                 "ReferenceS3"),
                new ListItem("ReferenceS4",                 "ReferenceS4"),
                new ListItem("ShipmentNumber",              "ShipmentNumber"),
                new ListItem("ShipToCustomer",              "ShipToCustomer"),
                new ListItem("ShipToReference",             "ShipToReference"),
                new ListItem("PackageNumber",               "PackageNumber"),
                new ListItem("Packer",                      "Packer"),
                new ListItem("Picker",                      "Picker"),
                new ListItem("ReferenceP1",                 "ReferenceP1"),
                new ListItem("ReferenceP2",                 "ReferenceP2"),
                new ListItem("Shipper",                     "Shipper")
            };

            // Items are sorted by text, so for example "FromReference" comes before
            // "InternalShipmentNumber" and "OrderNumber", whatever their order in the list above.
            return listItems.OrderBy(x => x.Text).ToArray();
        }

        /// <summary>
        /// Event to handle the Editing Row Operation.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">GridViewEditEventArgs object.</param>
        protected void gridBOLSettings_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex before rebinding makes the grid render this row with its edit
            // template, and that row is the one RowDataBound fills.
            gridBOLSettings.EditIndex = e.NewEditIndex;
            BindBOLSettings();
        }

        /// <summary>
        /// Event to handle the Delete Operation.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">GridViewDeleteEventArgs object.</param>
        protected void gridBOLSettings_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The setting is found by the site name shown in the row's first cell.
            BOLSettingsHelper.DeleteSiteBOLSetting(gridBOLSettings.Rows[e.RowIndex].Cells[0].Text);
            BindBOLSettings();
        }

        /// <summary>
        /// Event to handle the Updating Operation.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">GridViewUpdateEventArgs object.</param>
        protected void gridBOLSettings_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            GridViewRow row = gridBOLSettings.Rows[e.RowIndex];
            string site = row.Cells[0].Text;

            var shipperAddressFields = row.Cells[1].FindControl("ShipperAddressFields") as DropDownList;
            string shipperAddress;
            // "<= 0" covers both index 0 and -1 (nothing selected). Index 0 of this list is
            // "Site", so either case stores "Site".
            if (shipperAddressFields.SelectedIndex <= 0)
            {
                shipperAddress = "Site";
            }
            else
            {
                shipperAddress = shipperAddressFields.SelectedValue;
            }

            var shippersReferenceFields = row.Cells[1].FindControl("ShippersReferenceFields") as DropDownList;
            string shippersReference;
            // Placeholder or no selection stores an empty reference, the same rule Add_Click
            // applies.
            if (shippersReferenceFields.SelectedIndex <= 0)
            {
                shippersReference = string.Empty;
            }
            else
            {
                shippersReference = shippersReferenceFields.SelectedValue;
            }

            var consigneesReferenceFields = row.Cells[2].FindControl("ConsigneesReferenceFields") as DropDownList;
            string consigneeReference;
            if (consigneesReferenceFields.SelectedIndex <= 0)
            {
                consigneeReference = string.Empty;
            }
            else
            {
                consigneeReference = consigneesReferenceFields.SelectedValue;
            }

            string hazmatContactName = (row.Cells[3].FindControl("HazmatContactName") as TextBox).Text;
            string hazmatContactPhone = (row.Cells[4].FindControl("HazmatContactPhone") as TextBox).Text;

            // The whole setting is replaced, keyed by site, with the values from the edit row.
            BOLSettingsHelper.UpdateSiteBOLSetting(new WeltaZo.Plugins.Settings.BillOfLadingSetting()
                    {
                        Site = site,
                        ShipperAddress = shipperAddress,
                        ShippersReference = shippersReference,
                        ConsigneesReference = consigneeReference,
                        HazmatContactName = hazmatContactName,
                        HazmatContactPhone = hazmatContactPhone
                    });

            // Resetting EditIndex to -1 leaves edit mode, and the rebind shows the saved values.
            gridBOLSettings.EditIndex = -1;
            BindBOLSettings();
        }

        /// <summary>
        /// Event to handle the Canceling of the Edit Operation.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">GridViewCancelEditEventArgs object.</param>
        protected void gridBOLSettings_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // Edits are discarded without saving; the grid simply rebinds in read-only mode.
            gridBOLSettings.EditIndex = -1;            
            BindBOLSettings();
        }

        #endregion Protected Events
    }
}

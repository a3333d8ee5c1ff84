/*
 * Lets the user view and edit the bill-of-lading freight details of a dsBaseClass object kept in
 * Session under "dsBase". On first load it fills the header controls from FreightDetails, binds
 * empty grids and registers client scripts for special services that are selected or
 * carrier-supplied. On every load it refills the dropdowns of global BOL items and freight units.
 * Save reads repeated posted fields through FormValues, rebuilds units and items, and copies the
 * header back. It then resets the freight options and has FreightShippingNotesEvaluator add or
 * remove error notes. The summed weight decides which close script runs.
 */
namespace WeltaZo.Web
{
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using WeltaZo.Plugins.dsBaseClass;
    using WeltaZo.Plugins.Helpers;
    using WeltaZo.Web.Components;
    using WeltaZo.Web.Core;
    using WeltaZo.Web.Support;
    using System.Text.RegularExpressions;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;

    /// <summary>
    /// Bill of lading details for an order.
    /// </summary>
    public class BillOfLadingDetails : SidePanelBasePage
    {
        /// <summary>
        /// ASP.NET wires these protected fields to the markup controls with matching IDs, so an ID
        /// changed in only one place leaves the field null.
        /// </summary>
        protected HtmlForm Form1;
        protected GridView FreightUnitsGrid;
        protected DropDownList SelectedFreightUnit;
        protected Button BtnAddFreightUnit;
        protected GridView FreightItemsGrid;
        protected DropDownList SelectedFreightItem;
        protected Button AddFreightItem;
        protected TextBox BillOfLadingNumber;
        protected DropDownList FreightTerms;
        protected TextBox TotalHandlingUnits;
        protected TextBox TotalHandlingUnitsUOM;
        protected TextBox AdditionalWeight;
        protected TextBox HazmatContact;
        protected TextBox HazmatPhone;
        protected TextBox ShipperReference;
        protected TextBox ConsigneeReference;
        protected TextBox DeliveryInstructions;
        protected Button CancelButton;
        protected Button SaveAndCloseButton;
        protected Label SiteName;

        /// <summary>
        /// Created for each request; only BindAvailableItems uses it, to fetch the site's global
        /// BOL rows.
        /// </summary>
        private Shipping shipping = new Shipping();

        /// <summary>
        /// Recomputed on every request, postbacks included, and stored before base PreInit runs, so
        /// the flag is already in Session for the rest of the page lifecycle.
        /// </summary>
        protected override void OnPreInit(EventArgs e)
        {
            this.Session["HideFreightUnits"] = this.HideFreightUnits();
            base.OnPreInit(e);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Browser autocomplete is turned off for the whole form only when the application
            // setting matches bool.TrueString ("True"); otherwise the form is left as the markup
            // defines it.
            if (SettingsHelper.ApplicationSettingEquals("DisableShipmentPageBrowserAutocomplete", bool.TrueString))
            {
                this.Form1.Attributes.Add("autocomplete", "off");
            }
        }

        /// <summary>
        /// The page load event.
        /// </summary>
        /// <param name="sender">Object invoking the event.</param>
        /// <param name="e">Event arguments.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These bindings run only on the first request; on a postback the controls keep their
            // posted values, and rebinding the header would overwrite the user's edits before Save
            // reads them.
            if (!this.Page.IsPostBack)
            {
                this.BindHeader();
                this.BindGrid();
                this.BindSpecialServiceShortcuts();
            }

            // The site label and the two lookup dropdowns are rebuilt on every request, including
            // postbacks; BindAvailableItems clears the lists first, so items are not duplicated.
            this.SiteName.Text = Util.FormMessage(this.CurrentSiteName);

            this.BindAvailableItems();

            // Also refreshed on every request, so a changed shipping setting is picked up without
            // a new session.
            this.SetFreightUnitIdMode();
        }

        private void BindHeader()
        {
            // A missing session object throws, and outside the Save path nothing catches the
            // exception, so the page request fails.
            var dsBase = this.Session["dsBase"] as dsBaseClass;
            if (dsBase == null)
            {
                throw new ArgumentNullException("dsBase");
            }

            this.BillOfLadingNumber.Text = dsBase.FreightDetails.BOLNumber;
            if (string.IsNullOrWhiteSpace(this.BillOfLadingNumber.Text))
            {
                // The fallback takes the name of a dsBase field from the DefaultBOLNumber shipping
                // setting; for example, a setting of "OrderNumber" fills the box with
                // dsBase.OrderNumber, and an empty or unknown setting gives an empty box.
                this.BillOfLadingNumber.Text = ResolveReference(dsBase, (string)SettingsHelper.GetShippingSetting("DefaultBOLNumber"));
            }

            // The dropdown's item values must be the FreightTerms enum member names, because Save
            // turns the selection back into the enum with Enum.Parse.
            this.FreightTerms.SelectedValue = dsBase.FreightDetails.FreightTerms.ToString();
            this.DeliveryInstructions.Text = dsBase.FreightDetails.DeliveryInstructions ?? string.Empty;
            this.HazmatContact.Text = dsBase.FreightDetails.HazmatContact ?? string.Empty;
            this.HazmatPhone.Text = dsBase.FreightDetails.HazmatPhone ?? string.Empty;
            this.TotalHandlingUnits.Text = dsBase.FreightDetails.TotalHandlingUnits.ToString();
            this.TotalHandlingUnitsUOM.Text = dsBase.FreightDetails.TotalHandlingUnitsUOM ?? string.Empty;
            this.AdditionalWeight.Text = dsBase.FreightDetails.AdditionalWeight.ToString();
            this.ShipperReference.Text = dsBase.FreightDetails.ShipperReference ?? string.Empty;
            this.ConsigneeReference.Text = dsBase.FreightDetails.ConsigneeReference ?? string.Empty;

            // The carrier comparison ignores case, so "upg" also matches; the script calls the
            // client function RequireShipmentLevelHandlingUnits once the document is ready.
            if (string.Compare(dsBase.CarrierAbbrev, "UPG", true) == 0)
            {
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "UpgHeader", "$(document).ready(function() {RequireShipmentLevelHandlingUnits(); });", true);
            }
        }

        /// <summary>
        /// Returns false for carrier FXF (any case) whatever the setting says; otherwise returns
        /// true only when the setting matches "True". With no dsBase in Session, the setting alone
        /// decides.
        /// </summary>
        private bool HideFreightUnits()
        {
            var dsBase = this.Session["dsBase"] as dsBaseClass;
            if (dsBase != null && string.Compare(dsBase.CarrierAbbrev, "FXF", true) == 0)
            {
                return false;
            }

            if (SettingsHelper.ShippingSettingEquals("HideFreightUnitsUnlessCarrierRequired", bool.TrueString))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set the state of which Freight Unit Id dropdown list is available
        /// </summary>
        private void SetFreightUnitIdMode()
        {
            // Stores the setting's text form in Session; it is refreshed on each call from
            // Page_Load.
            this.Session["FreightUnitIdMode"] = SettingsHelper.GetShippingSetting("FreightUnitIdMode").ToString();
        }

        /// <summary>
        /// Bind an empty dataset to the grid.
        /// </summary>
        private void BindGrid()
        {
            // Binding empty arrays makes the grids render with no server rows; the row values Save
            // uses come from posted form fields, not from these grids.
            this.FreightUnitsGrid.DataSource = new object[] { };
            this.FreightUnitsGrid.DataBind();
            this.FreightItemsGrid.DataSource = new object[] { };
            this.FreightItemsGrid.DataBind();
        }

        /// <summary>
        /// Works in two passes: first it replays the client status of options already set on
        /// FreightOptions, then it disables and binds the checkboxes for services present in
        /// SpecialServicesTable.
        /// </summary>
        private void BindSpecialServiceShortcuts()
        {
            var dsBase = this.Session["dsBase"] as dsBaseClass;
            if (dsBase == null)
            {
                throw new ArgumentNullException("dsBase");
            }

            // call javascript if check box already checked
            var properties = typeof(FreightOptions).GetProperties();
            foreach (var propertyInfo in properties)
            {
                if ((bool)propertyInfo.GetValue(dsBase.FreightDetails.FreightOptions))
                {
                    var descAttrs = propertyInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);
                    if (descAttrs != null)
                    {
                        var attr = descAttrs.FirstOrDefault();
                        if (attr != null)
                        {
                            string attributeDesciption = (attr as DescriptionAttribute).Description;

                            // ClientScriptManager ignores a second block with the same type and
                            // key, so if the second pass registers the same description key,
                            // BindSpecialServiceStatus is still emitted only once for that
                            // service.
                            this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), attributeDesciption, this.GetSpecialServiceScript(attributeDesciption), true);
                        }
                    }
                }
            }

            // disable checkboxes for available special services
            foreach (var formSpecialService in SpecialServiceHelper.GetFreightServiceOptionsMap())
            {
                // Each map entry pairs a form checkbox key with a list of special-service names;
                // the checkbox is disabled when any table row's SpecialServiceName is in that
                // list, compared without regard to case.
                if (dsBase.SpecialServicesDataSet.SpecialServicesTable.Any(a => formSpecialService.Value.Contains(a.SpecialServiceName, StringComparer.InvariantCultureIgnoreCase)))
                {
                    // The "Disable" prefix keeps this block's key apart from the status block
                    // registered next under the bare key.
                    this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "Disable" + formSpecialService.Key, this.DisableCheckboxScript(formSpecialService.Key), true);
                    this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), formSpecialService.Key, this.GetSpecialServiceScript(formSpecialService.Key), true);
                }
            }
        }

        /// <summary>
        /// Builds a document-ready call to the client function BindSpecialServiceStatus, with the
        /// checkbox key as its single-quoted string argument.
        /// </summary>
        private string GetSpecialServiceScript(string formSpecialService)
        {
            return "$(document).ready(function() {BindSpecialServiceStatus('" + formSpecialService + "'); });";
        }

        /// <summary>
        /// Same pattern as GetSpecialServiceScript, but calls the client function DisableCheckBox.
        /// </summary>
        private string DisableCheckboxScript(string formSpecialService)
        {
            return "$(document).ready(function() {DisableCheckBox('" + formSpecialService + "'); });";
        }

        /// <summary>
        /// Bind the site's global BOL items to the popup.
        /// </summary>
        private void BindAvailableItems()
        {
            // Only the first table of the returned DataSet is read; when it is missing or empty,
            // the item dropdown holds just the "--New--" entry.
            var ds = this.shipping.GetAllGlobalBOL(this.CurrentSiteName);

            this.SelectedFreightItem.Items.Clear();
            // "--New--" carries an empty value, so choosing it selects no stored item; stored
            // items show GBOLItemLookupID and carry GlobalBOLID as their value.
            this.SelectedFreightItem.Items.Add(new ListItem("--New--", string.Empty));
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int index = 0; index < ds.Tables[0].Rows.Count; index++)
                {
                    this.SelectedFreightItem.Items.Add(new ListItem(ds.Tables[0].Rows[index]["GBOLItemLookupID"].ToString(), ds.Tables[0].Rows[index]["GlobalBOLID"].ToString()));
                }
            }

            // Freight units use UnitId as both the text and the value of each list item.
            var senderUnitIdList = new DataServices().ListFreightUnits(this.CurrentSiteName);

            this.SelectedFreightUnit.Items.Clear();
            this.SelectedFreightUnit.Items.Add(new ListItem("--New--", string.Empty));
            foreach (var senderUnit in senderUnitIdList)
            {
                this.SelectedFreightUnit.Items.Add(new ListItem(senderUnit.UnitId, senderUnit.UnitId));
            }
        }

        protected void FreightItemsGrid_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Only the header row is changed. When both "Handling Units" and "Handling Units Type"
            // headers exist, the first spans two columns and the second is removed, so one caption
            // sits over both data columns; Sub Units is handled the same way.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                TableCell handlingCell = this.FindHeaderCell(e.Row.Cells, "Handling Units");
                TableCell handlingCellType = this.FindHeaderCell(e.Row.Cells, "Handling Units Type");
                if (handlingCell != null && handlingCellType != null)
                {
                    handlingCell.ColumnSpan = 2;
                    e.Row.Cells.Remove(handlingCellType);
                }

                TableCell subUnitsCell = this.FindHeaderCell(e.Row.Cells, "Sub Units");
                TableCell subUnitsCellType = this.FindHeaderCell(e.Row.Cells, "Sub Units Type");
                if (subUnitsCell != null && subUnitsCellType != null)
                {
                    subUnitsCell.ColumnSpan = 2;
                    e.Row.Cells.Remove(subUnitsCellType);
                }
            }
        }

        /// <summary>
        /// Returns the first cell whose Text equals headerText ignoring case, or null. Cells whose
        /// caption comes from a template have empty Text and never match.
        /// </summary>
        protected TableCell FindHeaderCell(TableCellCollection cells, string headerText)
        {
            foreach (TableCell cell in cells)
            {
                if (string.Compare(cell.Text, headerText, true) == 0)
                {
                    return cell;
                }
            }
            
            return null;
        }
        /// <summary>
        /// Copies the bound item's FreightClass value into the row's FreightClass dropdown; the row
        /// must hold a DropDownList with that ID whose items include the value.
        /// </summary>
        protected void FreightItemsGrid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            var fcValue = DataBinder.Eval(e.Row.DataItem, "FreightClass");
            if (fcValue != null)
            {
                ((DropDownList)e.Row.FindControl("FreightClass")).SelectedValue = fcValue.ToString();
            }
        }

        /// <summary>
        /// Save and close button event is fired.
        /// </summary>
        /// <param name="sender">Object invoking the event.</param>
        /// <param name="e">Event arguments.</param>
        protected void SaveAndCloseButton_Click(object sender, EventArgs e)
        {
            // Any failure inside Save is logged, including a missing dsBase or an unparsable
            // freight term, and the client's ChangeFailed function is called instead of a close
            // script.
            try
            {
                decimal weight = this.Save();
                // A positive total is passed to SaveAndClose using the "0.##" format, so 40
                // becomes "40" and 12.5 becomes "12.5"; a total of zero or less only closes the
                // window.
                if (weight > 0)
                {
                    this.ClientScript.RegisterClientScriptBlock(typeof(Page), "closePage", string.Format("SaveAndClose({0:0.##},true);", weight), true);
                }
                else
                {
                    this.ClientScript.RegisterClientScriptBlock(typeof(Page), "closePage", "CloseWindow();", true);
                }
            }
            catch (Exception ex)
            {
                new TransactionExceptionLogger().Log(new TransactionException(ex));
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "ChangeFailed", "$(document).ready(function() {ChangeFailed();});", true);
            }
        }

        /// <summary>
        /// Save the user's input to the session.
        /// </summary>
        protected decimal Save()
        {
            // Returns the sum of every posted unit weight, the weights of the freight items that
            // are kept, and AdditionalWeight. For example, units of 100 and 50, one kept item of
            // 30 and an additional 5 give 185.
            var dsBase = this.Session["dsBase"] as dsBaseClass;
            if (dsBase == null)
            {
                throw new ArgumentNullException("dsBase");
            }

            decimal totalWeight = 0;

            //
            // Process freight units
            //
            var unitReference1Field = new FormValues(this.Request, "UnitReference1");
            var unitReference2Field = new FormValues(this.Request, "UnitReference2");
            var unitIdField = new FormValues(this.Request, "UnitId");
            var unitTypeField = new FormValues(this.Request, "UnitType");
            var unitLengthField = new FormValues(this.Request, "UnitLength");
            var unitWidthField = new FormValues(this.Request, "UnitWidth");
            var unitHeightField = new FormValues(this.Request, "UnitHeight");
            var unitDimUOMField = new FormValues(this.Request, "UnitDimUOM");
            var unitWeightField = new FormValues(this.Request, "UnitWeight");
            var unitWeightUOMField = new FormValues(this.Request, "UnitWeightUOM");

            var freightUnits = new List<FreightUnit>();
            // UnitId decides the number of units; a shorter field yields an empty string at the
            // missing indexes. Unlike freight items, every posted unit row is kept.
            for (int index = 0; index < unitIdField.Length; index++)
            {
                var freightUnit = new FreightUnit
                {
                    UnitId = unitIdField.GetValue(index),
                    UnitUOM = unitTypeField.GetValue(index),
                    DimLength = StringsAndNumbers.GetDecimalOrZero(unitLengthField.GetValue(index)),
                    DimHeight = StringsAndNumbers.GetDecimalOrZero(unitHeightField.GetValue(index)),
                    DimWidth = StringsAndNumbers.GetDecimalOrZero(unitWidthField.GetValue(index)),
                    DimUOM = unitDimUOMField.GetValue(index),
                    WeightUOM = unitWeightUOMField.GetValue(index),
                    Ref1 = unitReference1Field.GetValue(index),
                    Ref2 = unitReference2Field.GetValue(index),
                    Weight = StringsAndNumbers.GetDecimalOrZero(unitWeightField.GetValue(index))
                };

                totalWeight += freightUnit.Weight;
                freightUnits.Add(freightUnit);
            }

            // Units are replaced as a whole rather than merged, so a unit left out of the post is
            // dropped from the session object.
            dsBase.FreightDetails.ClearFreightUnits();
            dsBase.FreightDetails.AddFreightUnits(freightUnits);

            //
            // Process the freight items
            //
            var fii = new FormValues(this.Request, "ItemID");
            var nmfc = new FormValues(this.Request, "NMFC");
            var freightClass = new FormValues(this.Request, "FreightClass");
            var weight = new FormValues(this.Request, "Weight");
            var handlingUnits = new FormValues(this.Request, "HandlingUnits");
            var handlingUnitsType = new FormValues(this.Request, "HandlingUnitsType");
            var subUnits = new FormValues(this.Request, "SubUnits");
            var subUnitsType = new FormValues(this.Request, "SubUnitsType");
            var fDescription = new FormValues(this.Request, "Description");
            var itemRef = new FormValues(this.Request, "ItemReference");
            var hazmat = new FormValues(this.Request, "HazardousFlagValue");
            var selectedUnitId = new FormValues(this.Request, "SelectedUnitId");

            //
            // Process the shipment details
            //
            dsBase.FreightDetails.BOLNumber = this.BillOfLadingNumber.Text;
            dsBase.FreightDetails.FreightTerms = (FreightTerms)Enum.Parse(typeof(FreightTerms), this.FreightTerms.SelectedValue);
            dsBase.FreightDetails.DeliveryInstructions = this.DeliveryInstructions.Text;
            dsBase.FreightDetails.HazmatContact = this.HazmatContact.Text;
            dsBase.FreightDetails.HazmatPhone = this.HazmatPhone.Text;
            dsBase.FreightDetails.TotalHandlingUnits = StringsAndNumbers.GetNumberOrZero(this.TotalHandlingUnits.Text);
            dsBase.FreightDetails.TotalHandlingUnitsUOM = this.TotalHandlingUnitsUOM.Text;
            dsBase.FreightDetails.AdditionalWeight = StringsAndNumbers.GetDecimalOrZero(this.AdditionalWeight.Text);
            dsBase.FreightDetails.ShipperReference = this.ShipperReference.Text;
            dsBase.FreightDetails.ConsigneeReference = this.ConsigneeReference.Text;

            var newFreightItems = new List<FreightItem>();
            for (int index = 0; index < fii.Length; index++)
            {
                var freightItem = new FreightItem
                {
                    ItemId = fii.GetValue(index),
                    DescriptionOfGoods = fDescription.GetValue(index),
                    FreightClass = freightClass.GetValue(index),
                    HandlingUnits = StringsAndNumbers.GetNumberOrZero(handlingUnits.GetValue(index)),
                    IsHazmat = StringsAndNumbers.GetIndicator(hazmat.GetValue(index)),
                    ItemReference = itemRef.GetValue(index),
                    NmfcItem = nmfc.GetValue(index),
                    SubUnits = StringsAndNumbers.GetNumberOrZero(subUnits.GetValue(index)),
                    SubUnitsUOM = subUnitsType.GetValue(index),
                    Weight = StringsAndNumbers.GetDecimalOrZero(weight.GetValue(index)),
                    HandlingUnitsUOM = handlingUnitsType.GetValue(index),
                    UnitID = selectedUnitId.GetValue(index)
                };

                // Blank grid rows are dropped here, and their weight never reaches the total.
                if (HasData(freightItem))
                {
                    totalWeight += freightItem.Weight;
                    newFreightItems.Add(freightItem);
                }
            }
            // AdditionalWeight was just set from the text box above, so the total uses the value
            // posted in this request.
            totalWeight += dsBase.FreightDetails.AdditionalWeight;    
            dsBase.FreightDetails.ClearFreightItems();
            dsBase.FreightDetails.AddFreightItems(newFreightItems);

            // Runs after the freight details are updated, because the notes evaluation reads the
            // freight options it has just set.
            this.SetSpecialServicesbyStatus(dsBase);

            // store the new data set.

            this.Session["dsBase"] = dsBase;
            return totalWeight;
        }
        /// <summary>
        /// A row counts as data when it has a non-blank description, item id, item reference or
        /// NMFC, or positive handling units, sub units or weight. A row with only a freight class,
        /// a UOM, a hazmat flag or a unit id is dropped.
        /// </summary>
        private static bool HasData(FreightItem item)
        {
            if (!string.IsNullOrWhiteSpace(item.DescriptionOfGoods))
            {
                return true;
            }

            if (item.HandlingUnits > 0)
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(item.ItemId))
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(item.ItemReference))
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(item.NmfcItem))
            {
                return true;
            }

            if (item.SubUnits > 0)
            {
                return true;
            }

            if (item.Weight > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each option is read from the posted field named like the property; an unchecked checkbox
        /// posts nothing and so reads as false. The notes are then rebuilt from the new option
        /// values.
        /// </summary>
        private void SetSpecialServicesbyStatus(dsBaseClass dsBase)
        {
            dsBase.FreightDetails.FreightOptions.ResidentialDelivery = this.GetSpecialServiceCheckedStatus("ResidentialDelivery");
            dsBase.FreightDetails.FreightOptions.SaturdayDelivery = this.GetSpecialServiceCheckedStatus("SaturdayDelivery");
            dsBase.FreightDetails.FreightOptions.InsideDelivery = this.GetSpecialServiceCheckedStatus("InsideDelivery");
            dsBase.FreightDetails.FreightOptions.LiftgateServiceDelivery = this.GetSpecialServiceCheckedStatus("LiftgateServiceDelivery");
            dsBase.FreightDetails.FreightOptions.LimitedAccessDelivery = this.GetSpecialServiceCheckedStatus("LimitedAccessDelivery");
            dsBase.FreightDetails.FreightOptions.HolidayDelivery = this.GetSpecialServiceCheckedStatus("HolidayDelivery");
            dsBase.FreightDetails.FreightOptions.WeekendDelivery = this.GetSpecialServiceCheckedStatus("WeekendDelivery");
            dsBase.FreightDetails.FreightOptions.SortingAndSegregating = this.GetSpecialServiceCheckedStatus("SortingAndSegregating");
            dsBase.FreightDetails.FreightOptions.AppointmentDelivery = this.GetSpecialServiceCheckedStatus("AppointmentDelivery");
            dsBase.FreightDetails.FreightOptions.CallBeforeDelivery = this.GetSpecialServiceCheckedStatus("CallBeforeDelivery");
            dsBase.FreightDetails.FreightOptions.ExtremeLength = this.GetSpecialServiceCheckedStatus("ExtremeLength");

            FreightShippingNotesEvaluator.EvaluateShippingNotes(dsBase);
        }

        /// <summary>
        /// The Form indexer joins repeated values with commas, so this split returns one entry per
        /// value, though a comma inside a value also splits. An absent field yields one empty
        /// string, not an empty array.
        /// </summary>
        private string[] GetFieldValues(string fieldName)
        {
            var field = this.Request.Form[fieldName];
            if (field == null)
            {
                return new string[] { string.Empty };
            }

            return field.Split(',');
        }

        /// <summary>
        /// True for "on" (what a browser posts for a checkbox with no value attribute), "true" or
        /// "checked", ignoring case; a missing field is null and matches none of them.
        /// </summary>
        private bool GetSpecialServiceCheckedStatus(string fieldName)
        {
            var field = this.Request.Form[fieldName];
            return
                string.Compare(field, "on", true) == 0 ||
                string.Compare(field, "true", true) == 0 ||
                string.Compare(field, "checked", true) == 0;
        }

        /// <summary>
        /// Resolves the reference field for one used to 
        /// populate the BOL Number.
        /// </summary>
        /// <param name="dsBase">
        /// The dsBase instance.
        /// </param>
        /// <param name="referenceField">
        /// The reference field identifier.
        /// </param>
        /// <returns>
        /// The default BOL Number.
        /// </returns>
        private static string ResolveReference(dsBaseClass dsBase, string referenceField)
        {
            // Both guards return an empty string. The switch itself is case-sensitive, so
            // "ordernumber" finds no match and also gives an empty string.
            if (dsBase == null)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(referenceField))
            {
                return string.Empty;
            }

            switch (referenceField)
            {
                case "OrderNumber":
                    return dsBase.OrderNumber;
                case "ShipmentNumber":
                    return dsBase.ShipmentNumber;
                case "PackageNumber":
                    // CurrentPackage is turned into text with ToString, unlike the other cases,
                    // which return string fields directly.
                    return dsBase.CurrentPackage.ToString();
                case "ShipToReference":
                    return dsBase.ShipToReference;
                case "FromReference":
                    return dsBase.ShipToReference;
                case "Shipper":
                    return dsBase.Shipper;
                case "ReferenceS1":
                    return dsBase.ReferenceS1;
                case "ReferenceS2":
                    return dsBase.ReferenceS2;
                case "ReferenceS3":
                    return dsBase.ReferenceS3;
                case "ReferenceS4":
                    return dsBase.ReferenceS4;
                case "ReferenceP1":
                    return dsBase.ReferenceP1;
                case "ReferenceP2":
                    return dsBase.ReferenceP2;
                case "ReferenceP3":
                    return dsBase.ReferenceP3;
                case "ReferenceP4":
                    return dsBase.ReferenceP4;
                case "ReferenceP5":
                    return dsBase.ReferenceP5;
                case "ReferenceP6":
                    return dsBase.ReferenceP6;
                case "ReferenceP7":
                    return dsBase.ReferenceP7;
                case "ReferenceP8":
                    return dsBase.ReferenceP8;
                case "InternalShipmentNumber":
                    return dsBase.InternalShipmentNumber;
                case "ShipToCustomer":
                    return dsBase.ShipToCustomer;
                case "ProductCode":
                    return dsBase.ProductCode;
                case "Packer":
                    return dsBase.Packer;
                case "Picker":
                    return dsBase.Picker;
            }

            return string.Empty;
        }

        protected void FreighUnitsGrid_RowCreated(object sender, GridViewRowEventArgs e)
        {

        }

        protected void FreighUnitsGrid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        protected void FreighUnitsGrid_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

        }
    }

    /// <summary>
    /// Wraps Request.Form.GetValues so that a missing field acts as an empty list and out-of-range
    /// reads return an empty string, which lets fields of different lengths be read by one shared
    /// index.
    /// </summary>
    public class FormValues
    {
        private string[] values;

        public FormValues(System.Web.HttpRequest request, string name)
        {
            var values = request.Form.GetValues(name);
            if (values == null)
            {
                // A field that was not posted gets an empty array, so Length is 0 and every
                // GetValue call returns an empty string.
                this.values = new string[] { };
                return;
            }

            this.values = values;
        }

        public string GetValue(int index)
        {
            // Indexes at or past the end return an empty string; for example, with two posted
            // values, GetValue(2) returns "".
            if (index >= this.values.Length)
            {
                return string.Empty;
            }

            return this.values[index];
        }

        public int Length
        {
            get { return this.values.Length; }
        }
    }

    /// <summary>
    /// Holds only static members; the private constructor prevents instances.
    /// </summary>
    public sealed class FreightShippingNotesEvaluator
    {
        static FreightShippingNotesEvaluator()
        {
        }

        private FreightShippingNotesEvaluator()
        {
        }

        /// <summary>
        /// When RequestedService is empty, nothing changes and existing notes stay. Otherwise, for
        /// each option with a DescriptionAttribute: if it is selected and no available row's
        /// SpecialServiceName is in the map's list for that description, an error note is added; in
        /// every other case any matching note is removed. The map lookup runs only for selected
        /// options with at least one available row, and then the description must be a map key.
        /// </summary>
        public static void EvaluateShippingNotes(dsBaseClass dsBase)
        {
            if (!string.IsNullOrEmpty(dsBase.RequestedService))
            {
                SpecialServiceHelper specialServiceHelper = new SpecialServiceHelper();

                var dataTable = specialServiceHelper.GetAvailableSpecialServices(dsBase.SiteName, dsBase.RequestedService);

                if (dataTable != null)
                {
                    var map = SpecialServiceHelper.GetFreightServiceOptionsMap();

                    var properties = typeof(FreightOptions).GetProperties();
                    foreach (var propertyInfo in properties)
                    {
                        var descAttrs = propertyInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);
                        if (descAttrs != null)
                        {
                            var attr = descAttrs.FirstOrDefault();
                            if (attr != null)
                            {
                                var descAttr = attr as DescriptionAttribute;

                                if ((bool)propertyInfo.GetValue(dsBase.FreightDetails.FreightOptions) &&
                                    !dataTable.AsEnumerable().Any(x => map[descAttr.Description].Contains(x["SpecialServiceName"].ToString(), StringComparer.InvariantCultureIgnoreCase)))
                                {
                                    EvaluateShippingNote(dsBase, descAttr.Description, true);
                                }
                                else
                                {
                                    EvaluateShippingNote(dsBase, descAttr.Description, false);
                                }
                            }
                        }
                    }
                }


            }
        }

        /// <summary>
        /// Notes are matched by the title "Freight Service Option" (ignoring case) and a message
        /// starting with the display name. Adding skips an existing match so repeated saves do not
        /// duplicate it; removing copies the other notes into a new list.
        /// </summary>
        private static void EvaluateShippingNote(dsBaseClass dsBase, string specialServiceName, bool add)
        {
            string beautifiedName = GetDisplayName(specialServiceName);

            if (add)
            {
                if (dsBase.ShippingNotes == null)
                {
                    // The notes list may start null, so it is created only when a note must be
                    // added; the remove path simply returns.
                    dsBase.ShippingNotes = new List<ShippingNote>();
                }

                if (dsBase.ShippingNotes.Any(x => string.Compare(x.Title, "Freight Service Option", true) == 0 && x.Message.StartsWith(beautifiedName)))
                {
                    return;
                }

                dsBase.ShippingNotes.Add(new WeltaZo.Plugins.ShippingNote
                {
                    ShippingNoteType = WeltaZo.Plugins.ShippingNoteType.Error,
                    Title = "Freight Service Option",
                    Message = string.Format("{0} is not available for the selected service.", beautifiedName)
                });
            }
            else
            {
                if (dsBase.ShippingNotes == null)
                {
                    return;
                }

                IEnumerable<ShippingNote> results = dsBase.ShippingNotes.Where(x => string.Compare(x.Title, "Freight Service Option", true) != 0 || !x.Message.StartsWith(beautifiedName));

                dsBase.ShippingNotes = new List<ShippingNote>(results);
            }
        }

        private static string GetDisplayName(string name)
        {
            // Each match is a run of non-uppercase characters or a run of capitals followed by
            // non-capitals, so "SaturdayDelivery" gives "Saturday" and "Delivery", joined as
            // "Saturday Delivery". "ABCDef" stays one word, and "xYz" becomes "x Yz".
            var matches = Regex.Matches(name, @"(\P{Lu}+)|(\p{Lu}+\P{Lu}*)");
            if (matches.Count == 0)
            {
                // Only an empty name produces no matches, and it is returned unchanged.
                return name;
            }

            string[] names = new string[matches.Count];
            for (int index = 0; index < matches.Count; index++)
            {
                names[index] = matches[index].ToString();
            }

            return string.Join(" ", names);
        }
    }
}

/*
 * Serves an admin page for listing, filtering, adding, editing and deleting carrier notification
 * conditions. The grid gets its rows through an ObjectDataSource, and that source's Selecting
 * handler passes in the filter box text. Each button handler writes through
 * CarrierNotificationDataSource.Instance, then clears the edit pane and rebinds the grid to that
 * source. ClearEditPane rebinds every dropdown to its defaults. The Carrier, SpecialService,
 * MessageType and ConditionOperator change handlers then call one another to decide which
 * dependent controls are enabled or shown. The service list and the field checks read
 * Carrier.SelectedItem, so carriers must be bound and selected before special services are bound.
 */
namespace WeltaZo.Web.Notifications
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Core;

    /// <summary>
    /// One edit pane serves both adding and editing; SetAddNewButtons and SetEditButtons decide
    /// which of the two modes the buttons offer.
    /// </summary>
    public class CarrierNotificationConditions : BasePage
    {
        // CONTROLS

        protected HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected TextBox filter;
        protected Button filterButton;
        protected Button addNewCondition;
        protected GridView CarrierNotificationConditionsGrid;
        protected ObjectDataSource carrierNotificationConditionsDataSource;
        protected HtmlGenericControl EditPane;
        protected TextBox Description;
        /// <summary>
        /// Holds the ID of the condition loaded into the pane; save and delete read it back on
        /// their postback.
        /// </summary>
        protected Label CarrierNotificationConditionID;
        protected CheckBox AllSites;
        protected DropDownList SiteName;
        protected DropDownList Carrier;
        /// <summary>
        /// The custom validators here are only set invalid on the server, by FormIsValid.
        /// </summary>
        protected CustomValidator CarrierValidator;
        protected DropDownList SpecialService;
        protected CustomValidator SpecialServiceValidator;
        protected DropDownList MobileField;
        protected DropDownList EmailField;
        protected DropDownList MessageType;
        /// <summary>
        /// Only one of MessageTextBlock and MessageFieldBlock is visible at a time, as chosen by
        /// MessageType_SelectedIndexChanged.
        /// </summary>
        protected HtmlGenericControl MessageTextBlock;
        protected TextBox MessageText;
        protected HtmlGenericControl MessageFieldBlock;
        protected DropDownList MessageField;
        protected DropDownList ConditionField;
        protected DropDownList ConditionOperator;
        protected TextBox ConditionValue;
        protected CustomValidator ValueValidator;
        /// <summary>
        /// Its item texts must parse with bool.Parse, because GetConditionFromPage and
        /// BindSelectedToForm convert between this list and the condition's Enabled flag by text.
        /// </summary>
        protected DropDownList Enabled;
        protected Button ButtonCancel;
        protected Button ButtonSave;
        protected Button ButtonDelete;
        protected Button ButtonDeleteCommand;
        protected Button ButtonAddNew;

        // INSTANCE VARIABLES

        private DataServices dataServices = new DataServices();
        /// <summary>
        /// Maps each operator to the text shown in the ConditionOperator list. BindOperators binds
        /// Value as text and Key as value, so an item's value is the enum name, such as BeginsWith,
        /// which Enum.Parse turns back into the operator. FormIsValid matches on the display text,
        /// such as "Begins With", so renaming a display string here also changes validation.
        /// </summary>
        protected Dictionary<CarrierNotificationConditionOperator, string> DisplayableOperators = new Dictionary<CarrierNotificationConditionOperator, string>() { { CarrierNotificationConditionOperator.HasValue, "Has Value" }, { CarrierNotificationConditionOperator.IsTrue, "Is True" }, { CarrierNotificationConditionOperator.BeginsWith, "Begins With" }, { CarrierNotificationConditionOperator.EndsWith, "Ends With" }, { CarrierNotificationConditionOperator.Equals, "Equals" }, { CarrierNotificationConditionOperator.LessThan, "Less Than" }, { CarrierNotificationConditionOperator.GreaterThan, "Greater Than" } };

        // METHODS

        public CarrierNotificationConditions()
        {
        }

        //Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; on postbacks the controls keep their view state, and
            // the event handlers adjust them.
            if (!this.Page.IsPostBack)
            {
                // Binds every list and leaves the pane disabled until a row is selected or a new
                // condition is started.
                this.ClearEditPane(false);
                // Hides the add and cancel buttons and, through the change handlers it calls, sets
                // the dependent field states for the default carrier.
                this.SetAddNewButtons(false);
            }
        }

        /// <summary>
        /// Fills the site list from the first table of ListSites and preselects the page's
        /// CurrentSiteName by text. A null data set or one with no tables leaves the list as it
        /// was, and if no text matches, the first site stays selected.
        /// </summary>
        protected void BindSites()
        {
            DataSet dataSet = this.dataServices.ListSites();
            if (dataSet != null && dataSet.Tables.Count > 0)
            {
                this.SiteName.DataSource = dataSet.Tables[0];
                this.SiteName.DataTextField = "SiteName";
                this.SiteName.DataMember = "SiteName";
                this.SiteName.DataBind();

                ListItem item = this.SiteName.Items.FindByText(this.CurrentSiteName);
                if (item != null)
                {
                    this.SiteName.SelectedIndex = this.SiteName.Items.IndexOf(item);
                }
            }
        }

        /// <summary>
        /// Sorts the fixed codes, so the list reads CAL, DALSALOR, FDX, FSD, FXF, GSO, STP, UHS,
        /// UPG and CAL is the default carrier. Each of these codes has its own branch in
        /// BindSpecialServices.
        /// </summary>
        protected void BindCarriers()
        {
            List<string> carriers = new List<string>() { "DALSALOR", "FDX", "FXF", "FSD", "STP", "GSO", "UPG", "UHS", "CAL" };
            this.Carrier.DataSource = carriers.OrderBy(x => { return x; });
            this.Carrier.DataBind();
        }

        /// <summary>
        /// Drops any open edit and rebinds the grid so that the current filter text reaches the
        /// Selecting handler.
        /// </summary>
        protected void filterButton_Click(object sender, EventArgs e)
        {
            this.ClearEditPane(false);
            this.CarrierNotificationConditionsGrid.SelectedIndex = -1;

            // addNewCondition_Click clears this data source ID, and the cleared value persists, so
            // it is set back here before binding.
            this.CarrierNotificationConditionsGrid.DataSourceID = "carrierNotificationConditionsDataSource";
            this.CarrierNotificationConditionsGrid.DataBind();
            // SetPageIndex raises PageIndexChanging, whose handler stores the new index 0.
            this.CarrierNotificationConditionsGrid.SetPageIndex(0);
        }

        /// <summary>
        /// Resets the pane by rebinding every list, which returns each to its first or default
        /// item, and by clearing the check box, the condition value and the description.
        /// BindCarriers must run before BindSpecialServices, because the latter reads the selected
        /// carrier. With enabled false, both the container and each control are disabled.
        /// </summary>
        protected void ClearEditPane(bool enabled)
        {
            this.BindSites();
            this.BindCarriers();
            this.BindSpecialServices();
            this.BindMobileFields();
            this.BindEmailFields();
            this.BindMessageTypes();
            this.BindMessageFields();
            this.BindConditions();
            this.BindOperators();

            this.AllSites.Checked = false;
            this.ConditionValue.Text = string.Empty;
            this.Description.Text = string.Empty;

            // This only affects the rendered container; ToggleControls is still needed to set each
            // server control's Enabled flag.
            this.EditPane.Disabled = !enabled;
            this.ToggleControls(enabled);
        }

        /// <summary>
        /// Sets every input of the pane to the same Enabled value except MessageType;
        /// SetAddNewButtons can later override some of them through the change handlers.
        /// </summary>
        protected void ToggleControls(bool enabled)
        {
            // Disable or enable form controls.
            this.Description.Enabled = enabled;
            this.AllSites.Enabled = enabled;
            this.SiteName.Enabled = enabled;
            this.Carrier.Enabled = enabled;
            this.SpecialService.Enabled = enabled;
            this.MobileField.Enabled = enabled;
            this.EmailField.Enabled = enabled;
            this.MessageType.Enabled = false;   // disabled by default. Only enabled after the Special Service / Message Field checks.
            this.MessageText.Enabled = enabled;
            this.MessageField.Enabled = enabled;
            this.ConditionField.Enabled = enabled;
            this.ConditionOperator.Enabled = enabled;
            this.ConditionValue.Enabled = enabled;
            this.Enabled.Enabled = enabled;
        }

        /// <summary>
        /// Replaces the special service list with the fixed names for the selected carrier code.
        /// Every code from BindCarriers has a branch, so the final else, which leaves the list
        /// empty, runs only for other values, and FormIsValid rejects an empty list. Example: with
        /// the default carrier CAL the list becomes "Notification - Shipment" and "Notification -
        /// Delivery", and the first is selected.
        /// </summary>
        protected void BindSpecialServices()
        {
            // Reads Carrier.SelectedItem, so the carrier list must already be bound; an empty
            // carrier list would make SelectedItem null.
            if (this.Carrier.SelectedItem.Value == "DALSALOR")
            {
                ListItem[] services = new ListItem[] {
                    new ListItem("Quantum View Ship Notification"),
                    new ListItem("Quantum View Delivery Notification"),
                    new ListItem("Quantum View In-Transit Notification"),
                    new ListItem("Quantum View Exception Notification"),
                    new ListItem("Quantum View Inbound Notification"),
                    new ListItem("Quantum View Pre-Alert Notification")
                };
                // Clearing first matters because this runs on every carrier change and every
                // rebind; without it, items from earlier carriers would pile up.
                this.SpecialService.Items.Clear();
                this.SpecialService.Items.AddRange(services);
            }
            else if (this.Carrier.SelectedItem.Value == "FDX")
            {
                ListItem[] services = new ListItem[] {
                    new ListItem("Ship Alert Shipment and Delivery Notification"),
                    new ListItem("Ship Alert Shipment Notification"),
                    new ListItem("Ship Alert Delivery Notification"),
                    new ListItem("Ship Alert Exception Notification"),
                    new ListItem("Ship Alert for Shipper Shipment and Delivery Notification"),
                    new ListItem("Ship Alert for Shipper Shipment Notification"),
                    new ListItem("Ship Alert for Shipper Delivery Notification"),
                    new ListItem("Ship Alert for Shipper Exception Notification"),
                    new ListItem("Ship Alert for Other Shipment and Delivery Notification"),
                    new ListItem("Ship Alert for Other Shipment Notification"),
                    new ListItem("Ship Alert for Other Delivery Notification"),
                    new ListItem("Tendered Notification - Recipient"),
                    new ListItem("Tendered Notification - Sender"),
                    new ListItem("Tendered Notification - Other"),
                    new ListItem("Tendered Notification - Broker")
                };
                this.SpecialService.Items.Clear();
                this.SpecialService.Items.AddRange(services);
            }
            else if (this.Carrier.SelectedItem.Value == "STP")
            {
                ListItem[] services = new ListItem[] {
                    new ListItem ("Shipment Notification")
                };
                this.SpecialService.Items.Clear();
                this.SpecialService.Items.AddRange(services);
            }
            else if (this.Carrier.SelectedItem.Value == "GSO")
            {
                ListItem[] services = new ListItem[] {
                    new ListItem("Notification - Shipment"),
                    new ListItem("Notification - Delivery"),
                    new ListItem("Notification - Receipt"),
                    new ListItem("Notification - ETA"),
                    new ListItem("Notification - Exception")
                };
                this.SpecialService.Items.Clear();
                this.SpecialService.Items.AddRange(services);
            }
            else if (this.Carrier.SelectedItem.Value == "FSD")
            {
                ListItem[] services = new ListItem[] {
                    new ListItem("Notification - Consignee"),
                    new ListItem("Notification - Shipper")
                };
                this.SpecialService.Items.Clear();
                this.SpecialService.Items.AddRange(services);
            }
            else if (this.Carrier.SelectedItem.Value == "UPG") //GUARDIAN
            {
                ListItem[] services = new ListItem[] {
                    new ListItem("Email Notification - Ship"),
                    new ListItem("Email Notification - Delivery"),
                    new ListItem("Email Notification - Exception")
                };
                this.SpecialService.Items.Clear();
                this.SpecialService.Items.AddRange(services);
            }
            else if (this.Carrier.SelectedItem.Value == "FXF") //FXF GSN
            {
                ListItem[] services = new ListItem[] {
                    new ListItem("Email Notification - Ship"),
                    new ListItem("Email Notification - Delivery"),
                    new ListItem("Email Notification - Exception")
                };
                this.SpecialService.Items.Clear();
                this.SpecialService.Items.AddRange(services);
            }
            else if (this.Carrier.SelectedItem.Value == "UHS") //DALSALOR HEALTHCARE
            {
                ListItem[] services = new ListItem[] {
                    new ListItem("Quantum View Ship Notification"),
                    new ListItem("Quantum View Delivery Notification"),
                    new ListItem("Quantum View In-Transit Notification"),
                    new ListItem("Quantum View Exception Notification"),
                    new ListItem("Quantum View Inbound Notification"),
                    new ListItem("Quantum View Pre-Alert Notification")
                };
                this.SpecialService.Items.Clear();
                this.SpecialService.Items.AddRange(services);
            }
            else if (this.Carrier.SelectedItem.Value == "CAL") //WORLD WIDE EXPRESS
            {
                ListItem[] services = new ListItem[] {
                    new ListItem("Notification - Shipment"),
                    new ListItem("Notification - Delivery")
                };
                this.SpecialService.Items.Clear();
                this.SpecialService.Items.AddRange(services);
            }
            else
            {
                this.SpecialService.Items.Clear();
            }
        }

        /// <summary>
        /// Fills the condition field list with fixed field names and selects the first,
        /// OrderNumber. Each item's text and value are the same string, and GetConditionFromPage
        /// reads the text.
        /// </summary>
        protected void BindConditions()
        {
            List<string> conditions = new List<string>();
            conditions.Add("OrderNumber");
            conditions.Add("ShipmentNumber");
            conditions.Add("InternalShipmentNumber");
            conditions.Add("CustomerPreference");
            conditions.Add("ActualService");
            conditions.Add("RequestedService");
            conditions.Add("ProductCode");
            conditions.Add("ShipToCustomer");
            conditions.Add("ShipToEmailAddress");
            conditions.Add("ShipToPhone");
            conditions.Add("ShipToCity");
            conditions.Add("ShipToState");
            conditions.Add("ShipToZip");
            conditions.Add("ReferenceP1");
            conditions.Add("ReferenceP2");
            conditions.Add("ReferenceP3");
            conditions.Add("ReferenceP4");
            conditions.Add("ReferenceP5");
            conditions.Add("ReferenceP6");
            conditions.Add("ReferenceP7");
            conditions.Add("ReferenceP8");
            conditions.Add("ReferenceS1");
            conditions.Add("ReferenceS2");
            conditions.Add("ReferenceS3");
            conditions.Add("ReferenceS4");
            this.ConditionField.DataSource = conditions;
            this.ConditionField.DataBind();
            this.ConditionField.SelectedIndex = 0;
        }

        /// <summary>
        /// Lists the fields that can supply a mobile number. A "--Select--" item with an empty
        /// value goes in at index 0 after DataBind, because binding would otherwise replace the
        /// items.
        /// </summary>
        protected void BindMobileFields()
        {
            List<string> fields = new List<string>();
            fields.Add("ShipToPhone");
            fields.Add("FromPhone");
            fields.Add("ReferenceP1");
            fields.Add("ReferenceP2");
            fields.Add("ReferenceP3");
            fields.Add("ReferenceP4");
            fields.Add("ReferenceP5");
            fields.Add("ReferenceP6");
            fields.Add("ReferenceP7");
            fields.Add("ReferenceP8");
            fields.Add("ReferenceS1");
            fields.Add("ReferenceS2");
            fields.Add("ReferenceS3");
            fields.Add("ReferenceS4");
            this.MobileField.DataSource = fields;
            this.MobileField.DataBind();
            this.MobileField.Items.Insert(0, new ListItem() { Text = "--Select--", Value = string.Empty });
            this.MobileField.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern as BindMobileFields, for the email address source fields. If the
        /// placeholder stays selected while the field applies, its empty value is what gets saved.
        /// </summary>
        protected void BindEmailFields()
        {
            List<string> fields = new List<string>();
            fields.Add("ShipToEmailAddress");
            fields.Add("EmailAddressFrom");
            fields.Add("CustomerPreferenceEmails");
            fields.Add("CustomerPreferenceEmailsAndShipToEmailAddress");
            fields.Add("ReferenceP1");
            fields.Add("ReferenceP2");
            fields.Add("ReferenceP3");
            fields.Add("ReferenceP4");
            fields.Add("ReferenceP5");
            fields.Add("ReferenceP6");
            fields.Add("ReferenceP7");
            fields.Add("ReferenceP8");
            fields.Add("ReferenceS1");
            fields.Add("ReferenceS2");
            fields.Add("ReferenceS3");
            fields.Add("ReferenceS4");
            this.EmailField.DataSource = fields;
            this.EmailField.DataBind();
            this.EmailField.Items.Insert(0, new ListItem() { Text = "--Select--", Value = string.Empty  });
            this.EmailField.SelectedIndex = 0;
        }

        /// <summary>
        /// Lists the reference fields a Field-type message can come from. The list ends with the
        /// empty-value "--Select--" item inserted and selected.
        /// </summary>
        protected void BindMessageFields()
        {
            List<string> fields = new List<string>();
            fields.Add("ReferenceP1");
            fields.Add("ReferenceP2");
            fields.Add("ReferenceP3");
            fields.Add("ReferenceP4");
            fields.Add("ReferenceP5");
            fields.Add("ReferenceP6");
            fields.Add("ReferenceP7");
            fields.Add("ReferenceP8");
            fields.Add("ReferenceS1");
            fields.Add("ReferenceS2");
            fields.Add("ReferenceS3");
            fields.Add("ReferenceS4");
            this.MessageField.DataSource = fields;
            this.MessageField.DataBind();
            this.MessageField.SelectedIndex = 0;
            this.MessageField.Items.Insert(0, new ListItem() { Text = "--Select--", Value = string.Empty });
            this.MessageField.SelectedIndex = 0;
        }

        /// <summary>
        /// Offers the two message types with the enum name as both text and value, so Enum.Parse
        /// can read the value back. Static comes first and is the default, which shows the text
        /// block.
        /// </summary>
        protected void BindMessageTypes()
        {
            ListItem[] messageTypes =
            {
                new ListItem() { Text = CarrierNotificationMessageType.Static.ToString(), Value = CarrierNotificationMessageType.Static.ToString() },
                new ListItem() { Text = CarrierNotificationMessageType.Field.ToString(), Value = CarrierNotificationMessageType.Field.ToString() }
            };
            this.MessageType.DataSource = messageTypes;
            this.MessageType.DataBind();
            this.MessageType.SelectedIndex = 0;
        }

        /// <summary>
        /// Binds the DisplayableOperators pairs and selects the first pair the dictionary
        /// enumerates.
        /// </summary>
        protected void BindOperators()
        {
            this.ConditionOperator.DataSource = this.DisplayableOperators;
            this.ConditionOperator.DataTextField = "Value";
            this.ConditionOperator.DataValueField = "Key";
            this.ConditionOperator.DataBind();
            this.ConditionOperator.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds a condition built from the pane only after FormIsValid passes, then returns the
        /// page to its list state.
        /// </summary>
        protected void ButtonAddNew_Click(object sender, EventArgs e)
        {
            // Exit if form is invalid.
            if (!this.FormIsValid())
            {
                return;
            }

            CarrierNotificationCondition condition = this.GetConditionFromPage();

            // Add the condition to CarrierNotificationDataSource.
            CarrierNotificationDataSource.Instance.AddCondition(condition);

            this.ClearEditPane(false);
            this.CarrierNotificationConditionsGrid.SelectedIndex = -1;
            
            // Reattaches the ObjectDataSource that addNewCondition_Click detached, so the grid
            // shows the stored conditions, including the new one.
            this.CarrierNotificationConditionsGrid.DataSourceID = "carrierNotificationConditionsDataSource";
            this.CarrierNotificationConditionsGrid.DataBind();
            // Hides Add and Cancel again; the pane is back to disabled.
            this.SetAddNewButtons(false);
        }


        /// <summary>
        /// Opens an enabled, cleared pane for a new condition and replaces the grid contents with
        /// one placeholder row whose SiteName reads "New Condition".
        /// </summary>
        protected void addNewCondition_Click(object sender, EventArgs e)
        {
            this.ClearEditPane(true);

            this.CarrierNotificationConditionsGrid.DataSource = new List<CarrierNotificationCondition>() { new CarrierNotificationCondition() { SiteName = "New Condition" } };
            // A GridView cannot have both DataSource and DataSourceID set, so the ID is cleared
            // before binding the in-memory list.
            this.CarrierNotificationConditionsGrid.DataSourceID = null;
            this.CarrierNotificationConditionsGrid.DataBind();

            // Hides the fourth cell of the placeholder row; this has to follow DataBind, which
            // creates the row.
            this.CarrierNotificationConditionsGrid.Rows[0].Cells[3].Visible = false;

            //make sure new condition label is selected
            this.CarrierNotificationConditionsGrid.SelectedIndex = 0;

            // Shows Add and Cancel, and reruns the carrier and operator handlers so the dependent
            // fields match the defaults.
            this.SetAddNewButtons(true);
        }

        /// <summary>
        /// Writes the pane's values over the stored condition whose ID is in
        /// CarrierNotificationConditionID, then resets the page the same way Cancel does.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            CarrierNotificationCondition condition = this.GetConditionFromPage();
            // The ID comes from the label that BindSelectedToForm filled, carried across the
            // postback; Convert.ToInt32 throws a FormatException if the label is empty.
            condition.CarrierNotificationConditionID = Convert.ToInt32(this.CarrierNotificationConditionID.Text);

            // Update the condition in CarrierNotificationDataSource.
            CarrierNotificationDataSource.Instance.UpdateCondition(condition);

            this.ClearEditPane(false);
            this.CarrierNotificationConditionsGrid.SelectedIndex = -1;
            
            this.CarrierNotificationConditionsGrid.DataSourceID = "carrierNotificationConditionsDataSource";
            this.CarrierNotificationConditionsGrid.DataBind();
            this.SetAddNewButtons(false);
        }

        /// <summary>
        /// Builds a condition from the current control values and keeps dependent fields only when
        /// they apply. SiteName is empty when AllSites is checked, and MobileField and EmailField
        /// are empty unless HasMobileField and HasEmailField hold. MessageText is kept only for an
        /// enabled Static type, MessageField only for an enabled Field type. Example: FDX with a
        /// Tendered service leaves MessageType disabled, so both message values are saved empty
        /// while the type itself is still stored.
        /// </summary>
        protected CarrierNotificationCondition GetConditionFromPage()
        {
            // The item value is the enum name from BindMessageTypes; Enum.Parse throws an
            // ArgumentException for any other text.
            CarrierNotificationMessageType messageType = (CarrierNotificationMessageType)Enum.Parse(typeof(CarrierNotificationMessageType), this.MessageType.SelectedItem.Value);

            // ConditionField uses the item text and the other lists use item values; for these
            // lists the two are the same string. Enabled goes through bool.Parse, which accepts
            // only "True" or "False" in any case and throws a FormatException otherwise.
            return new CarrierNotificationCondition()
            {
                AllSites = this.AllSites.Checked,
                SiteName = this.AllSites.Checked ? string.Empty : this.SiteName.SelectedItem.Value,
                Carrier = this.Carrier.SelectedItem.Value,
                SpecialService = this.SpecialService.SelectedItem.Value,
                ConditionField = this.ConditionField.SelectedItem.Text,
                ConditionOperator = (CarrierNotificationConditionOperator)Enum.Parse(typeof(CarrierNotificationConditionOperator), this.ConditionOperator.SelectedItem.Value),
                ConditionValue = this.ConditionValue.Text,
                Enabled = bool.Parse(this.Enabled.SelectedItem.Text),
                Description = this.Description.Text,
                MobileField = this.HasMobileField() ? this.MobileField.SelectedItem.Value : string.Empty,
                EmailField = this.HasEmailField() ? this.EmailField.SelectedItem.Value : string.Empty,
                MessageType = messageType,
                MessageText = this.MessageType.Enabled && messageType == CarrierNotificationMessageType.Static ? this.MessageText.Text : string.Empty,
                MessageField = this.MessageType.Enabled && messageType == CarrierNotificationMessageType.Field ? this.MessageField.SelectedItem.Value : string.Empty
            };
        }


        /// <summary>
        /// Loads the condition named by the "ID" query string value into an enabled pane and
        /// switches the buttons to edit mode; the selected row's own data is not read here.
        /// </summary>
        protected void CarrierNotificationConditionsGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ClearEditPane(true);
            // Must come after ClearEditPane, which would otherwise reset the values just loaded.
            this.BindSelectedToForm();
            // Unlike SetAddNewButtons, this does not rerun the carrier handler chain; it only
            // updates the site list's state from AllSites.
            this.SetEditButtons(true);
        }

        /// <summary>
        /// Stores the requested page; a grid bound through DataSourceID rebinds itself from its
        /// data source control.
        /// </summary>
        protected void CarrierNotificationConditionsGrid_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            this.CarrierNotificationConditionsGrid.PageIndex = e.NewPageIndex;
        }

        /// <summary>
        /// Makes the bottom pager row visible whenever the grid has created one, because GridView
        /// hides it when there is only a single page.
        /// </summary>
        protected void CarrierNotificationConditionsGrid_PreRender(object sender, EventArgs e)
        {
            GridViewRow bottomPagerRow = this.CarrierNotificationConditionsGrid.BottomPagerRow;

            if (bottomPagerRow != null)
            {
                if (!bottomPagerRow.Visible)
                {
                    bottomPagerRow.Visible = true;
                }
            }
        }

        /// <summary>
        /// Fills the pane from the stored condition whose ID is in the "ID" query string value. A
        /// missing, empty or non-numeric value, or an ID with no stored condition, returns without
        /// changes and leaves the pane cleared.
        /// </summary>
        protected void BindSelectedToForm()
        {
            // Get the ID from the querystring.
            // If invalid do nothing.
            string idString = Request.QueryString.Get("ID");
            if (string.IsNullOrEmpty(idString))
            {
                return;
            }
            int id;
            if (!int.TryParse(idString, out id))
            {
                return;
            }

            CarrierNotificationCondition condition = CarrierNotificationDataSource.Instance.GetConditionByID(id);
            if (condition != null)
            {
                this.CarrierNotificationConditionID.Text = condition.CarrierNotificationConditionID.ToString();
                this.Description.Text = condition.Description ?? string.Empty;
                this.AllSites.Checked = condition.AllSites;
                Components.AppHelper.SetListSelectionByText(this.SiteName, condition.SiteName);
                // The special services are rebound only after the saved carrier is selected,
                // because BindSpecialServices builds its list from the current carrier, and the
                // saved service can only be found in that list.
                this.BindCarriers();
                Components.AppHelper.SetListSelectionByText(this.Carrier, condition.Carrier);
                this.BindSpecialServices();
                Components.AppHelper.SetListSelectionByText(this.SpecialService, condition.SpecialService);
                Components.AppHelper.SetListSelectionByText(this.EmailField, condition.EmailField);
                Components.AppHelper.SetListSelectionByText(this.MobileField, condition.MobileField);
                // Message type and operator are matched by value, the enum name, because operator
                // texts differ from their names.
                Components.AppHelper.SetListSelectionByValue(this.MessageType, condition.MessageType.ToString());
                this.MessageText.Text = condition.MessageText ?? string.Empty;
                Components.AppHelper.SetListSelectionByText(this.MessageField, condition.MessageField);
                Components.AppHelper.SetListSelectionByText(this.ConditionField, condition.ConditionField);
                Components.AppHelper.SetListSelectionByValue(this.ConditionOperator, condition.ConditionOperator.ToString());
                this.ConditionValue.Text = condition.ConditionValue ?? string.Empty;
                // Enabled is matched by the bool's text, "True" or "False".
                Components.AppHelper.SetListSelectionByText(this.Enabled, condition.Enabled.ToString());
            }
        }

        /// <summary>
        /// Runs each time the ObjectDataSource selects and passes the filter box text as the
        /// "filterText" select parameter, so every rebind uses the current filter.
        /// </summary>
        protected void carrierNotificationConditionsDataSource_Selecting(object sender, System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters["filterText"] = this.filter.Text;
        }

        /// <summary>
        /// Discards the pane's changes and returns to the list state, reattaching the
        /// ObjectDataSource in case the placeholder row was showing.
        /// </summary>
        protected void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.ClearEditPane(false);
            this.CarrierNotificationConditionsGrid.SelectedIndex = -1;
            
            this.CarrierNotificationConditionsGrid.DataSourceID = "carrierNotificationConditionsDataSource";
            this.CarrierNotificationConditionsGrid.DataBind();
            this.SetAddNewButtons(false);
        }

        /// <summary>
        /// Removes the stored condition whose ID is in the label, with the same FormatException on
        /// an empty label as ButtonSave_Click. It then resets the pane and rebinds the grid with
        /// whatever data source ID the grid still has.
        /// </summary>
        protected void ButtonDeleteCommand_Command(object sender, CommandEventArgs e)
        {
            CarrierNotificationDataSource.Instance.RemoveCondition(Convert.ToInt32(this.CarrierNotificationConditionID.Text));

            this.ClearEditPane(false);
            this.CarrierNotificationConditionsGrid.SelectedIndex = -1;
            
            this.CarrierNotificationConditionsGrid.DataBind();
            this.SetAddNewButtons(false);
        }

        /// <summary>
        /// Server-side checks that set the custom validators. An empty carrier or special service
        /// list fails. The five listed operators need a value, and Less Than and Greater Than also
        /// need one that parses as a decimal, for example "12.5" passes and "solmeren" fails.
        /// </summary>
        protected bool FormIsValid()
        {
            var isValid = true;

            // A carrier must be selected.
            if (this.Carrier.Items == null || this.Carrier.Items.Count == 0)
            {
                this.CarrierValidator.IsValid = false;
                isValid = false;
            }

            // A special service must be selected.
            if (this.SpecialService.Items == null || this.SpecialService.Items.Count == 0)
            {
                this.SpecialServiceValidator.IsValid = false;
                isValid = false;
            }

            // Check the condition value.
            if (new[] { "Begins With", "Ends With", "Equals", "Less Than", "Greater Than" }.Contains(this.ConditionOperator.SelectedItem.Text, StringComparer.InvariantCultureIgnoreCase))
            {
                // A value is required for these operators; it must be numeric for comparisons.
                if (string.IsNullOrEmpty(this.ConditionValue.Text))
                {
                    this.ValueValidator.IsValid = false;
                    isValid = false;
                }
                // Matches the display text from DisplayableOperators, case-sensitively, unlike the
                // list check above. Example: "Less Than" with an empty value fails both checks,
                // and ValueValidator is set invalid twice, which has the same effect as once.
                if (this.ConditionOperator.SelectedItem.Text.Equals("Less Than") || this.ConditionOperator.SelectedItem.Text.Equals("Greater Than"))
                {
                    decimal d;
                    // decimal.TryParse uses the current culture, so the accepted decimal separator
                    // depends on it.
                    if (!decimal.TryParse(this.ConditionValue.Text, out d))
                    {
                        this.ValueValidator.IsValid = false;
                        isValid = false;
                    }
                }
            }

            // Each failed check sets its own validator, so every failing message shows together
            // instead of stopping at the first.
            return isValid;
        }

        /// <summary>
        /// Sets the add-mode buttons: Add and Cancel follow enabled, and Save and Delete are always
        /// hidden. It then reruns the carrier and operator handlers, which override ToggleControls
        /// for the mobile, email, message and condition value controls. Example: with the default
        /// carrier CAL the mobile field is disabled, and the email field stays enabled only if it
        /// already was.
        /// </summary>
        protected void SetAddNewButtons(bool enabled)
        {
            this.ButtonAddNew.Visible = enabled;
            this.ButtonAddNew.Enabled = enabled;
            this.ButtonCancel.Visible = enabled;
            this.ButtonCancel.Enabled = enabled;
            this.ButtonSave.Enabled = false;
            this.ButtonSave.Visible = false;
            this.ButtonDelete.Enabled = false;
            this.ButtonDelete.Visible = false;
            this.Carrier_SelectedIndexChanged(this, null); // sets enabled status for special services
            this.ConditionOperator_SelectedIndexChanged(this, null); // sets enabled status for condition value
        }

        /// <summary>
        /// Sets the edit-mode buttons: Add is always hidden, and Cancel, Save and Delete follow
        /// enabled.
        /// </summary>
        protected void SetEditButtons(bool enabled)
        {
            this.ButtonAddNew.Enabled = false;
            this.ButtonAddNew.Visible = false;
            this.ButtonCancel.Enabled = enabled;
            this.ButtonCancel.Visible = enabled;
            this.ButtonSave.Visible = enabled;
            this.ButtonSave.Enabled = enabled;
            this.ButtonDelete.Visible = enabled;
            this.ButtonDelete.Enabled = enabled;
            this.AllSites_CheckedChanged(this, null);
        }

        /// <summary>
        /// Rebuilds the special service list for the new carrier, then recomputes the controls that
        /// depend on the service.
        /// </summary>
        protected void Carrier_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindSpecialServices();
            this.SpecialService_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Disables the site list while AllSites is checked; GetConditionFromPage then saves an
        /// empty SiteName.
        /// </summary>
        protected void AllSites_CheckedChanged(object sender, EventArgs e)
        {
            if (this.AllSites.Checked)
            {
                this.SiteName.Enabled = false;
                return;
            }
            this.SiteName.Enabled = true;
        }

        /// <summary>
        /// Enables the mobile, email and message controls from the carrier and service, then shows
        /// the text or field block for the current message type. The message text and field follow
        /// MessageType's enabled state.
        /// </summary>
        protected void SpecialService_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.MobileField.Enabled = this.HasMobileField();
            this.EmailField.Enabled = this.HasEmailField();
            this.MessageType.Enabled = this.HasMessageField();
            this.MessageText.Enabled = this.MessageType.Enabled;
            this.MessageField.Enabled = this.MessageType.Enabled;
            this.MessageType_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// True only for carriers GSO and FSD; every other carrier saves an empty MobileField.
        /// </summary>
        protected bool HasMobileField()
        {
            return (this.Carrier.SelectedItem.Value == "GSO" || this.Carrier.SelectedItem.Value == "FSD");
        }

        /// <summary>
        /// Also depends on the email list's current Enabled flag. Once the pane has disabled the
        /// list, this returns false until ToggleControls(true) enables it again; while it is
        /// enabled, every carrier except STP has an email field.
        /// </summary>
        protected bool HasEmailField()
        {
            if (!EmailField.Enabled) return false;
            return (this.Carrier.SelectedItem.Value != "STP");              // STP does not have Email field
        }

        /// <summary>
        /// True only for the eleven FDX Ship Alert names listed here, matched exactly and
        /// case-sensitively. The four Tendered services and every other carrier's services leave
        /// the message controls disabled.
        /// </summary>
        protected bool HasMessageField()
        {
            return new[] {
                "Ship Alert Delivery Notification",
                "Ship Alert for Other Delivery Notification",
                "Ship Alert for Other Shipment and Delivery Notification",
                "Ship Alert for Other Shipment Notification",
                "Ship Alert for Shipper Delivery Notification",
                "Ship Alert for Shipper Shipment and Delivery Notification",
                "Ship Alert for Shipper Shipment Notification",
                "Ship Alert Shipment and Delivery Notification",
                "Ship Alert Shipment Notification",
                "Ship Alert Exception Notification",
                "Ship Alert for Shipper Exception Notification",
            }.Contains(this.SpecialService.SelectedItem.Value);
        }

        /// <summary>
        /// Disables the value box for HasValue and IsTrue, which need no value; these are the same
        /// operators FormIsValid leaves unchecked. The item value is the enum name bound from
        /// DisplayableOperators.
        /// </summary>
        protected void ConditionOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            CarrierNotificationConditionOperator conditionOperator = (CarrierNotificationConditionOperator)Enum.Parse(typeof(CarrierNotificationConditionOperator), this.ConditionOperator.SelectedItem.Value);
            if (conditionOperator == CarrierNotificationConditionOperator.HasValue || conditionOperator == CarrierNotificationConditionOperator.IsTrue)
            {
                this.ConditionValue.Enabled = false;
            }
            else
            {
                this.ConditionValue.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the field block for the Field type and the text block for any other type, so only
        /// one of the two is visible.
        /// </summary>
        protected void MessageType_SelectedIndexChanged(object sender, EventArgs e)
        {
            CarrierNotificationMessageType messageType = (CarrierNotificationMessageType)Enum.Parse(typeof(CarrierNotificationMessageType), this.MessageType.SelectedItem.Value);
            if (messageType == CarrierNotificationMessageType.Field)
            {
                this.MessageFieldBlock.Visible = true;
                this.MessageTextBlock.Visible = false;
            }
            else
            {
                this.MessageFieldBlock.Visible = false;
                this.MessageTextBlock.Visible = true;
            }
        }
    }
}

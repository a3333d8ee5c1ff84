/*
 * Runs an admin page for listing, creating, editing and deleting customer preferences for the
 * current site. A text filter drives the grid through the ObjectDataSource's Selecting handler.
 * Picking a row clears the edit pane and reloads one preference into it; each optional section
 * (shipping method, notification emails, from address, billing options, billing address) is
 * switched on by its checkbox through the Toggle methods. Both save buttons go through
 * GetItemFromPage, which builds the item, validates and normalises it, and queues a client
 * notification for each failure; the save runs only when IsValid is still true. The grid switches
 * between the data source and a one-row in-memory list while a new preference is being entered,
 * and button visibility tracks that mode.
 */
namespace WeltaZo.Web.Management
{
	using System;
	using System.Collections .Generic ;
	using System.Text.RegularExpressions ;
	using System.Web;
	using System.Web.Security;
	using System.Web.Security.AntiXss;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using WeltaZo .Web .Components ;
	using WeltaZo .Plugins ;
	using WeltaZo .Plugins .Helpers ;
	using WeltaZo .Web .ManageItems ; 
	using WeltaZo .Web .Components.DomainControls ;
     
    [ViewableForm ("Customer Preference","Management/CustomerPreferenceContent", true )]
	public class CustomerPreferenceContent : BasePage
	{
		protected HtmlForm form1;
		protected dsHeaderLite DsHeader1;
		protected TextBox filter;
		protected Button filterButton;
		protected GridView preferencesGrid;
		/// <summary>
		/// Bound through preferenceDataSource_Selecting, which supplies the site name and the
		/// filter text on each select.
		/// </summary>
		protected ObjectDataSource preferenceDataSource;
		protected Label preferenceCodeTitle;
		protected Panel PreferenceInfoContainer;
		protected TextBox CustomerPreferenceCode;
		protected RequiredFieldValidator RequiredFieldValidator;
		protected RegularExpressionValidator regexValidator;
		protected TextBox PreferenceDescription;
		protected CheckBox ShippingMethodIsSpecified;
		protected Panel ShippingMethodContainer;
		protected DropDownList ddlCarrier;
		protected DropDownList ddlService;
		protected CheckBox NotificationEmailSpecified;
		protected Panel NotificationEmailContainer;
		/// <summary>
		/// Holds a comma-separated address list; GetItemFromPage strips spaces, drops empty entries
		/// and writes the normalised list back here.
		/// </summary>
		protected TextBox txtNotificationEmails;
		/// <summary>
		/// An HtmlButton, so it is switched with Disabled rather than Enabled.
		/// </summary>
		protected HtmlButton btnEditPrefEmails;
		protected CheckBox FromAddressIsSpecified;
		protected Panel FromAddressContainer;
		protected TextBox ShipFromCompany;
		protected TextBox ShipFromContact;
		protected TextBox ShipFromAddress1;
		protected TextBox ShipFromAddress2;
		protected TextBox ShipFromCity;
		protected TextBox ShipFromState;
		protected TextBox ShipFromZip;
		protected TextBox ShipFromPhone;
		protected DropDownList ddlShipFromCountry;
		protected CheckBox BillingOptionsIsSpecified;
		protected Panel BillingOptionsContainer;
		protected TextBox AccountNumber;
		protected DropDownList BillingTypes;
		protected CheckBox BillingAddressIsSpecified;
		protected Panel BillingAddressContainer;
		protected TextBox BillToCompany;
		protected TextBox BillToAddress1;
		protected TextBox BillToAddress2;
		protected TextBox BillToCity;
		protected TextBox BillToState;
		protected TextBox BillToZip;
		protected TextBox BillToPhone;
		protected DropDownList ddlBillToCountry;
		protected Button ButtonCancel;
		protected Button ButtonDelete;
		protected Button ButtonDeleteCommand;
		protected Button ButtonAdd;
		/// <summary>
		/// Its click handler saves an existing preference that is being edited, then reloads it
		/// into the pane; it is hidden while a new preference is being entered.
		/// </summary>
		protected Button Button1;
		protected TextBox PrefEmail1;
		protected TextBox PrefEmail2;
		protected TextBox PrefEmail3;
		protected TextBox PrefEmail4;
		protected TextBox PrefEmail5;
		protected TextBox PrefEmail6;

		/// <summary>
		/// Gets the default list item. 
		/// </summary>
		/// <value>The default list item.</value>
		private ListItem DefaultListItem
 
		{
 
			// Builds a new item on each read, so the carrier and service lists never share one
			// ListItem instance; its empty value is what SetServiceList tests to detect that no
			// carrier is chosen.
			get { return new ListItem("-- Select --" , "" ); }
		}

      

		/// <summary>
		/// Rebuilds the carrier list on every request, postbacks included, and keeps the user's
		/// choice across the rebuild; index 0 is the placeholder, so only an index above 0 counts
		/// as a real carrier.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{ 	 
			string selectedCarrier = ddlCarrier.SelectedIndex  > 0 ? ddlCarrier.SelectedValue : string.Empty;
			
			// Must run before any event handler reads ddlCarrier, since SetServiceList and
			// GetItemFromPage both use its selection.
			SetCarrierList(selectedCarrier);
			// Initial load only: the pane starts disabled, and list contents are then kept in view
			// state on postbacks.
			if (!Page.IsPostBack)
			{
				ClearAndDisable();
				SetServiceList();
				// Binding the enum names makes each SelectedValue a name that GetItemFromPage can
				// pass to Enum.Parse.
				BillingTypes.DataSource = Enum.GetNames(typeof(dsBaseClass.BillingTypeOptions));
				BillingTypes.DataBind();
				ManageItemHelper.FillCountryList(ddlBillToCountry);
				AppHelper.SetDefaultCountry(ddlBillToCountry);
			

				ManageItemHelper.FillCountryList(ddlShipFromCountry);
			}
			// Runs on every request before the postback event handlers, and the list is then
			// disabled; the ship-from country that GetItemFromPage reads is whatever this call
			// leaves selected.
			AppHelper.SetDefaultCountry(ddlShipFromCountry);
			ddlShipFromCountry.Enabled = false;		
		}

		/// <summary>
		/// Sets the carrier list.
		/// </summary>
		/// <param name="selectedCarrier">The selected carrier.</param>
		protected void SetCarrierList(string selectedCarrier)
		{			
			// Refills the list from the site's carriers; the placeholder is inserted after the
			// fill so it sits at index 0.
			CustomerPreferenceHelper.FillCarrierList(CurrentSiteName, ddlCarrier);
			ddlCarrier.Items.Insert(0,DefaultListItem);
			// Restores by value the carrier captured in Page_Load before the list was refilled; an
			// empty value matches the placeholder.
			AppHelper.SetListSelectionByValue(ddlCarrier, selectedCarrier);
		}

		/// <summary>
		/// Sets the service list.
		/// </summary>
		protected void SetServiceList()
		{		 			
			// Clears first so repeated calls do not append services to an old list.
			ddlService.Items.Clear();
			// An empty value means the placeholder carrier is selected, so the service list gets
			// only the placeholder.
			if (ddlCarrier.SelectedValue.Length == 0)
			{
				ddlService.Items.Insert(0,DefaultListItem);
				return;
			}
			ddlService.Width = new Unit(205, UnitType.Pixel);
			// ListControl.Text returns the selected item's value, so the carrier's value is what
			// picks the services.
			CustomerPreferenceHelper.FillServiceList(CurrentSiteName, ddlCarrier.Text, ddlService);
		}

		/// <summary>
		/// Handles the SelectedIndexChanged event of the ddlCarrier control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected void ddlCarrier_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Also called directly from BindToSelectedPreference to rebuild services before a
			// stored service is selected.
			SetServiceList();
		}

		/// <summary>
		/// Clears the edit pane.
		/// </summary>
		protected void ClearEditPane()
		{
			// Unchecking the section boxes first makes the Toggle calls at the end disable every
			// section container.
			BillingAddressIsSpecified.Checked = false;
			BillingOptionsIsSpecified.Checked = false;
			ShippingMethodIsSpecified.Checked = false;
			FromAddressIsSpecified.Checked = false;

			CustomerPreferenceCode.Text = "";
			PreferenceDescription.Text = "";
			// Clearing the carrier before SetServiceList below means that call finds an empty
			// carrier value and leaves ddlService holding only the placeholder.
			ddlCarrier.SelectedIndex = -1;
			AccountNumber.Text = "";
			BillingTypes.SelectedIndex = -1;
			BillToCompany.Text = "";
			BillToAddress1.Text = "";
			BillToAddress2.Text = "";
			BillToCity.Text = "";
			BillToState.Text = "";
			BillToZip.Text = "";
			BillToPhone.Text = "";
			ddlBillToCountry.SelectedIndex = -1;
			SetServiceList();
			ShipFromCompany.Text = "";
			ShipFromContact.Text = "";
			ShipFromAddress1.Text = "";
			ShipFromAddress2.Text = "";
			ShipFromCity.Text = "";
			ShipFromState.Text = "";
			ShipFromZip.Text = "";
			ShipFromPhone.Text = "";

			// Stays "Not Selected" until BindToSelectedPreference or addNewPreference_Click sets a
			// code or "New".
			preferenceCodeTitle.Text = "Not Selected";

			// Re-enables what ClearAndDisable turns off, so an earlier disabled state does not
			// carry over into editing.
			ShippingMethodIsSpecified.Enabled = true;
			BillingAddressIsSpecified.Enabled = true;
			BillingOptionsIsSpecified.Enabled = true;
			FromAddressIsSpecified.Enabled = true;

			CustomerPreferenceCode.Enabled = true;
			PreferenceDescription.Enabled = true;

			PreferenceInfoContainer.Enabled = true;
			Button1.Enabled = true;
			ButtonAdd.Enabled = true;
			ButtonCancel.Enabled = true;
			ButtonDelete.Enabled = true;

			// These must run after the checkboxes change; with all boxes unchecked, the four
			// section containers end up disabled.
			ToggleBillingAddressVisibility();
			ToggleBillingOptionsVisibility();
			ToggleFromAddressVisibility();
			ToggleShippingMethodVisibility();
			ToggleNotificationEmailsVisibility();
		}

		/// <summary>
		/// Clears and disables the edit pane.
		/// </summary>
		protected void ClearAndDisable()
		{
			// Reuses the full clear and then switches off the controls it enabled, leaving a
			// read-only pane until a row is selected or New is clicked.
			ClearEditPane();

			ShippingMethodIsSpecified.Enabled = false;
			BillingAddressIsSpecified.Enabled = false;
			BillingOptionsIsSpecified.Enabled = false;
			FromAddressIsSpecified.Enabled = false;

			CustomerPreferenceCode.Enabled = false;
			PreferenceDescription.Enabled = false;

			Button1.Enabled = false;
			ButtonAdd.Enabled = false;
			ButtonCancel.Enabled = false;
			ButtonDelete.Enabled = false;
            
			// Only here is the title label disabled; ClearEditPane does not re-enable it.
			preferenceCodeTitle.Enabled = false;

			PreferenceInfoContainer.Enabled = false;
		}


        /// <summary>
        /// Binds to selected preference.
        /// </summary>
        protected void BindToSelectedPreference()
        {
            // With no selected row nothing is loaded, and the pane stays as the caller left it,
            // which is cleared in both callers.
            if (preferencesGrid.SelectedIndex < 0)
            {
                return;
            }            
            // The preference code is read from the "PreferenceCode" query-string value, not from
            // the selected grid row.
            CustomerPreferenceItem item = CustomerPreferenceHelper.Get(CurrentSiteName, Request.QueryString.Get("PreferenceCode"));
            // When no preference is found, the fields stay as ClearEditPane left them.
            if (item != null)
            {
                // Values go through FormatText, which turns null into an empty string and
                // HTML-encodes the rest.
                preferenceCodeTitle.Text = FormatText(item.PreferenceCode);
                CustomerPreferenceCode.Text = FormatText(item.PreferenceCode);
                PreferenceDescription.Text = FormatText(item.Description);
                AccountNumber.Text = FormatText(item.AccountNumber);

                ShippingMethodIsSpecified.Checked = item.ShippingMethodSpecified;
                BillingOptionsIsSpecified.Checked = item.BillingOptionsSpecified;

                AppHelper.SetListSelectionByValue(BillingTypes, item.BillingType.ToString());
                // The order matters: set the carrier, rebuild the services for it, then select the
                // stored service; selecting the service first would search the old list.
                AppHelper.SetListSelectionByValue(ddlCarrier, item.CarrierAbbreviationOrRateShopGroup);
                ddlCarrier_SelectedIndexChanged(this, new EventArgs() );
                AppHelper.SetListSelectionByValue(ddlService, item.SiteServiceCode);

                // Countries are matched by display text; the ship-from name is upper-cased, and
                // null becomes empty, before matching.
                AppHelper.SetListSelectionByText(ddlBillToCountry, item.BillToCountryName);
                BillingAddressIsSpecified.Checked = item.BillingAddressSpecified;
                BillToCompany.Text = FormatText(item.BillToCompany);
                BillToAddress1.Text = FormatText(item.BillToAddress1);
                BillToAddress2.Text = FormatText(item.BillToAddress2);
                BillToCity.Text = FormatText(item.BillToCity);
                BillToState.Text = FormatText(item.BillToState.Trim());
                BillToZip.Text = FormatText(item.BillToZip.Trim());
                BillToPhone.Text = FormatText(item.BillToPhoneNumber.Trim());

                FromAddressIsSpecified.Checked = item.FromAddressSpecified;
                ShipFromCompany.Text = FormatText(item.ShipFromCompany);
                ShipFromContact.Text = FormatText(item.ShipFromContact);
                ShipFromAddress1.Text = FormatText(item.ShipFromAddress1);
                ShipFromAddress2.Text = FormatText(item.ShipFromAddress2);
                ShipFromCity.Text = FormatText(item.ShipFromCity);
                ShipFromState.Text = FormatText(item.ShipFromState.Trim());
                ShipFromZip.Text = FormatText(item.ShipFromZip.Trim());
                ShipFromPhone.Text = FormatText(item.ShipFromPhoneNumber.Trim());
                AppHelper.SetListSelectionByText(ddlShipFromCountry, (item.ShipFromCountryName ?? string.Empty).ToUpper());
                NotificationEmailSpecified.Checked = item.NotificationEmailsSpecified;
                txtNotificationEmails.Text = item.NotificationEmails;
                // The toggles run after the flags are loaded, so each section's container is
                // enabled exactly when its stored flag is set.
                ToggleBillingAddressVisibility();
                ToggleBillingOptionsVisibility();
                ToggleFromAddressVisibility();
                ToggleShippingMethodVisibility();
                ToggleNotificationEmailsVisibility();                
            }
        }

        /// <summary>
        /// HTML-encodes a value for display, turning null into an empty string; false asks
        /// AntiXssEncoder for numeric character references instead of named entities.
        /// </summary>
        private string FormatText(string value)
        {
            return AntiXssEncoder.HtmlEncode(value ?? string.Empty, false);           
        }

        /// <summary>
        /// Gets the item from page.
        /// </summary>
        /// <returns></returns>
        private CustomerPreferenceResult GetItemFromPage()
        {
            CustomerPreferenceResult boundItem = new CustomerPreferenceResult()
            {
                IsValid = true,
                CustomerPreferenceItem = new CustomerPreferenceItem(CurrentSiteName, CustomerPreferenceCode.Text)
                {
                    AccountNumber = AccountNumber.Text,
                    BillingAddressSpecified = BillingAddressIsSpecified.Checked,
                    BillingOptionsSpecified = BillingOptionsIsSpecified.Checked,
                    BillingType = string.IsNullOrEmpty(BillingTypes.SelectedValue)
                                      ? dsBaseClass.BillingTypeOptions.Shipper
                                      : (dsBaseClass.BillingTypeOptions)Enum.Parse(typeof(dsBaseClass.BillingTypeOptions), BillingTypes.SelectedValue),
                    BillToAddress1 = BillToAddress1.Text,
                    BillToAddress2 = BillToAddress2.Text,
                    BillToCity = BillToCity.Text,
                    BillToCompany = BillToCompany.Text,
                    BillToCountryName = ddlBillToCountry.SelectedItem.Text,
                    BillToState = BillToState.Text,
                    BillToPhoneNumber = BillToPhone.Text,
                    BillToZip = BillToZip.Text,
                    CarrierAbbreviationOrRateShopGroup = GetSelectedValueOrEmpty(ddlCarrier),
                    Description = PreferenceDescription.Text,
                    FromAddressSpecified = FromAddressIsSpecified.Checked,
                    ShipFromAddress1 = ShipFromAddress1.Text,
                    ShipFromAddress2 = ShipFromAddress2.Text,
                    ShipFromCity = ShipFromCity.Text,
                    ShipFromState = ShipFromState.Text,
                    ShipFromCountryName = ddlShipFromCountry.SelectedItem.Text,
                    ShipFromCompany = ShipFromCompany.Text,
                    ShipFromContact = ShipFromContact.Text,
                    ShipFromPhoneNumber = ShipFromPhone.Text,
                    ShipFromZip = ShipFromZip.Text,
                    ShippingMethodSpecified = ShippingMethodIsSpecified.Checked,
                    SiteServiceCode = GetSelectedValueOrEmpty(ddlService),
                    NotificationEmailsSpecified = NotificationEmailSpecified.Checked,
                    NotificationEmails = txtNotificationEmails.Text.Replace(" ", string.Empty)
                }
            };

            // Billing address checks run only when that section is switched on; a bill-to country
            // other than Canada or the United States gets only the country check.
            if (boundItem.CustomerPreferenceItem.BillingAddressSpecified)
            {
                // Check country            
                if (string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.BillToCountryName) || string.Compare(boundItem.CustomerPreferenceItem.BillToCountryName, "-- Select --", true) == 0)
                {
                    // Registration is keyed by type and key, and a later block whose key is
                    // already registered in the same request is not added, so only the first
                    // message per key reaches the browser.
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnbcty", "$.dsNotification('error', 'Billing country is not valid.',0);", true);
                    boundItem.IsValid = false;
                }

                // For Canada, province and postal code are checked through CanadaInfo, and an
                // empty field skips its check.
                if (string.Compare(boundItem.CustomerPreferenceItem.BillToCountryName, "CANADA", true) == 0)
                {
                    if (!string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.BillToState))
                    {
                        if (IsValidProvince(boundItem.CustomerPreferenceItem.BillToState))
                        {
                            // A province longer than two characters is treated as a name and
                            // replaced by its code; a two-character entry is kept as typed.
                            if (boundItem.CustomerPreferenceItem.BillToState.Length > 2)
                            {
                                boundItem.CustomerPreferenceItem.BillToState = GetProvinceCode(boundItem.CustomerPreferenceItem.BillToState);
                            }
                        }
                        else
                        {
                            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnbst", "$.dsNotification('error', 'Billing State is not valid.',0);", true);
                            boundItem.IsValid = false;
                        }
                    }

                    // Validated only when a postal code was entered; an empty one is accepted.
                    if (!string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.BillToZip))
                    {
                        if (!IsValidPostalCodeFormat(boundItem.CustomerPreferenceItem.BillToZip))
                        {
                            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnbcazip", "$.dsNotification('error', 'Billing Zip is not valid.',0);", true);
                            boundItem.IsValid = false;
                        }
                    }
                }              
                  
                // For the United States the checks run in order: state, zip, state against zip,
                // fill a missing state from the zip, then phone.
                if(string.Compare(boundItem.CustomerPreferenceItem.BillToCountryName, "UNITED STATES", true)==0)
                {

                    // These flags let the state-against-zip check run only when each value passed
                    // its own check, so one bad entry does not also raise a mismatch error.
                    bool isStateValid= true;
                    bool isZipValid = true;
                    // State 
                    if (!string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.BillToState))
                    {
                        if (IsValidState(boundItem.CustomerPreferenceItem.BillToState))
                        {
                            // A full state name longer than two characters is replaced by the code
                            // GetStateCode found for it; a two-letter code is left as entered.
                            if (boundItem.CustomerPreferenceItem.BillToState.Length > 2)
                            {
                                boundItem.CustomerPreferenceItem.BillToState = GetStateCode(boundItem.CustomerPreferenceItem.BillToState);
                            }
                        }
                        else
                        {
                            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnbst", "$.dsNotification('error', 'Billing State is not valid.',0);", true);
                            boundItem.IsValid = false;
                            isStateValid = false;
                        }
                    }
                     
                    // Zip
                    if (!string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.BillToZip))
                    {
                        // Uses IsValidZipFormat, which also accepts longer strings that merely
                        // contain five digits.
                        if (!IsValidZipFormat(boundItem.CustomerPreferenceItem.BillToZip))
                        {
                            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnbzip", "$.dsNotification('error', 'Billing Zip is not valid.',0);", true);
                            boundItem.IsValid = false;
                            isZipValid = false;
                        }
                    }

                    // State and Zip
                    if (isStateValid && isZipValid)
                    {
                        // Both fields must be present; with only one given there is nothing to
                        // cross-check.
                        if (!string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.BillToState) && !string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.BillToZip))
                        {
                            if (!IsValidStateZip(boundItem.CustomerPreferenceItem.BillToState, boundItem.CustomerPreferenceItem.BillToZip))
                            {
                                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnbstzip", "$.dsNotification('error', 'Billing State and Billing Zip do not match.',0);", true);
                                boundItem.IsValid = false;
                            }
                        }
                    }

                    // Set state from zip
                    if (string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.BillToState) && !string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.BillToZip))
                    {
                        // Runs after the cross-check, so a state filled in from the zip is not
                        // checked against it again; an unknown zip leaves the state empty.
                        boundItem.CustomerPreferenceItem.BillToState = GetStateCodeFromZip(boundItem.CustomerPreferenceItem.BillToZip) ?? string.Empty;
                    }

                    // Phone
                    string errMessage;
                    // The validator's own message is discarded and a fixed billing message is
                    // shown in its place; this phone check runs only for United States billing
                    // addresses.
                    if (!DomainControlTextPhone.IsValid(boundItem.CustomerPreferenceItem.BillToPhoneNumber, true, out errMessage))
                    {
                        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnbph", "$.dsNotification('error', 'Billing phone number is not valid.',0);", true);
                        boundItem.IsValid = false;
                    }
                }
            }

            // The from address goes through the same checks as a United States billing address,
            // with no country test, because the ship-from country list is fixed in Page_Load.
            if (boundItem.CustomerPreferenceItem.FromAddressSpecified)
            {
                // State 
                bool isStateValid = true;
                // As in the billing checks, these flags stop a mismatch error from being added on
                // top of a failed state or zip check.
                bool isZipValid = true;
                if (!string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.ShipFromState))
                {
                    if (IsValidState(boundItem.CustomerPreferenceItem.ShipFromState))
                    {
                        if (boundItem.CustomerPreferenceItem.ShipFromState.Length > 2)
                        {
                            // A name longer than two characters becomes its two-letter code, for
                            // example a full state name replaced by the code returned from
                            // GetStateCode.
                            boundItem.CustomerPreferenceItem.ShipFromState = GetStateCode(boundItem.CustomerPreferenceItem.ShipFromState);
                        }
                    }
                    else
                    {
                        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnfrmst", "$.dsNotification('error', 'From State is not valid.',0);", true);
                        boundItem.IsValid = false;
                        isStateValid = false;
                    }
                }

                // Zip
                if (!string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.ShipFromZip))
                {
                    // An empty from zip skips this check and, further down, the state lookup from
                    // zip.
                    if (!IsValidZipFormat(boundItem.CustomerPreferenceItem.ShipFromZip))
                    {
                        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnfrmzip", "$.dsNotification('error', 'From Zip is not valid.',0);", true);
                        boundItem.IsValid = false;
                        isZipValid = false;
                    }
                }

                // State and Zip
                if (isStateValid && isZipValid)
                {
                    if (!string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.ShipFromState) && !string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.ShipFromZip))
                    {
                        if (!IsValidStateZip(boundItem.CustomerPreferenceItem.ShipFromState, boundItem.CustomerPreferenceItem.ShipFromZip))
                        {
                            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnfrmstzip", "$.dsNotification('error', 'From State and From Zip do not match.',0);", true);
                            boundItem.IsValid = false;
                        }
                    }
                }

                // Set state from zip
                if (string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.ShipFromState) && !string.IsNullOrWhiteSpace(boundItem.CustomerPreferenceItem.ShipFromZip))
                {
                    // Only fills an empty state; an unknown zip leaves it empty rather than null.
                    boundItem.CustomerPreferenceItem.ShipFromState = GetStateCodeFromZip(boundItem.CustomerPreferenceItem.ShipFromZip) ?? string.Empty;
                }

                // Phone
                string errMessage;
                // Required even when every other from-address field is empty, as long as the
                // section is switched on.
                if (!DomainControlTextPhone.IsValid(boundItem.CustomerPreferenceItem.ShipFromPhoneNumber, true, out errMessage))
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnfrmph", "$.dsNotification('error', 'From phone number is not valid.',0);", true);
                    boundItem.IsValid = false;
                }
            }

            // Only checked when notification emails are switched on; otherwise the typed text is
            // saved, with its spaces removed.
            if (boundItem.CustomerPreferenceItem.NotificationEmailsSpecified)
            {
                // validate notification email separated by comma
                if (boundItem.CustomerPreferenceItem.NotificationEmails.Length < 5)
                {
                    // Any list shorter than five characters is rejected, for example "a@b" at
                    // three characters.
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnfrmst", "$.dsNotification('error', 'Notification emails required',0);", true);
                    boundItem.IsValid = false;
                }

                var emailAddresses = boundItem.CustomerPreferenceItem.NotificationEmails
                    .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var email in emailAddresses)
                {
                    try
                    {
                        var regex = new Regex(@"^(\b[\w\.\-\+]+@[\w\.\-]+\.\w{2,}\b)?$");
                        if (!regex.IsMatch(email))
                        {
                            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnfrmst", "$.dsNotification('error', 'Notification email is not valid.',0);", true);
                            boundItem.IsValid = false;
                        }
                    }
                    catch
                    {
                        // Any exception raised while matching is reported as the same
                        // invalid-email error.
                        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "cpnfrmst", "$.dsNotification('error', 'Notification email is not valid.',0);", true);
                        boundItem.IsValid = false;
                    }
                }

                // The joined list is written back to the item and the textbox even when validation
                // failed, so the user sees the cleaned list.
                boundItem.CustomerPreferenceItem.NotificationEmails = string.Join(",", emailAddresses);
                txtNotificationEmails.Text = boundItem.CustomerPreferenceItem.NotificationEmails;
            }

            return boundItem;
        }

        /// <summary>
        /// Determines whether [is valid state zip] [the specified state].
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="zip">The zip.</param>
        /// <returns>
        /// 	<c>true</c> if [is valid state zip] [the specified state]; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsValidStateZip(string state, string zip)
        {
            // When the "AddressPatternsDisabled" setting equals "True", every state and zip pair
            // is accepted without a lookup.
            if (SettingsHelper.ApplicationSettingEquals("AddressPatternsDisabled", bool.TrueString))
            {
                return true;
            }
            // Valid only when the lookup returns a record whose state code equals the given state,
            // ignoring case; no record means invalid.
            var data = StandardPostalServiceStateZipCodeInfo.Find(state, zip);
            return (data != null && string.Compare(state, data.StateCode, true) == 0);
        }

        /// <summary>
        /// Determines whether [is valid zip format] [the specified zip].
        /// </summary>
        /// <param name="zip">The zip.</param>
        /// <returns>
        /// 	<c>true</c> if [is valid zip format] [the specified zip]; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsValidZipFormat(string zip)
        {
            // Neither pattern is anchored, so a match anywhere in the string counts: "12345-6789"
            // and "ZIP 12345" pass, "1234" fails.
            if (Regex.IsMatch(zip, @"\d{5}-\d{4}"))
            {
                return true;
            }
            else if (Regex.IsMatch(zip, @"\d{5}"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is state in list] [the specified state].
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        /// 	<c>true</c> if [is state in list] [the specified state]; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsValidState(string state)
        {
            // A state is valid when the postal lookup can turn it into a code, so this and
            // GetStateCode share one lookup rule.
            return GetStateCode(state) != null;
        }

        /// <summary>
        /// Gets the state code from zip.
        /// </summary>
        /// <param name="zip">The zip.</param>
        /// <returns></returns>
        protected string GetStateCodeFromZip(string zip)
        {
            // Looks up by zip alone and returns null when nothing is found; callers turn that null
            // into an empty string.
            var data = StandardPostalServiceStateZipCodeInfo.Find(zip);
            return (data != null ? data.StateCode : null);
        }

        /// <summary>
        /// Gets the state code.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns></returns>
        protected string GetStateCode(string state)
        {
            // Returns null when GetState finds no match, which IsValidState reads as an invalid
            // state.
            var data = StandardPostalServiceStateZipCodeInfo.GetState(state);
            return (data != null ? data.StateCode : null);
        }

        /// <summary>
        /// Toggles the billing options visibility.
        /// </summary>
        protected void ToggleBillingOptionsVisibility()
        {
            // Enables or disables the container rather than hiding it, following the checkbox
            // state.
            if (BillingOptionsIsSpecified.Checked)
            {
                BillingOptionsContainer.Enabled = true;
            }
            if (!BillingOptionsIsSpecified.Checked)
            {
                BillingOptionsContainer.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles the billing address visibility.
        /// </summary>
        protected void ToggleBillingAddressVisibility()
        {
            if (BillingAddressIsSpecified.Checked)
            {
                BillingAddressContainer.Enabled = true;
                // When the section is switched on with the first country entry selected, the
                // default country is applied in its place.
                if (ddlBillToCountry.SelectedIndex == 0)
                {
                    AppHelper.SetDefaultCountry(ddlBillToCountry);
                }
            }
            if (!BillingAddressIsSpecified.Checked)
            {
                BillingAddressContainer.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles the notification emails visibility.
        /// </summary>
        protected void ToggleNotificationEmailsVisibility()
        {
            // The edit button and the textbox follow the checkbox in opposite senses because
            // HtmlButton uses Disabled.
            btnEditPrefEmails.Disabled = !NotificationEmailSpecified.Checked;
            txtNotificationEmails.Enabled = NotificationEmailSpecified.Checked;
        }

        /// <summary>
        /// Toggles the shipping method visibility.
        /// </summary>
        protected void ToggleShippingMethodVisibility()
        {
            if (ShippingMethodIsSpecified.Checked)
            {
                ShippingMethodContainer.Enabled = true;
            }
            if (!ShippingMethodIsSpecified.Checked)
            {
                ShippingMethodContainer.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles the from address visibility.
        /// </summary>
        protected void ToggleFromAddressVisibility()
        {
            if (FromAddressIsSpecified.Checked)
            {
                FromAddressContainer.Enabled = true;
            }
            if (!FromAddressIsSpecified.Checked)
            {
                FromAddressContainer.Enabled = false;
            }
        }

        /// <summary>
        /// Gets the selected value or empty.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns></returns>
        protected string GetSelectedValueOrEmpty(DropDownList list)
        {
            // An empty list has no selected item and yields an empty string instead of a value.
            if (list.SelectedItem == null)
            {
                return string.Empty;
            }
            return list.SelectedValue ?? string.Empty;
        }

        /// <summary>
        /// Province validation is left to CanadaInfo; it accepts whatever forms CanadaInfo accepts.
        /// </summary>
        protected bool IsValidProvince(string province)
        {
            return CanadaInfo.IsValidProvince(province);
        }

        protected string GetProvinceCode(string province)
        {
            // A null code becomes an empty string, so BillToState is never set to null here.
            return CanadaInfo.GetProvinceCode(province) ?? string.Empty;
        }

        /// <summary>
        /// Postal code format rules come from CanadaInfo, not from the zip patterns used for the
        /// United States.
        /// </summary>
        protected bool IsValidPostalCodeFormat(string zip)
        {
            return CanadaInfo.IsValidPostalCodeFormat(zip);
        }

        #region Initial Data Load
        /// <summary>
        /// Handles the Selecting event of the preferenceDataSource control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs"/> instance containing the event data.</param>
        protected void preferenceDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The site name comes from session state here, while the rest of the page uses
            // CurrentSiteName.
            e.InputParameters["siteName"] = Session["SiteName"];
            e.InputParameters["filterText"] = filter.Text;
        }
        #endregion
        #region Grid Navigation
        /// <summary>
        /// The edit pane is loaded only when some row on the current grid page has the selected
        /// index; otherwise the handler does nothing.
        /// </summary>
        protected void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (GridViewRow row in preferencesGrid.Rows)
            {
                if (row.RowIndex == preferencesGrid.SelectedIndex)
                {
                    // Clearing first keeps values from the previous preference out of the pane
                    // when the new one is missing fields or is not found.
                    ClearEditPane();
                    BindToSelectedPreference();
                    return;
                }
            }
        }

        protected void PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // A selected index points at a row on the old page, so the selection is dropped and
            // the pane disabled on every page change.
            preferencesGrid.PageIndex = e.NewPageIndex;
            preferencesGrid.SelectedIndex = -1;
            ClearAndDisable();
        }
        #endregion

        #region Event Handlers
        protected void ShippingMethodIsSpecified_CheckedChanged(object sender, EventArgs e)
        {
            ToggleShippingMethodVisibility();
        }

        protected void FromAddressIsSpecified_CheckedChanged(object sender, EventArgs e)
        {
            ToggleFromAddressVisibility();
        }

        protected void BillingOptionsIsSpecified_CheckedChanged(object sender, EventArgs e)
        {
            ToggleBillingOptionsVisibility();
        }

        protected void BillingAddressIsSpecified_CheckedChanged(object sender, EventArgs e)
        {
            ToggleBillingAddressVisibility();
        }

        protected void NotificationEmailSpecified_CheckedChanged(object sender, EventArgs e)
        {
            ToggleNotificationEmailsVisibility();
        }
        #endregion

        #region Data Actions
        /// <summary>
        /// Swaps the grid to a one-row in-memory list holding a placeholder item so the user edits
        /// a new preference in place.
        /// </summary>
        protected void addNewPreference_Click(object sender, EventArgs e)
        {
            preferencesGrid.DataSource = new List<CustomerPreferenceItem>()
                                             {
                                                 new CustomerPreferenceItem(CurrentSiteName, "New Preference")
                                             };
            // GridView raises an error when both DataSource and DataSourceID are set, so the ID is
            // cleared before DataBind.
            preferencesGrid.DataSourceID = null;
            preferencesGrid.DataBind();
            ClearEditPane();
            preferenceCodeTitle.Text = "New";
            ((Button)preferencesGrid.Rows[0].FindControl("editButton")).Style.Add("visibility", "hidden");
            // In new mode only Add and Cancel stay visible; ButtonCancel_Click, ButtonAdd_Click
            // and filterButton_Click restore the normal set.
            ButtonDelete.Visible = false;
            ButtonCancel.Visible = true;
            ButtonAdd.Visible = true;
            Button1.Visible = false;
            filter.Text = string.Empty;

            CustomerPreferenceCode.Focus();
            // The code text is selected whenever the box gains focus, so typing replaces the
            // placeholder code at once.
            CustomerPreferenceCode.Attributes.Add("onfocusin", "select();");
            // Marks the single placeholder row as selected so the grid shows which item is being
            // edited.
            preferencesGrid.SelectedIndex = 0;
        }

        /// <summary>
        /// Leaves new mode: the data source comes back, the selection is dropped, and the pane is
        /// disabled.
        /// </summary>
        protected void ButtonCancel_Click(object sender, EventArgs e)
        {
            ClearAndDisable();
            preferencesGrid.DataSourceID = "preferenceDataSource";
            preferencesGrid.SelectedIndex = -1;
            ButtonDelete.Visible = true;
            ButtonCancel.Visible = true;
            ButtonAdd.Visible = false;
            Button1.Visible = true;
        }

        protected void ButtonDelete_Click(object sender, EventArgs e)
        {
            // Deletes the preference named by the "PreferenceCode" query-string value, like
            // BindToSelectedPreference, then rebinds the grid without a selection.
            CustomerPreferenceHelper.Delete(new CustomerPreferenceItem(CurrentSiteName, Request.QueryString.Get("PreferenceCode")));
            preferencesGrid.SelectedIndex = -1;
            preferencesGrid.DataBind();
            ClearAndDisable();
        }

        protected void ButtonAdd_Click(object sender, EventArgs e)
        { 			  
			// When validation fails nothing is saved; the pane keeps its values and the
			// notifications queued by GetItemFromPage are shown.
			CustomerPreferenceResult result = GetItemFromPage();
            if (result.IsValid)
            {
                // After saving, the grid goes back to the data source and to page 0, and the pane
                // is disabled.
                CustomerPreferenceHelper.Save(result.CustomerPreferenceItem  );
                preferencesGrid.DataSourceID = "preferenceDataSource";
                
                ButtonDelete.Visible = true;
                ButtonCancel.Visible = true;
                ButtonAdd.Visible = false;
                Button1.Visible = true;
                ClearAndDisable();
                preferencesGrid.SetPageIndex(0);
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        { 		
			// Saving an existing preference shares the same validation path as adding one.
			CustomerPreferenceResult result = GetItemFromPage();
			if (result.IsValid)
            {
				 CustomerPreferenceItem item = result.CustomerPreferenceItem ;
				CustomerPreferenceHelper.Save(item);			 
                // Removes the cached CustomerPreferenceData for this site and code so later reads
                // do not return the version from before the save.
                CacheManager.Remove<CustomerPreferenceData>(new SitePreferenceCodeCacheKey(item.SiteName, item.PreferenceCode)); 
                // The pane is cleared and reloaded from the store, so it shows the values as
                // saved, including any state codes filled in during validation.
                ClearEditPane();
                BindToSelectedPreference();
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "customerpreferencenotification", "$.dsNotification('success', 'Saved.',5);", true);
            }
        }   

        #endregion
  
        protected void preferenceGrid_PreRender(object sender, EventArgs e)
		{
			// Shows the bottom pager whenever the grid has created one.
			GridViewRow bottomPagerRow = preferencesGrid.BottomPagerRow;
			if (bottomPagerRow != null)
            {
                bottomPagerRow.Visible = true;
            }
		}

        protected void filterButton_Click(object sender, EventArgs e)
        {
            // Leaves new mode if it was active and returns to the data source on page 0; the
            // Selecting handler then passes the filter text on the next bind.
            ClearAndDisable();
            preferencesGrid.DataSourceID = "preferenceDataSource";
            preferencesGrid.SelectedIndex = -1;
            preferencesGrid.SetPageIndex(0);
            ButtonDelete.Visible = true;
            ButtonCancel.Visible = true;
            ButtonAdd.Visible = false;
            Button1.Visible = true;
        }
	}
}

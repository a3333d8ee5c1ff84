/*
 * Web form for viewing and editing user address books: a user dropdown (every user of the site for
 * administrators, only the logged-in user otherwise) drives a filtered grid fed by an
 * ObjectDataSource, and an edit pane shows the selected entry. A selection clears the pane and
 * fills it from the entry named by the LookupID query value; saving reads the pane back, where a
 * missing ID means add and a present ID means edit. The text "*ALL*" in UserName marks an entry
 * for all sites, which clears and disables the carrier, service, account and preference controls.
 * Carrier lists must load before a carrier is selected, and services and accounts before theirs.
 * Session keys "UserName", "UserGroup" and "addressBookMode" are shared state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using System.Web;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.UserAddressBook;
using WeltaZo.Web.Components;
using System.Web.Security;
using System.Web.Security.AntiXss;
using System.Web.UI;
using System.Web.UI.HtmlControls;


namespace WeltaZo.Web.CustomerService
{
    [ViewableForm("User Address Book", "CustomerService/UserAddressBookContent", true)]
    public partial class UserAddressBookContent : BasePage {
        private DataServices dataServices = new DataServices();
        protected void Page_Load(object sender, EventArgs e) {
            // Lists are filled only on the first request; postbacks keep their items through view
            // state.
            if (!Page.IsPostBack) {
                BindOptions();
                ShipToCountrySelection.Items.AddRange(ListOfCountryNames.ToListItems());
                AppHelper.SetDefaultCountry(ShipToCountrySelection);
                Clear(false);

            }
        }

        /// <summary>
        /// Non-administrators get a single entry, their own name, so they can only reach their own
        /// book.
        /// </summary>
        protected void BindOptions()
        {
            userBookList.Items.Clear();
            // populate dropdown with current user only
            userBookList.Items.Add(LoggedInUser);

            if (LoggedInUserGroup == "Administrator")
            {
                userBookList.Items.Clear();
                // FindByText returns null if the logged-in user is not among the site's users, so
                // that user must be in the bound list.
                userBookList.DataSource = GetUsers(CurrentSiteName);
                userBookList.DataBind();

                // default should be the current user 
                userBookList.Items.FindByText(LoggedInUser).Selected = true;


            }
        }

        /// <summary>
        /// Returns user names from the first table of the result, or an empty list when the data
        /// set is null or has no rows.
        /// </summary>
        protected List<string> GetUsers(string siteName)
        {
            var data = new DataServices();
            List<string> users = new List<string>();
            DataSet ds = data.ListUsersBySite(siteName);
            
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    users.Add(row["UserName"].ToString());
                }
            }
            return users;
        }

        /// <summary>
        /// Resets every edit field, then hides the buttons and reloads the carrier list for the
        /// selected user; enabled decides whether the pane can be edited.
        /// </summary>
        private void Clear(bool enabled) {
            UserName.Text = string.Empty;
            addressBookIDTitle.Text = string.Empty;
            LookupID.Text = string.Empty;

            ShipToCustomer.Text = string.Empty;
            ShipToCompany.Text = string.Empty;
            ShipToContact.Text = string.Empty;
            ShipToAddress1.Text = string.Empty;
            ShipToAddress2.Text = string.Empty;
            ShipToAddress3.Text = string.Empty;
            ShipToCity.Text = string.Empty;
            ShipToState.Text = string.Empty;
            ShipToZip.Text = string.Empty;
            ShipToPhone.Text = string.Empty;
            ShipToEmail.Text = string.Empty;
            ShipToIsResidential.Checked = false;
            ShipToReference.Text = string.Empty;
            AppHelper.SetDefaultCountry(ShipToCountrySelection);

            FromCompany.Text = string.Empty;
            FromContact.Text = string.Empty;
            FromAddress1.Text = string.Empty;
            FromCity.Text = string.Empty;
            FromState.Text = string.Empty;
            FromZip.Text = string.Empty;
            FromReference.Text = string.Empty;
            FromPhone.Text = string.Empty;

            PreferenceCode.Text = string.Empty;

            EditPane.Disabled = !enabled;

            ToggleAddButtons(false);
            ToggleEditButtons(false);
            // SetSiteSpecific(false) writes the selected user's name back into UserName, which was
            // emptied above.
            SetSiteSpecific(false);

            // Runs after SetSiteSpecific has rebound the carriers, leaving the placeholder-topped
            // list with no selection and the dependent lists empty.
            CarrierSelection.ClearSelection();
            ServiceSelection.Items.Clear();
            SiteAccountSelection.Items.Clear();

            ToggleControls(enabled);
        }

        private void ToggleControls(bool enabled) {
            UserName.Enabled = enabled;
            addressBookIDTitle.Enabled = enabled;
            LookupID.Enabled = enabled;

            ShipToCustomer.Enabled = enabled;
            ShipToCompany.Enabled = enabled;
            ShipToContact.Enabled = enabled;
            ShipToAddress1.Enabled = enabled;
            ShipToAddress2.Enabled = enabled;
            ShipToAddress3.Enabled = enabled;
            ShipToCity.Enabled = enabled;
            ShipToState.Enabled = enabled;
            ShipToZip.Enabled = enabled;
            ShipToPhone.Enabled = enabled;
            ShipToEmail.Enabled = enabled;
            ShipToIsResidential.Checked = false;
            ShipToReference.Enabled = enabled;
            AppHelper.SetDefaultCountry(ShipToCountrySelection);

            FromCompany.Enabled = enabled;
            FromContact.Enabled = enabled;
            FromAddress1.Enabled = enabled;
            FromCity.Enabled = enabled;
            FromState.Enabled = enabled;
            FromZip.Enabled = enabled;
            FromReference.Enabled = enabled;
            FromPhone.Enabled = enabled;

            PreferenceCode.Enabled = enabled;

            ShipToCountrySelection.Enabled = enabled;

            CarrierSelection.Enabled = enabled;
            ServiceSelection.Enabled = enabled;
            SiteAccountSelection.Enabled = enabled;
        }

        /// <summary>
        /// A new item for each call, so every list gets its own placeholder; its empty value is
        /// what GetListItemValue returns while it is selected.
        /// </summary>
        private ListItem DefaultListItem{
            get{return new ListItem("-- Select --", "");}
        }

        /// <summary>
        /// Does nothing when the query has no LookupID or when no entry is found for the selected
        /// user.
        /// </summary>
        protected void BindSelectedToForm() {
            var lookupId = Request.QueryString.Get("LookupID");
            if(string.IsNullOrEmpty(lookupId)) return;

            UserAddressBookInfo userAddress = UserAddressBookModifier.GetAddressByLookupId(userBookList.SelectedItem.ToString(), lookupId);
            if(userAddress == null) return;

            // An empty selected user name is shown as "*ALL*", which later switches the pane to
            // the all-sites mode.
            UserName.Text = string.IsNullOrEmpty(userBookList.SelectedItem.ToString()) ? "*ALL*" : FormatText(userBookList.SelectedItem.ToString());
            GlobalAddressBookID.Text = FormatText(userAddress.UserAddressBookID.ToString());
            addressBookIDTitle.Text = FormatText(userAddress.LookupID);
            LookupID.Text = FormatText(userAddress.LookupID);

            ShipToCustomer.Text = FormatText(userAddress.ShipToCustomer);
            ShipToCompany.Text = FormatText(userAddress.ShipToCompany);
            ShipToContact.Text = FormatText(userAddress.ShipToContact);
            ShipToAddress1.Text = FormatText(userAddress.ShipToAddress1);
            ShipToAddress2.Text = FormatText(userAddress.ShipToAddress2);
            ShipToAddress3.Text = FormatText(userAddress.ShipToAddress3);
            ShipToCity.Text = FormatText(userAddress.ShipToCity);
            ShipToState.Text = FormatText(userAddress.ShipToState);
            ShipToZip.Text = FormatText(userAddress.ShipToZip);
            ShipToPhone.Text = FormatText(userAddress.ShipToPhone);
            ShipToEmail.Text = FormatText(userAddress.ShipToEmail);
            ShipToIsResidential.Checked = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetIndicator(userAddress.ShipToIsResidential);
            ShipToReference.Text = FormatText(userAddress.ShipToReference);
            // The country is uppercased before matching the list values.
            AppHelper.SetListSelectionByValue(ShipToCountrySelection, userAddress.ShipToCountry.ToUpper());

            FromCompany.Text = FormatText(userAddress.FromCompany);
            FromContact.Text = FormatText(userAddress.FromContact);
            FromAddress1.Text = FormatText(userAddress.FromAddress1);
            FromCity.Text = FormatText(userAddress.FromCity);
            FromState.Text = FormatText(userAddress.FromState);
            FromZip.Text = FormatText(userAddress.FromZip);
            FromPhone.Text = FormatText(userAddress.FromPhone);
            FromReference.Text = FormatText(userAddress.FromReference);

            // The all-sites branch returns early, so PreferenceCode stays empty as
            // SetSiteSpecific(true) left it.
            if (UserName.Text == "*ALL*")
            {
                SetSiteSpecific(true);
                return;
            } else {
                SetSiteSpecific(false);
                // Carriers are bound and selected before LoadCarrierServicesAndAccounts reads the
                // chosen carrier; reversing these steps would leave the service and account lists
                // empty.
                LoadSiteCarriers();
                AppHelper.SetListSelectionByValue(CarrierSelection, userAddress.Carrier);
                LoadCarrierServicesAndAccounts();
                AppHelper.SetListSelectionByValue(ServiceSelection, userAddress.Service);
                AppHelper.SetListSelectionByValue(SiteAccountSelection, userAddress.SiteAccount);
            }

            PreferenceCode.Text = FormatText(userAddress.PreferenceCode);
        }
        /// <summary>
        /// HTML-encodes with numeric rather than named entities; null becomes an empty string.
        /// </summary>
        private string FormatText(string value) { return AntiXssEncoder.HtmlEncode(value ?? string.Empty, false); }

        /// <summary>
        /// True switches to all-sites mode (clears and disables the site controls); false restores
        /// the selected user's name and reloads that site's carriers.
        /// </summary>
        protected void SetSiteSpecific(bool isAll)
        {
            if (isAll)
            {
                UserName.Text = "*ALL*";
                CarrierSelection.Items.Clear();
                CarrierSelection.Enabled = false;
                ServiceSelection.Items.Clear();
                ServiceSelection.Enabled = false;
                SiteAccountSelection.Items.Clear();
                SiteAccountSelection.Enabled = false;
                PreferenceCode.Text = string.Empty;
                PreferenceCode.Enabled = false;
            }
            else
            {
                UserName.Text = userBookList.SelectedItem.ToString();
                CarrierSelection.Enabled = true;
                ServiceSelection.Enabled = true;
                SiteAccountSelection.Enabled = true;
                PreferenceCode.Enabled = true;
                LoadSiteCarriers();
            }
        }

        protected void LoadSiteCarriers()
        {
            // No site or an all-sites entry leaves all three lists empty, with no placeholder
            // item.
            if (string.IsNullOrEmpty(CurrentSiteName) || string.Compare(UserName.Text, "*ALL*", true) == 0)
            {
                CarrierSelection.Items.Clear();
                ServiceSelection.Items.Clear();
                SiteAccountSelection.Items.Clear();
                return;
            }
            // Site-Specific Carrier Codes
            CarrierSelection.DataSource = AppHelper.SiteCarrierAbbreviations(CurrentSiteName);
            CarrierSelection.DataBind();
            // Index 0 is the placeholder, which LoadCarrierServicesAndAccounts treats as no
            // carrier.
            CarrierSelection.Items.Insert(0, DefaultListItem);
        }
       
        protected void LoadCarrierServicesAndAccounts()
        {
            // Index -1 (nothing selected) and 0 (the placeholder) both mean no carrier, so the
            // dependent lists are emptied.
            if (CarrierSelection.SelectedIndex < 1)
            {
                ServiceSelection.Items.Clear();
                SiteAccountSelection.Items.Clear();
                return;
            }

            // Site-specific shipment service codes
            ServiceSelection.DataSource = AppHelper.SiteCarrierServiceCodes(CurrentSiteName, CarrierSelection.Text);
            // DropDownList.Text is the selected value, so the carrier code keys both lookups.
            ServiceSelection.DataBind();
            ServiceSelection.Items.Insert(0, DefaultListItem);

            // Site-specific carrier account codes
            SiteAccountSelection.DataSource = GetAccounts(CurrentSiteName, CarrierSelection.Text);
            SiteAccountSelection.DataBind();
            SiteAccountSelection.Items.Insert(0, DefaultListItem);
        }

        /// <summary>
        /// Collects the AccountNumber column of the first table; an empty or null result gives an
        /// empty list.
        /// </summary>
        protected List<string> GetAccounts(string siteName, string carrierAbbreviation)
        {
            var data = new DataServices();
            List<string> accounts = new List<string>();
            DataSet ds = data.ListSiteAccounts(siteName, carrierAbbreviation);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    accounts.Add(row["AccountNumber"].ToString());
                }
            }
            return accounts;
        }

        protected UserAddressBookInfo GetAddressFromForm()
        {
            var userAddressBookID = GetUserAddressBookID();
            // "*ALL*" is stored as a null user name, a missing or non-numeric ID becomes -1, and
            // the residential box becomes "Y" or an empty string.
            var address = new UserAddressBookInfo
            {
                UserName = UserName.Text == "*ALL*" ? null : UserName.Text,
                UserAddressBookID = userAddressBookID.GetValueOrDefault(-1),
                LookupID = LookupID.Text.Trim(),
                ShipToCustomer = ShipToCustomer.Text.Trim(),
                ShipToCompany = ShipToCompany.Text.Trim(),
                ShipToContact = ShipToContact.Text.Trim(),
                ShipToAddress1 = ShipToAddress1.Text.Trim(),
                ShipToAddress2 = ShipToAddress2.Text.Trim(),
                ShipToAddress3 = ShipToAddress3.Text.Trim(),
                ShipToCity = ShipToCity.Text.Trim(),
                ShipToState = ShipToState.Text.Trim(),
                ShipToZip = ShipToZip.Text.Trim(),
                ShipToCountry = ShipToCountrySelection.Text.Trim(),
                ShipToPhone = ShipToPhone.Text.Trim(),
                ShipToEmail = ShipToEmail.Text.Trim(),
                ShipToIsResidential = ShipToIsResidential.Checked ? "Y" : "",
                ShipToReference = ShipToReference.Text.Trim(),

                FromCompany = FromCompany.Text.Trim(),
                FromContact = FromContact.Text.Trim(),
                FromAddress1 = FromAddress1.Text.Trim(),
                FromCity = FromCity.Text.Trim(),
                FromState = FromState.Text.Trim(),
                FromZip = FromZip.Text.Trim(),
                FromPhone = FromPhone.Text.Trim(),
                FromReference = FromReference.Text.Trim(),

                Carrier = GetListItemValue(CarrierSelection),
                Service = GetListItemValue(ServiceSelection),
                SiteAccount = GetListItemValue(SiteAccountSelection),
                PreferenceCode = PreferenceCode.Text.Trim(),
            };
            return address;
        }

        /// <summary>
        /// An empty list yields an empty string instead of a null SelectedItem error.
        /// </summary>
        private string GetListItemValue(DropDownList list)
        {
            if (list.SelectedItem == null) return string.Empty;

            return list.SelectedItem.Value;
        }

        /// <summary>
        /// Null when the hidden ID box is empty or not an integer; callers turn that into -1, the
        /// new-entry marker.
        /// </summary>
        protected int? GetUserAddressBookID() {
            int idOut;
            if (!string.IsNullOrEmpty(GlobalAddressBookID.Text) && int.TryParse(GlobalAddressBookID.Text, out idOut)) 
                return idOut;
            
            return null;
        }

        protected void ToggleAddButtons(bool visible) {
            ButtonAddNew.Visible = visible;
            ButtonCancel.Visible = visible;
        }
        protected void ToggleEditButtons(bool visible) {
            ButtonCancel.Visible = visible;
            ButtonSave.Visible = visible;
            ButtonDelete.Visible = visible;
        }

        /// <summary>
        /// LookupID, first address line, city and country must all be non-empty; ButtonAddNew_Click
        /// checks this before saving.
        /// </summary>
        protected bool ValidateNewAddress(UserAddressBookInfo address) {
            if (string.IsNullOrEmpty(address.LookupID) ||
                string.IsNullOrEmpty(address.ShipToAddress1) ||
                string.IsNullOrEmpty(address.ShipToCity) ||
                string.IsNullOrEmpty(address.ShipToCountry))
                return false;

            return true;
        }

        /// <summary>
        /// Clear(true) runs first so the values bound next are not wiped and the pane is editable.
        /// </summary>
        protected void OnSelectedIndexChanged(object sender, EventArgs e) {
            Clear(true);
            BindSelectedToForm();
            ToggleEditButtons(true);
        }

        /// <summary>
        /// Passes the selected user and the filter box text to the data source's select method.
        /// </summary>
        protected void addressBookDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e) {
            e.InputParameters["userName"] = userBookList.SelectedItem.ToString();
            e.InputParameters["filterText"] = filter.Text;
        }

        protected void addressGrid_RowDataBound(object sender, GridViewRowEventArgs e) {
        }

        /// <summary>
        /// Drops any row selection and rebinds through the ObjectDataSource, then moves back to the
        /// first page.
        /// </summary>
        protected void filterButton_Click(object sender, EventArgs e) {
            Clear(false);
            addressGrid.SelectedIndex = -1;
            // Restores the data source ID, which addNewAddress_Click sets to null when it binds
            // its placeholder row.
            addressGrid.DataSourceID = "addressBookDataSource";
            addressGrid.DataBind();

            // Reposition to page 1
            addressGrid.SetPageIndex(0);
        }

        /// <summary>
        /// An ID of -1 adds the entry under the name in the pane (null for all sites); any other ID
        /// edits that entry. No field check runs here.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e) {
            UserAddressBookInfo address = GetAddressFromForm();
            if (address.UserAddressBookID == -1) {
                UserAddressBookModifier.Add(address.UserName, address);
            } else {
                UserAddressBookModifier.Edit(address.UserAddressBookID, address);
            }
            Clear(false);
            addressGrid.SelectedIndex = -1;
            addressGrid.DataSourceID = "addressBookDataSource";
            addressGrid.DataBind();
        }

        protected void ButtonDeleteCommand_Click(object sender, EventArgs e) {

            if (!string.IsNullOrEmpty(GlobalAddressBookID.Text)) {
                string mode;
                UserAddressBookModifier.Delete(int.Parse(GlobalAddressBookID.Text), UserName.Text, out mode);
                // Stores the mode that Delete reports in session for later requests.
                Session["addressBookMode"] = mode;
                Clear(false);
                addressGrid.SelectedIndex = -1;
                addressGrid.DataBind();
            }
        }

        /// <summary>
        /// Nothing is saved when a required field is empty. New entries go to the user selected in
        /// the dropdown rather than the name in the pane.
        /// </summary>
        protected void ButtonAddNew_Click(object sender, EventArgs e)
        {
            UserAddressBookInfo address = GetAddressFromForm();
            if (ValidateNewAddress(address)) 
            {
                if (address.UserAddressBookID == -1) 
                    UserAddressBookModifier.Add(userBookList.SelectedItem.ToString(), address);
                else 
                    UserAddressBookModifier.Edit(address.UserAddressBookID, address);

                Clear(false);
                addressGrid.SelectedIndex = -1;
                addressGrid.DataSourceID = "addressBookDataSource";
                addressGrid.DataBind();
            }
        }

        protected void ButtonCancel_Click(object sender, EventArgs e) {
            Clear(false);
            addressGrid.SelectedIndex = -1;
            addressGrid.DataSourceID = "addressBookDataSource";
            addressGrid.DataBind();
        }

        /// <summary>
        /// Shows a single placeholder row in place of the real grid data and opens an empty,
        /// editable pane for a new entry.
        /// </summary>
        protected void addNewAddress_Click(object sender, EventArgs e) {
            var newAddress = new List<UserAddressBookInfo>() { 
                new UserAddressBookInfo()
                { LookupID ="ID",ShipToCompany = "", ShipToContact = "New Address Entry", ShipToAddress1 = "Address", ShipToState = "State", ShipToCity = "City", ShipToZip = "Postal Code", ShipToCustomer = "" }
            };
            addressGrid.DataSource = newAddress;
            // The data source ID is cleared because a GridView throws when both DataSource and
            // DataSourceID are set.
            addressGrid.DataSourceID = null;
            addressGrid.DataBind();
            Clear(true);

            Session["addressBookMode"] = "1";

            // Hides the third cell of the placeholder row and selects that row.
            addressGrid.Rows[0].Cells[2].Visible = false;
            addressGrid.SelectedIndex = 0;
            ToggleAddButtons(true);
        }

        /// <summary>
        /// Clears the selection and the pane so an entry from the old page is not left open.
        /// </summary>
        protected void PageIndexChanging(object sender, GridViewPageEventArgs e) {
            addressGrid.SelectedIndex = -1;
            Clear(false);
        }

        protected void CarrierSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCarrierServicesAndAccounts();
        }

        /// <summary>
        /// A checked box switches the pane to all-sites mode.
        /// </summary>
        protected void ForAllSites_CheckedChanged(object sender, EventArgs e) {
            SetSiteSpecific(ForAllSites.Checked);
        }

        #region AddressGrid Bottom Pager Row Force Visible
        /// <summary>
        /// The bottom pager row does not show after the first select.  This forces it to be visible.
        /// </summary>
        protected void addressGrid_PreRender(object sender, EventArgs e) {
            // Shows the bottom pager again whenever it exists but is hidden.
            var bottomPagerRow = addressGrid.BottomPagerRow;
            if (bottomPagerRow != null && !bottomPagerRow.Visible) bottomPagerRow.Visible = true;
        }
        #endregion

        /// <summary>
        /// Both fall back to "UNKNOWN" when the session value is missing or not a string.
        /// </summary>
        public string LoggedInUser { get { return (Session["UserName"] as string ?? "UNKNOWN"); } }
        public string LoggedInUserGroup { get { return (Session["UserGroup"] as string ?? "UNKNOWN"); } }

        /// <summary>
        /// Exports the logged-in user's whole book through the export handler; the name is
        /// URL-encoded for the query string.
        /// </summary>
        protected void ExportAll_Click(object sender, EventArgs e) {
            Response.Redirect("~/CustomerService/AddressBookExportHandler.ashx?un=" + AntiXssEncoder.UrlEncode(LoggedInUser));
        }

        /// <summary>
        /// Same as ExportAll_Click, but also passes the filter box text so the file matches the
        /// filtered grid.
        /// </summary>
        protected void ExportCurrent_Click(object sender, EventArgs e) {
            Response.Redirect("~/CustomerService/AddressBookExportHandler.ashx?un=" + AntiXssEncoder.UrlEncode(LoggedInUser) + "&filter=" + AntiXssEncoder.UrlEncode(filter.Text));
        }

        /// <summary>
        /// Changing the user reloads the grid for that user and moves back to the first page.
        /// </summary>
        protected void userBookList_SelectedIndexChanged(object sender, EventArgs e) {
            Clear(false);
            addressGrid.SelectedIndex = -1;
            addressGrid.DataSourceID = "addressBookDataSource";
            addressGrid.DataBind();

            // Reposition to page 1
            addressGrid.SetPageIndex(0);
        }
    }
}

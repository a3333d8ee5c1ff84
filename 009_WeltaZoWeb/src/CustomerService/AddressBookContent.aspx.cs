/*
 * Edits address book entries on a web page: a paged, filterable grid lists entries, and selecting
 * a row loads the entry named by the LookupID query-string value into a form. The form's site,
 * carrier, service and account fields depend on each other. Site name "*ALL*" marks an entry
 * shared by every site: it disables the carrier, service, account and preference fields, and it is
 * stored as a null site name. The chosen carrier drives the service and account lists, and each of
 * these lists has an empty-valued placeholder at the top. Every action that ends an edit calls
 * Clear(false) and rebinds the grid, and saving chooses add or edit by whether the
 * GlobalAddressBookID box parses as an integer.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.Security.AntiXss;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core.AddressBook;
using WeltaZo.Plugins.Helpers;
using DataServices = WeltaZo.Web.Core.DataServices;

namespace WeltaZo.Web.CustomerService
{
    [ViewableForm("Address Book", "CustomerService/AddressBookContent", true)]
    public partial class AddressBookContent : BasePage
    {
        /// <summary>
        /// Only the first request fills the country list and resets the form. On postbacks the
        /// controls keep their state from view state, and AddRange would otherwise append the
        /// countries again.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ShipToCountrySelection.Items.AddRange( ListOfCountryNames.ToListItems());
                AppHelper.SetDefaultCountry(ShipToCountrySelection);
                // Starts with every field disabled until a row is selected or a new entry is
                // started.
                Clear(false);
            }
        }

        /// <summary>
        /// Empties the form fields, hides both button sets, resets the site-dependent lists and
        /// then sets whether the fields can be edited.
        /// </summary>
        private void Clear(bool enabled)
        {
            #region Site Tab

            SiteName.Text = string.Empty;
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
            
            ToggleAddButtons(false);
            ToggleEditButtons(false);

            #endregion

            // SetSiteSpecific(false) puts the current site name back into SiteName and reloads its
            // carriers. The lines after it drop the carrier selection and empty the service and
            // account lists, which depend on a chosen carrier.
            SetSiteSpecific(false);
            CarrierSelection.ClearSelection();
            ServiceSelection.Items.Clear();
            SiteAccountSelection.Items.Clear();
            // Runs last so its Enabled values override the ones SetSiteSpecific just set on the
            // carrier, service, account and preference fields.
            ToggleControls(enabled);
        }

        /// <summary>
        /// Sets Enabled on every edit field and list together, so the form is either fully editable
        /// or fully read-only.
        /// </summary>
        private void ToggleControls(bool enabled)
        {
            SiteName.Enabled = enabled;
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
        /// Returns a new placeholder item on each get, one for each list. Its value is empty, so
        /// GetListItemValue yields an empty string while it is selected.
        /// </summary>
        private ListItem DefaultListItem
        {
            get
            {
                return new ListItem("-- Select --", "");
            }
        }

        /// <summary>
        /// Copies the entry into the form, HTML-encoding each text. It returns and leaves the form
        /// untouched when the LookupID parameter is missing or no entry is found for the current
        /// site.
        /// </summary>
        protected void BindSelectedToForm()
        {
            string lookupId = Request.QueryString.Get("LookupID");
            if (string.IsNullOrEmpty(lookupId))
            {
                return;
            }

            var address = AddressBookModifier.GetAddressByLookupId(CurrentSiteName, lookupId);
            if (address == null)
            {
                return;
            }

            // An empty stored site name means the entry applies to all sites and is shown as
            // "*ALL*". GetAddressFromForm turns "*ALL*" back into null.
            SiteName.Text = string.IsNullOrEmpty(address.SiteName) ? "*ALL*" : FormatText(address.SiteName);
            GlobalAddressBookID.Text = FormatText(address.GlobalAddressBookID.ToString());
            addressBookIDTitle.Text = FormatText(address.LookupID);
            LookupID.Text = FormatText(address.LookupID);

            ShipToCustomer.Text = FormatText(address.ShipToCustomer);
            ShipToCompany.Text = FormatText(address.ShipToCompany);
            ShipToContact.Text = FormatText(address.ShipToContact);
            ShipToAddress1.Text = FormatText(address.ShipToAddress1);
            ShipToAddress2.Text = FormatText(address.ShipToAddress2);
            ShipToAddress3.Text = FormatText(address.ShipToAddress3);
            ShipToCity.Text = FormatText(address.ShipToCity);
            ShipToState.Text = FormatText(address.ShipToState);
            ShipToZip.Text = FormatText(address.ShipToZip);
            ShipToPhone.Text = FormatText(address.ShipToPhone);
            ShipToEmail.Text = FormatText(address.ShipToEmail);
            ShipToIsResidential.Checked = StringsAndNumbers.GetIndicator(address.ShipToIsResidential);
            ShipToReference.Text =FormatText(address.ShipToReference);
            
            // Country values are matched in upper case against the item values of the country
            // list.
            AppHelper.SetListSelectionByValue(ShipToCountrySelection, address.ShipToCountry.ToUpper());

            FromCompany.Text = FormatText(address.FromCompany);
            FromContact.Text = FormatText(address.FromContact);
            FromAddress1.Text = FormatText(address.FromAddress1);
            FromCity.Text = FormatText(address.FromCity);
            FromState.Text = FormatText(address.FromState);
            FromZip.Text = FormatText(address.FromZip);
            FromPhone.Text = FormatText(address.FromPhone);
            FromReference.Text = FormatText(address.FromReference);

            // For an all-sites entry the carrier, service, account and preference fields stay
            // empty and disabled, so none of their stored values are loaded.
            if (SiteName.Text == "*ALL*")
            {
                SetSiteSpecific(true);
                return;
            }

            // SetSiteSpecific(false) replaces SiteName with the current site name and enables the
            // site fields.
            SetSiteSpecific(false);

            // Carriers must be loaded before one can be selected, and
            // LoadCarrierServicesAndAccounts reads that selection to fill the service and account
            // lists. Reversing these steps would leave those lists empty.
            LoadSiteCarriers();
            AppHelper.SetListSelectionByValue(CarrierSelection, address.Carrier);

            LoadCarrierServicesAndAccounts();
            AppHelper.SetListSelectionByValue(ServiceSelection, address.Service);
            AppHelper.SetListSelectionByValue(SiteAccountSelection, address.SiteAccount);

            PreferenceCode.Text = FormatText(address.PreferenceCode);
        }

        /// <summary>
        /// Treats null as an empty string and HTML-encodes the result; for example "&lt;" becomes
        /// "&amp;lt;".
        /// </summary>
        private string FormatText(string value)
        {
            return AntiXssEncoder.HtmlEncode(value ?? string.Empty, false);
        }
        
        /// <summary>
        /// Sets the fields to the appropriate settings based on whether
        /// the address is for a specific site or all.
        /// </summary>
        protected void SetSiteSpecific(bool isAll)
        {
            // If All Sites address...
            if (isAll)
            {
                // "*ALL*" is the sentinel that LoadSiteCarriers, BindSelectedToForm and
                // GetAddressFromForm test for.
                SiteName.Text = "*ALL*";

                // Disable some fields.
                CarrierSelection.Items.Clear();
                CarrierSelection.Enabled = false;
                ServiceSelection.Items.Clear();
                ServiceSelection.Enabled = false;
                SiteAccountSelection.Items.Clear();
                SiteAccountSelection.Enabled = false;
                PreferenceCode.Text = string.Empty;
                PreferenceCode.Enabled = false;

                return;
            }

            // Site must be specific...
            SiteName.Text = CurrentSiteName;
                
            // Enables the site fields and loads the carriers for the current site. The service and
            // account lists are left as they are until a carrier is chosen.
            CarrierSelection.Enabled = true;
            ServiceSelection.Enabled = true;
            SiteAccountSelection.Enabled = true;
            PreferenceCode.Enabled = true;

            LoadSiteCarriers();
        }

        /// <summary>
        /// Fills the carrier list for the site shown in SiteName and puts the placeholder at index
        /// 0. With no site, or "*ALL*" compared ignoring case, it empties all three dependent lists
        /// instead.
        /// </summary>
        protected void LoadSiteCarriers()
        {
            if (string.IsNullOrEmpty(SiteName.Text) || string.Compare(SiteName.Text, "*ALL*", true) == 0)
            {
                CarrierSelection.Items.Clear();
                ServiceSelection.Items.Clear();
                SiteAccountSelection.Items.Clear();
                return;
            }

            CarrierSelection.DataSource = AppHelper.SiteCarrierAbbreviations(SiteName.Text);
            CarrierSelection.DataBind();
            // Index 0 then holds the placeholder, which LoadCarrierServicesAndAccounts treats as
            // no carrier chosen.
            CarrierSelection.Items.Insert(0, DefaultListItem);
        }

        /// <summary>
        /// Fills the service and account lists for the chosen site and carrier. For a DropDownList,
        /// CarrierSelection.Text is the selected item's value.
        /// </summary>
        protected void LoadCarrierServicesAndAccounts()
        {
            // Select is not selected...
            if (CarrierSelection.SelectedIndex < 1)
            {
                ServiceSelection.Items.Clear();
                SiteAccountSelection.Items.Clear();
                return;
            }

            ServiceSelection.DataSource = AppHelper.SiteCarrierServiceCodes(SiteName.Text, CarrierSelection.Text);
            ServiceSelection.DataBind();
            ServiceSelection.Items.Insert(0, DefaultListItem);

            SiteAccountSelection.DataSource = GetAccounts(SiteName.Text, CarrierSelection.Text);
            SiteAccountSelection.DataBind();
            SiteAccountSelection.Items.Insert(0, DefaultListItem);
        }

        /// <summary>
        /// Reads the AccountNumber column of the first returned table. A null result, no tables or
        /// no rows all give an empty list.
        /// </summary>
        protected List<string> GetAccounts(string siteName, string carrierAbbreviation)
        {
            var services = new DataServices();
            var accounts = new List<string>();
            var ds = services.ListSiteAccounts(siteName, carrierAbbreviation);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in ds.Tables[0].Rows)
                {
                    accounts.Add(row["AccountNumber"].ToString());
                }
            }

            return accounts;
        }

        /// <summary>
        /// Builds an entry from the form with trimmed text. "*ALL*" becomes a null site name, and
        /// an empty or unparsable GlobalAddressBookID becomes -1, the add marker the save handlers
        /// test. The residential box becomes "Y" or an empty string. A list with nothing chosen, or
        /// on the placeholder, gives an empty string.
        /// </summary>
        protected AddressBookInfo GetAddressFromForm()
        {
            var address = new AddressBookInfo
            {
                SiteName = SiteName.Text == "*ALL*" ? null : SiteName.Text,
                GlobalAddressBookID = GetGlobalAddressBookID() ?? -1,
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
                PreferenceCode = PreferenceCode.Text.Trim()
            };

            return address;
        }

        /// <summary>
        /// Returns an empty string when nothing is selected, so a null SelectedItem is never read.
        /// </summary>
        private string GetListItemValue(DropDownList list)
        {
            if (list.SelectedItem == null)
            {
                return string.Empty;
            }

            return list.SelectedItem.Value;
        }

        /// <summary>
        /// Returns null for empty text or text that isn't a whole number, such as "" or "abc"; "42"
        /// gives 42.
        /// </summary>
        protected int? GetGlobalAddressBookID()
        {
            int id;
            if (!string.IsNullOrEmpty(GlobalAddressBookID.Text) && Int32.TryParse(GlobalAddressBookID.Text, out id))
            {
                return id;
            }

            return null;
        }

        /// <summary>
        /// ButtonCancel belongs to both button sets, so whichever toggle runs last decides whether
        /// it is visible.
        /// </summary>
        protected void ToggleAddButtons(bool visible)
        {
            ButtonAddNew.Visible = visible;
            ButtonCancel.Visible = visible;
        }

        protected void ToggleEditButtons(bool visible)
        {
            ButtonCancel.Visible = visible;
            ButtonSave.Visible = visible;
            ButtonDelete.Visible = visible;
        }

        /// <summary>
        /// Accepts an entry only when LookupID, the first address line, the city and the country
        /// are all non-empty. The other fields may be blank.
        /// </summary>
        protected bool ValidateNewAddress(AddressBookInfo address)
        {
            if (string.IsNullOrEmpty(address.LookupID) ||
                string.IsNullOrEmpty(address.ShipToAddress1) ||
                string.IsNullOrEmpty(address.ShipToCity) ||
                string.IsNullOrEmpty(address.ShipToCountry))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the form with fields enabled before binding, so the form starts empty and
        /// editable. It then shows the save, delete and cancel buttons.
        /// </summary>
        protected void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            Clear(true);
            BindSelectedToForm();
            ToggleEditButtons(true);
        }

        /// <summary>
        /// Supplies the select parameters: the site name stored in the session and the current
        /// filter text.
        /// </summary>
        protected void addressBookDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters["siteName"] = Session["SiteName"];
            e.InputParameters["filterText"] = filter.Text;
        }

        protected void addressGrid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // This method intentionally left blank as no custom behavior is required at this time. Had any
            // customizations been required, they would have been done in this event.
        }

        /// <summary>
        /// Starts a new search: the form is emptied, no row stays selected, and the grid rebinds to
        /// its data source and returns to the first page.
        /// </summary>
        protected void filterButton_Click(object sender, EventArgs e)
        {
            Clear(false);

            addressGrid.SelectedIndex = -1;
            // Resetting DataSourceID restores data-source binding after addNewAddress_Click bound
            // the grid to an in-memory placeholder row.
            addressGrid.DataSourceID = "addressBookDataSource";
            addressGrid.DataBind();
            addressGrid.SetPageIndex(0);
        }

        /// <summary>
        /// GlobalAddressBookID -1 (an empty or non-numeric id box) means add under the entry's site
        /// name, which is null for all sites. Any other id edits that record. Afterwards the form
        /// is cleared and the grid rebinds.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            var address = GetAddressFromForm();
            // Add...
            if (address.GlobalAddressBookID == -1)
            {
                AddressBookModifier.Add(address.SiteName, address);
            }
            // Edit...
            else
            {
                AddressBookModifier.Edit(address.GlobalAddressBookID, address);
            }

            Clear(false);
            addressGrid.SelectedIndex = -1;
            addressGrid.DataSourceID = "addressBookDataSource";
            addressGrid.DataBind();
        }

        /// <summary>
        /// Deletes the record whose id is in the GlobalAddressBookID box. An empty box does
        /// nothing, and int.Parse throws on text that isn't a whole number.
        /// </summary>
        protected void ButtonDeleteCommand_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(GlobalAddressBookID.Text))
            {
                AddressBookModifier.Delete( int.Parse(GlobalAddressBookID.Text));

                Clear(false);
                addressGrid.SelectedIndex = -1;
                addressGrid.DataBind();
            }
        }

        /// <summary>
        /// Takes the same add-or-edit path as ButtonSave_Click, but only when ValidateNewAddress
        /// passes. Otherwise nothing is saved and the form stays as it is.
        /// </summary>
        protected void ButtonAddNew_Click(object sender, EventArgs e)
        {
            var address = GetAddressFromForm();
            if (ValidateNewAddress(address))
            {
                // Add...
                if (address.GlobalAddressBookID == -1)
                {
                    AddressBookModifier.Add(address.SiteName, address);
                }
                // Edit...
                else
                {
                    AddressBookModifier.Edit(address.GlobalAddressBookID, address);
                }

                Clear(false);
                addressGrid.SelectedIndex = -1;
                addressGrid.DataSourceID = "addressBookDataSource";
                addressGrid.DataBind();
            }
        }

        /// <summary>
        /// Abandons the edit and returns the grid to its data source with no row selected.
        /// </summary>
        protected void ButtonCancel_Click(object sender, EventArgs e)
        {
            Clear(false);
            addressGrid.SelectedIndex = -1;
            addressGrid.DataSourceID = "addressBookDataSource";
            addressGrid.DataBind();
        }

        /// <summary>
        /// Shows a single placeholder row in the grid and opens an empty, editable form with the
        /// add buttons.
        /// </summary>
        protected void addNewAddress_Click(object sender, EventArgs e)
        {
            addressGrid.DataSource = new List<AddressBookInfo>{
                    new AddressBookInfo{
                        LookupID = "ID",
                        ShipToCompany = "",
                        ShipToContact = "New Address Entry",
                        ShipToAddress1 = "Address",
                        ShipToState = "State",
                        ShipToCity = "City",
                        ShipToZip = "Postal Code",
                        ShipToCustomer = ""
                    }
                };
            // DataSourceID must be cleared before binding an explicit DataSource, because GridView
            // refuses to bind with both set.
            addressGrid.DataSourceID = null;
            addressGrid.DataBind();
            // Clear(true) hides both button sets, so ToggleAddButtons(true) has to come after it.
            Clear(true);
            // Rows[0] exists because exactly one item was bound; this hides that row's third cell.
            addressGrid.Rows[0].Cells[2].Visible = false;
            addressGrid.SelectedIndex = 0;
            ToggleAddButtons(true);
        }

        /// <summary>
        /// A selected index would point at a different record on another page, so the selection and
        /// the form are reset.
        /// </summary>
        protected void PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            addressGrid.SelectedIndex = -1;
            Clear(false);
        }

        /// <summary>
        /// Reloads the service and account lists for the newly chosen carrier; choosing the
        /// placeholder empties them.
        /// </summary>
        protected void CarrierSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCarrierServicesAndAccounts();
        }

        /// <summary>
        /// Checking the box switches the form to an all-sites entry; unchecking it restores the
        /// current site and its carriers.
        /// </summary>
        protected void ForAllSites_CheckedChanged(object sender, EventArgs e)
        {
            SetSiteSpecific(ForAllSites.Checked);
        }

        /// <summary>
        /// Makes the bottom pager row visible whenever the grid has hidden it.
        /// </summary>
        protected void addressGrid_PreRender(object sender, EventArgs e)
        {
            var bottom = addressGrid.BottomPagerRow;
            if (bottom != null && !bottom.Visible)
            {
                bottom.Visible = true;
            }
        }
        
        /// <summary>
        /// Sends the browser to the export handler, with the current site name URL-encoded in the
        /// sn parameter.
        /// </summary>
        protected void ExportAll_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/CustomerService/AddressBookExportHandler.ashx?sn=" + AntiXssEncoder.UrlEncode(CurrentSiteName));
        }

        /// <summary>
        /// Also passes the current filter text, URL-encoded, so the handler receives the same
        /// filter the grid uses.
        /// </summary>
        protected void ExportCurrent_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/CustomerService/AddressBookExportHandler.ashx?sn=" + AntiXssEncoder.UrlEncode(CurrentSiteName) + "&filter=" + AntiXssEncoder.UrlEncode(filter.Text));
        }
    }
}

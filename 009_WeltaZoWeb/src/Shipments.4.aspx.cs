/*
 * Handles the shipping form's carrier, account, service and custom drop-downs, and the Ship button
 * flow, all writing into the shared dsBase object, which is also saved in Session. Changing the
 * carrier reloads the service list and the account list. Accounts are shown as padded text, and
 * their names are parsed back out of that text. The Ship click validates dimensions and package
 * data, may rate shop to pick carrier, service and account, and runs the plugin hooks before
 * shipping. It then either takes the suppressed-shipping path, which prints labels and reports, or
 * ships each box in a loop. Several handlers catch exceptions and pass them to ExceptionHandler
 * instead of letting them reach the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Core;
using System.Web.UI;
using System.Data;


namespace WeltaZo.Web
{
    public partial class Shipments : WeltaZo.Web.BasePage
    {
        #region EventHandlers
        /// <summary>
        /// Responds to a carrier change in a fixed order. It refuses the change if special services
        /// are attached, drops the old service's note, clears the requested service, reloads
        /// services and accounts, re-runs the account handler, refreshes dimensions and box sizes,
        /// and re-evaluates freight notes. PopulateServiceAndAccount reads ddlCarrier, and the
        /// account handler reads the freshly filled ddlAccount, so they must run in this sequence.
        /// </summary>
        protected void ddlCarrier_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // When this throws, the catch below reports the error and skips every later step,
                // so the old service and its notes stay in place.
                CheckCarrierChange();

                // The note is removed using the old service name before that name is cleared,
                // because RequestedService is the key used to find it.
                ShipNotes.Remove(dsBase, dsBase.RequestedService);
                dsBase.RequestedService = string.Empty;
                ReloadShippingNotes();

                PopulateServiceAndAccount();

                //trigger charge calculation
                ddlAccount_SelectedIndexChanged(this, new System.EventArgs());

                SetDimensions();
                PopulateBoxSizes();

                FreightShippingNotesEvaluator.EvaluateShippingNotes(dsBase);
            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
            }
        }

        /// <summary>
        /// Copies the selected account into dsBase only when an item is selected, the billing type
        /// is ShipperPaysAll and a billing account number is present. Because BillingAccountNumber
        /// is cleared inside the block, a second call does nothing until it is set again. The
        /// plugin receives the account through the generic drop-down fields with the id
        /// "ddlAccount".
        /// </summary>
        protected void ddlAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlAccount.SelectedIndex >= 0 
                && dsBase.BillingType == WeltaZo.Plugins.dsBaseClass.BillingTypeOptions.ShipperPaysAll
                && !string.IsNullOrEmpty(dsBase.BillingAccountNumber))
            {
                
                // The name is parsed from the padded display text, because the item's Value holds
                // only the account number.
                dsBase.AccountName = GetSelectedAccountName();
                dsBase.AccountNumber = ddlAccount.SelectedValue;
                dsBase.BillingAccountNumber = string.Empty;

                dsBase.DropDownListText = dsBase.AccountName;
                dsBase.DropDownListValue = dsBase.AccountNumber;
                dsBase.DropDownListId = "ddlAccount";
                // The plugin returns a dsBase instance that replaces the page's copy.
                dsBase = shipmentPlugin.SetDropDownListValues(dsBase);
            }
        }


        /// <summary>
        /// Blocks a carrier switch once special services are attached to a selected service. It
        /// returns quietly, hiding any error, when no service is selected or the first special
        /// services table has no rows. Otherwise, if the drop-down text differs from the selected
        /// service's carrier (ignoring case), it restores the drop-down and throws.
        /// </summary>
        private void CheckCarrierChange()
        {
            if (!ServiceList1.HasSelected())
            {
                HideErrorMessage();
                return;
            }

            if (dsBase.SpecialServicesDataSet == null || dsBase.SpecialServicesDataSet.Tables.Count == 0 || dsBase.SpecialServicesDataSet.Tables[0].Rows.Count == 0)
            {
                HideErrorMessage();
                return;
            }

            if (string.Compare(ddlCarrier.Text, ServiceList1.SelectedCarrierAbbreviation, true) != 0)
            {
                // The drop-down is reset before throwing, so it shows the carrier that still owns
                // the special services.
                ddlCarrier.Text = ServiceList1.SelectedCarrierAbbreviation;
                throw new ArgumentException(string.Format("Cannot change carrier from {0} when special services have been added.", ServiceList1.SelectedCarrierAbbreviation));
            }
        }

        /// <summary>
        /// Generic handler for plugin-defined drop-downs: passes the sender's id, selected text and
        /// selected value to the plugin. The sender must be a DropDownList with a selected item,
        /// otherwise the cast or the SelectedItem access fails and ExceptionHandler reports it.
        /// </summary>
        private void ddlCustomList_SelectedIndexChanged(Object sender, EventArgs e)
        {
            try
            {
                DropDownList ddl = (DropDownList)sender;
                dsBase.DropDownListText = ddl.SelectedItem.Text;
                dsBase.DropDownListValue = ddl.SelectedItem.Value;
                dsBase.DropDownListId = ddl.ID.ToString();
                dsBase = shipmentPlugin.SetDropDownListValues(dsBase);
            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
            }
        }

        /// <summary>
        /// Re-enables the international link whenever the country selection changes.
        /// </summary>
        private void ddlCountry_SelectedIndexChanged(Object sender, EventArgs e)
        {
            lnkbtnInternational.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Walks each web control placed directly in Panel1 and repopulates the drop-downs nested
        /// one level inside it. Ship-to country, customer preference and recall option lists are
        /// skipped, so their current items are kept. Drop-downs at any other depth are not visited.
        /// </summary>
        private void ReloadCustomDropDownLists(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            foreach (WebControl ddlControl in Panel1.Controls.OfType<WebControl>())
            {
                if (ddlControl.Controls != null && ddlControl.Controls.Count > 0)
                {
                    foreach (DropDownList ddlList in ddlControl.Controls.OfType<DropDownList>())
                    {
                        if (!ddlList.ID.Equals("ShipToCountry") && !ddlList.ID.Equals("CustomerPreference") && !ddlList.ID.Equals("RecallOption"))
                            PopulateCustomDDL(dsBase, ddlList.ID, ddlList);
                    }
                }
            }
        }

        /// <summary>
        /// Fills one drop-down with plugin items keyed by the control id, then selects by the
        /// returned value, else by the returned text. If neither is returned, it ensures a
        /// "--Select--" entry and selects the first item. A null control, empty name or null dsBase
        /// returns with no change.
        /// </summary>
        private void PopulateCustomDDL(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase, string name, DropDownList control)
        {
            if (control == null)
                return;

            if (string.IsNullOrEmpty(name))
                return;

            if (dsBase == null)
                return;

            //#4148 country dropdown should be controlled by DB only. GetDropDownListValues might be returning no values and we will clear out the DB values
            if (!string.IsNullOrWhiteSpace(control.CssClass) && control.CssClass.IndexOf("countryList", StringComparison.OrdinalIgnoreCase) > -1)
            {
                // For country lists the existing items are kept, and the plugin is called only to
                // learn which value or text to select. The request fields on dsBase are not reset
                // first here, so it passes whatever values dsBase already carries.
                dsBase = shipmentPlugin.GetDropDownListValues(dsBase);

                // A placeholder is added only when the first item's text starts with a letter, so
                // a list that already begins with "--Select--" is left alone.
                if (Char.IsLetter(control.Items[0].Text[0]))
                    control.Items.Insert(0, new ListItem("--Select--", string.Empty));

                if (!string.IsNullOrEmpty(dsBase.DropDownListValue))
                    SetListSelectionByValue(control, dsBase.DropDownListValue);
                else if (!string.IsNullOrEmpty(dsBase.DropDownListText))
                    SetListSelectionByText(control, dsBase.DropDownListText);

                return;
            }

            // Clears the request fields so a text or value left over from an earlier drop-down
            // cannot be taken as this list's selection.
            dsBase.DropDownListItems = null;
            dsBase.DropDownListText = null;
            dsBase.DropDownListValue = null;
            dsBase.DropDownListId = name;
            dsBase = shipmentPlugin.GetDropDownListValues(dsBase);
            // Items are cleared before the empty check, so a list that gets no plugin items ends
            // up empty rather than keeping its old entries.
            control.Items.Clear();
            if (dsBase.DropDownListItems == null || dsBase.DropDownListItems.Count() == 0)
                return;

            foreach(WeltaZo.Plugins.DropDownListItem item in dsBase.DropDownListItems)
                control.Items.Add(new ListItem(item.Text, item.Value));

            // A returned value takes priority over returned text, and either one ends the method
            // without adding a placeholder.
            if (!string.IsNullOrEmpty(dsBase.DropDownListValue))
            {
                SetListSelectionByValue(control, dsBase.DropDownListValue);
                return;
            }
            else if (!string.IsNullOrEmpty(dsBase.DropDownListText))
            {
                SetListSelectionByText(control, dsBase.DropDownListText);
                return;
            }

            // add a select item if not present
            if (!control.Items.Cast<ListItem>().Any(x => (x.Text ?? string.Empty).ToUpper().Contains("SELECT") || (string.IsNullOrEmpty(x.Text) && string.IsNullOrEmpty(x.Value))))
                control.Items.Insert(0, new ListItem("--Select--", string.Empty));
            // The check above counts as a placeholder any item whose upper-cased text contains
            // "SELECT", or any item with empty text and value. For example, items "Select one" and
            // "A" get no new entry, and index 0, "Select one", is selected.
            control.SelectedIndex = 0;
        }

        /// <summary>
        /// Syncs dsBase with the service just picked in ServiceList1. If the requested service
        /// changed (ignoring case), the old service's note is removed and any error hidden.
        /// Carrier, service code, level, international flag and type code are then copied, special
        /// service and carrier notes are appended, and the in-hand date is checked.
        /// </summary>
        private void ServiceList1_ServiceSelectionChanged()
        {
            try
            {
                var oldServiceSelected = dsBase.RequestedService;
                dsBase.RequestedService = ServiceList1.GetSelected();
                if (string.Compare(oldServiceSelected, dsBase.RequestedService, true) != 0)
                {
                    ShipNotes.Remove(dsBase, oldServiceSelected);
                    HideErrorMessage();
                }

                // The carrier is copied only when a service is selected, so clearing the selection
                // keeps the previous carrier while the other fields are still overwritten.
                if (dsBase.RequestedService != null)
                {
                    dsBase.CarrierAbbrev = ServiceList1.SelectedCarrierAbbreviation;
                }
                dsBase.ActualService = ServiceList1.SelectedCarrierServiceCode;
                dsBase.ServiceLevel = ServiceList1.SelectedServiceLevel;
                dsBase.ServiceIsInternational = ServiceList1.SelectedServiceIsInternational;
                dsBase.ServiceTypeCode = ServiceList1.SelectedServiceTypeCode;

                ShipNotes.Append(dsBase, specialServiceHelper.GetSpecialServiceShippingNotes(dsBase));
                AddCarrierServiceNotes();
                ReloadShippingNotes();

                CheckInHandDate(dsBase.InHandDate, true);
                // Reloaded again after CheckInHandDate so the displayed notes follow that call.
                ReloadShippingNotes();
            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
            }
        }

        /// <summary>
        /// Rebuilds the carrier drop-down for the site stored in Session["SiteName"]. Grouping "3"
        /// keeps the helper's order and tags each item with an option group built from its value.
        /// Grouping "2" sorts by key under a single "Carriers" group, and "1" or any other value
        /// sorts by key with no group. Rate shop groups follow the carriers, and "- Select A
        /// Carrier -" is always inserted at index 0, which other methods treat as no carrier.
        /// </summary>
        private void PopulateCarrierComboBox(string selectedCarrier)
        {
            ddlCarrier.Items.Clear();

            // Without a site name, only the placeholder item ends up in the list.
            string siteName = Session["SiteName"] as string ?? string.Empty;
            if (siteName.Length > 0)
            {
                IEnumerable<KeyValuePair<string, string>> carrierAbbrevs = SiteCarrierHelper.ListSiteCarrierAbbreviations(siteName);

                switch (commonSettings.CarrierDropDownGrouping)
                {
                    case "3":
                        foreach (var carrier in carrierAbbrevs)
                        {
                            ListItem li = new ListItem(carrier.Key, carrier.Key);
                            // The group name is pluralised only when needed: a value "Parcel"
                            // becomes "Parcels", while "Carriers" stays as it is.
                            li.Attributes["OptionGroup"] = carrier.Value.EndsWith("s") ? carrier.Value : carrier.Value + "s";
                            ddlCarrier.Items.Add(li);
                        }
                        break;

                    case "2":
                        foreach (var carrier in carrierAbbrevs.OrderBy(x => x.Key))
                        {
                            ListItem li = new ListItem(carrier.Key, carrier.Key);
                            li.Attributes["OptionGroup"] = "Carriers";
                            ddlCarrier.Items.Add(li);
                        }
                        break;

                    case "1":
                    default:
                        foreach (var carrier in carrierAbbrevs.OrderBy(x => x.Key))
                            ddlCarrier.Items.Add(carrier.Key);
                        break;
                }


                // Rate shop groups share the list with carriers, so a selected item's text may
                // name either; PopulateServiceAndAccount tells them apart through
                // ServiceList1.IsRateShopServiceList.
                foreach (string rateShopGroup in SiteCarrierHelper.ListRateShopGroups(siteName))
                {
                    ListItem li = new ListItem(rateShopGroup, rateShopGroup);
                    if (commonSettings.CarrierDropDownGrouping == "2"
                        || commonSettings.CarrierDropDownGrouping == "3")
                        li.Attributes["OptionGroup"] = "Rate Shops";

                    ddlCarrier.Items.Add(li);
                }
            }

            ddlCarrier.Items.Insert(0, "- Select A Carrier -");

            // Selection is by value, and carrier items use the abbreviation as both text and value
            // in every grouping.
            if (!string.IsNullOrEmpty(selectedCarrier))
                SetListSelectionByValue(ddlCarrier, selectedCarrier);
        }

        /// <summary>
        /// Loads services for the selected carrier or rate shop group. For a plain carrier it
        /// refills accounts and picks one, trying the current account number, then the account
        /// name, then the account marked "(default)". For a rate shop group the account fields are
        /// cleared, since ShipButton_Click takes the account from the rate result. The requested
        /// service is then reselected and resolved, and dsBase is saved to Session.
        /// </summary>
        private void PopulateServiceAndAccount()
        {
            try
            {
                // Index 0 is the placeholder, so an unselected carrier clears both lists and
                // leaves dsBase and Session untouched.
                if (ddlCarrier.SelectedIndex <= 0)
                {
                    ServiceList1.ClearList();
                    ddlAccount.Items.Clear();
                    return;
                }

                ServiceList1.LoadServices(ddlCarrier.SelectedItem.Text);

                // RateShopGroup is non-empty only for group selections, and ShipButton_Click uses
                // that to decide whether to rate shop.
                dsBase.RateShopGroup = ServiceList1.IsRateShopServiceList ? ddlCarrier.SelectedItem.Text : string.Empty;

                if (!ServiceList1.IsRateShopServiceList)
                {
                    FillAccounts();

                    //retain the previous account number as long as the new carrier has an account by that number
                    if (!string.IsNullOrEmpty(dsBase.AccountNumber) && SelectAccountByNumber(dsBase.AccountNumber) == null)
                    {
                        //before defaulting, try to match the account name
                        SelectAccountByNameDefault();
                    }

                    //#4322 match on account name if account number did not exist
                    if (string.IsNullOrEmpty(dsBase.AccountNumber)
                        && !string.IsNullOrEmpty(dsBase.AccountName)
                        && SelectAccountByName(dsBase.AccountName) == null)
                    {
                        // Each Select method clears the selection before searching, so a failed
                        // match leaves nothing selected. If no item ends in "(default)", no
                        // account stays selected at all.
                        SelectAccountByNameDefault();
                    }

                    //#4777 - if the default account needs to be selected (no account number or account name are preset)
                    if (string.IsNullOrEmpty(dsBase.AccountNumber) && string.IsNullOrEmpty(dsBase.AccountName))
                    {
                        SelectAccountByNameDefault();
                    }
                  
                }
                else
                {
                    dsBase.AccountNumber = string.Empty;
                    dsBase.AccountName = string.Empty;
                    ddlAccount.Items.Clear();
                }

                // Tries to reselect the previously requested service in the reloaded list.
                ServiceList1.SetSelected(dsBase.RequestedService);

                ShipmentPluginController.ResolveRequestedService(dsBase);

                // The Session copy carries the updated dsBase to the next postback.
                Session["dsBase"] = dsBase;
            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
            }
        }

        /// <summary>
        /// Fills ddlAccount with the active accounts for the selected carrier at the current site.
        /// Each item's value is the account number. Its text joins number, name and an optional
        /// "(default)" suffix, padded with non-breaking spaces so the columns line up.
        /// GetAccountNameFromFormattedText relies on that padding to split the name back out.
        /// </summary>
        private void FillAccounts()
        {
            ddlAccount.Items.Clear();
            if (ddlCarrier.SelectedIndex <= 0)
                return;

            string siteName = Session["SiteName"] as string ?? string.Empty;
            if (siteName.Length == 0)
                return;

            var dataSet = SiteCarrierHelper.ListSiteAccounts(siteName, ddlCarrier.SelectedItem.Text);
            if (!AppHelper.HasRows(dataSet))
                return;

            // Both dictionaries are sorted, accounts by number and suffixes by account name. A
            // duplicate number or duplicate active name throws, since SortedDictionary.Add rejects
            // an existing key.
            var accounts = new SortedDictionary<string, string>();
            var suffixes = new SortedDictionary<string, string>();
            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                // Inactive rows are skipped entirely and never appear in the list.
                if (Convert.ToBoolean(dr["Active"]))
                {
                    accounts.Add(dr["AccountNumber"].ToString(), dr["AccountName"].ToString());
                    string suffix = Convert.ToBoolean(dr["DefaultAccount"]) ? "(default)" : string.Empty;
                    suffixes.Add(dr["AccountName"].ToString(), suffix);
                }
            }

            if (accounts.Count == 0)
                return;

            // numberWidth is the longest account number. suffixWidth is the longest account name,
            // the key of suffixes, not the longest suffix.
            var numberWidth = accounts.Max(x => x.Key.Length);
            var suffixWidth = suffixes.Max(x => x.Key.Length);
            // Worked example: numbers "12" and "3456" give width 4, so "12" is padded to 6
            // characters, and name "Main" gets two trailing spaces. With a longest name of 5, the
            // suffix is padded to width 7. "(default)" is 9 long and stays unchanged, while an
            // empty suffix becomes 7 spaces.
            foreach (var account in accounts)
                ddlAccount.Items.Add(new ListItem()
                {
                    Value = account.Key,
                    Text = string.Format("{0}{1}{2}",
                      account.Key.PadRight(numberWidth + 2, Convert.ToChar("\u00A0")),
                      account.Value.PadRight(account.Value.Length + 2, Convert.ToChar("\u00A0")),
                      suffixes[account.Value].PadLeft(suffixWidth + 2, Convert.ToChar("\u00A0")))
                });
        }

        /// <summary>
        /// Returns the name part of the selected account's text, or empty when the list is empty or
        /// nothing is selected.
        /// </summary>
        private string GetSelectedAccountName()
        {
            if (ddlAccount.Items == null || ddlAccount.Items.Count == 0 || ddlAccount.SelectedItem == null)
                return string.Empty;

            return GetAccountNameFromFormattedText(ddlAccount.SelectedItem.Text);
        }

        /// <summary>
        /// Splits only on non-breaking spaces and drops empty pieces, so for a padded "1234 Main
        /// (default)" part 0 is the number and part 1 the name. Names with ordinary spaces stay
        /// whole. A text with fewer than two pieces returns empty.
        /// </summary>
        private string GetAccountNameFromFormattedText(string formattedText)
        {
            string[] parts = formattedText.Split(new[] { Convert.ToChar("\u00A0") }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
                return string.Empty;

            return parts[1];
        }

        /// <summary>
        /// Selects the first item whose value equals the account number (ignoring case) and returns
        /// it, or null. With a non-empty number the selection is cleared first, so a miss leaves no
        /// account selected; with an empty number the current selection is kept.
        /// </summary>
        private ListItem SelectAccountByNumber(string accountNumber)
        {
            if (ddlAccount.Items != null && !string.IsNullOrEmpty(accountNumber))
            {
                ddlAccount.ClearSelection();
                foreach (ListItem option in ddlAccount.Items)
                {
                    if (string.Compare(option.Value, accountNumber, true) == 0)
                    {
                        option.Selected = true;
                        return option;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Works like SelectAccountByNumber but compares against the name parsed from each item's
        /// text, ignoring case.
        /// </summary>
        private ListItem SelectAccountByName(string accountName)
        {
            if (ddlAccount.Items != null && !string.IsNullOrEmpty(accountName))
            {
                ddlAccount.ClearSelection();
                foreach (ListItem option in ddlAccount.Items)
                {
                    var name = GetAccountNameFromFormattedText(option.Text);
                    if (accountName.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        option.Selected = true;
                        return option;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Selects the first account whose text ends with "(default)", the suffix FillAccounts
        /// appends when the DefaultAccount column is true. After clearing the selection, it returns
        /// null when no item matches.
        /// </summary>
        private ListItem SelectAccountByNameDefault()
        {
            if (ddlAccount.Items != null)
            {
                ddlAccount.ClearSelection();
                // account "Name" is actually a combination of account name, account number, and suffix that includes default or not
                // unfortunately there is no other way to pull the account name back into the item's text. The text retrieval methods
                // GetSelectedText or GetAccountNameFromFormattedText will return its combined string
                foreach (ListItem option in ddlAccount.Items)
                {
                    if (option.Text.EndsWith("(default)", StringComparison.OrdinalIgnoreCase))
                    {
                        option.Selected = true;
                        return option;
                    }
                }
            }
            return null;
        }

        #region Overrides
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            InitializeComponent();
            // InitializeComponent runs before base.OnInit and adds nothing.
            base.OnInit(e);
        }
        #endregion

        private void InitializeComponent()
        {

        }

        /// <summary>
        /// Returns the selected carrier or rate shop group text, or empty when nothing or the
        /// placeholder at index 0 is selected.
        /// </summary>
        protected string GetCurrentlySelectedCarrierValue()
        {
            if (ddlCarrier.SelectedItem == null || ddlCarrier.SelectedIndex == 0)
                return string.Empty;

            return ddlCarrier.SelectedItem.Text;
        }

        /// <summary>
        /// Throws when dsBase holds a carrier that differs (ignoring case) from the drop-down, or
        /// when it holds none and the placeholder is selected. If dsBase has a carrier but nothing
        /// is selected, the index check sees -1 and does not throw.
        /// </summary>
        protected void CheckForCarrierSelection(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            if (!string.IsNullOrEmpty(dsBase.CarrierAbbrev) && ddlCarrier.SelectedItem != null)
            {
                if (string.Compare(ddlCarrier.SelectedItem.Text, dsBase.CarrierAbbrev, true) != 0)
                    throw new ArgumentException("Please select a carrier and service");
            }
            else if (ddlCarrier.SelectedIndex == 0)
                throw new ArgumentException("Please select a carrier and service");
        }

        /// <summary>
        /// Runs the whole ship sequence. It binds the form into dsBase, enforces the dimension,
        /// stop order and package rules, applies customer preference and runs the contents hooks.
        /// It rate shops when a group is selected, possibly collecting packages over several
        /// clicks, and re-reads carrier, service and account from the controls. It then runs the
        /// pre-ship services and plugins, followed by either the suppressed path or the per-box
        /// Ship loop. prepForNext may be set by either path and is acted on after the try.
        /// </summary>
        protected void ShipButton_Click(object sender, EventArgs e)
        {
            var prepForNext = false;
            
            
            try
            {
                
                
                HideErrorMessage();
                dsBase.ActualWeight = ParseWeightField(true);
                BindToBaseClass();
                // Snapshot of the carrier, so a later change of dsBase.CarrierAbbrev can be
                // detected and the service and account lists rebuilt.
                var prerateCarrierAbbrev = dsBase.CarrierAbbrev;

                //fix for #4633 package dims show in response
                SetDimensions();

                // A zero in any of height, length or width fails; for example 10 x 8 x 0 is
                // rejected for a licensed parcel carrier when the setting is on.
                if (commonSettings.RequireDimensionsForParcelCarriers)
                {
                    if (WeltaZo.Plugins.Helpers.SimpleCarrierInfoHelper.IsLicensedParcelCarrier(dsBase.CarrierAbbrev))
                    {
                        if (dsBase.Height == 0 || dsBase.Length == 0 || dsBase.Width == 0)
                            throw new ArgumentException("Dimensions are required for parcel carrier.");
                    }
                }

                if (commonSettings.RequireDimensionsForGenericCarriers)
                {
                    if (WeltaZo.Plugins.Helpers.SimpleCarrierInfoHelper.IsGenericCarrier(dsBase.CarrierAbbrev) == true)
                    {
                        if (dsBase.Height == 0 || dsBase.Length == 0 || dsBase.Width == 0)
                            throw new ArgumentException("Dimensions are required for generic carrier.");
                    }
                }

                if(commonSettings.EnableStopOrderChecking)
                {
                    EnforceStopOrders();
                }

                BasicFieldValidator.ValidatePackageInformation(dsBase);
                
                //TRACKER:3221
                if (commonSettings.AddressPatternsEnabled)
                {
                    dsBase.IsPoBox = AddressPatterns.IsPoBox(dsBase);
                }

                // IsSWOG is true when any SWOG row belongs to the current package number.
                dsBase.IsSWOG = dsBase.SwogDataSet.SwogTable.Count(x => x.PackageNumber == dsBase.CurrentPackage) > 0;

                //if this is the first package, and the OrderPackages table has rows, then clear them
                //otherwise we cannot store the new information from the AfterPackageContents event
                //happens when form has Reset='True'
                if (dsBase.Reset || chkReprocess.Checked)
                {
                    // Clearing and accepting changes empties the collected packages, so this click
                    // starts a fresh set.
                    dsBase.OrderPackagesDataSet.OrderPackagesTable.Clear();
                    dsBase.OrderPackagesDataSet.AcceptChanges();
                }

                var storedRequestedService = dsBase.RequestedService;
                SetCustomerPreference(dsBase);
                // When customer preference changes the service, the carrier drop-down is set to
                // dsBase's carrier and the lists are rebuilt, so ServiceList1 can select the new
                // service.
                if (string.Compare(storedRequestedService, dsBase.RequestedService, true) != 0)
                {
                    SetListSelectionByText(ddlCarrier, dsBase.CarrierAbbrev);
                    PopulateServiceAndAccount();
                }

                // Runs after the preference step so the check sees the final carrier selection.
                CheckForCarrierSelection(dsBase);

                
                dsBase.IsFirstPackage = QueryIsFirstPackage(dsBase);
                // For international shipments the international hook runs first, then the package
                // contents plugin; AcceptChanges afterwards marks the commodity rows as unchanged.
                if (AfterPackageContentsNeeded(dsBase))
                {
                    //intl plugin mail comm forms
                    if (dsBase.ServiceIsInternational)
                        dsBase = shipmentPlugin.After_International(dsBase);

                    //mail commodities/supplies form
                    AppHelper.PackageContentsPlugin.After_PackageContents(dsBase);

                    dsBase.PackageCommoditiesDataSet.AcceptChanges();
                }

                // The plugin's return replaces dsBase, and every later step works on that returned
                // object.
                dsBase = shipmentPlugin.Before_RateShop(dsBase);

                dailyPickupPlugin.On_Ship(dsBase, null);

                // A non-empty RateShopGroup, set in PopulateServiceAndAccount, means a rate shop
                // group rather than a single carrier is selected.
                if (dsBase.RateShopGroup != string.Empty)
                {
                    
                    // Each click adds DuplicateBoxCount copies of the current package to
                    // OrderPackagesTable. While fewer rows than TotalPackages exist, the form
                    // resets, CurrentPackage advances and the method returns early. With
                    // TotalPackages 3 and one box per click, clicks one and two return early, and
                    // click three fills the table and goes on to rating.
                    if (commonSettings.DoTotalOrderRateShop && dsBase.OrderPackagesDataSet.OrderPackagesTable.Count <= dsBase.TotalPackages)
                    {
                        
                       
                        var numBoxes = dsBase.DuplicateBoxCount;
                        for (var loop = 0; loop < numBoxes; loop++)
                        {
                            var newOrder = dsBase.OrderPackagesDataSet.OrderPackagesTable.NewOrderPackagesTableRow();
                            newOrder.Weight = dsBase.ActualWeight;
                            newOrder.Length = dsBase.Length;
                            newOrder.Width = dsBase.Width;
                            newOrder.Height = dsBase.Height;
                            newOrder.DeclaredValue = dsBase.DeclaredValue;
                            newOrder.ReferenceP1 = dsBase.ReferenceP1;
                            newOrder.ReferenceP2 = dsBase.ReferenceP2;
                            newOrder.Unboxed = dsBase.IsUnboxed;
                            dsBase.OrderPackagesDataSet.OrderPackagesTable.AddOrderPackagesTableRow(newOrder);
                        }

                        if (dsBase.OrderPackagesDataSet.OrderPackagesTable.Count < dsBase.TotalPackages)
                        {
                            ResetWeightAndDims();
                            dsBase.CurrentPackage += numBoxes;
                            txtCurrentPackage.Text = dsBase.CurrentPackage.ToString();
                            // Removing before adding keeps a single progress note however many
                            // clicks occur.
                            ShipNotes.Remove(dsBase, "Total Order Rate Shop®");
                            ShipNotes.Add(dsBase, "Total Order Rate Shop®", "In progress.'Ship' to record next package");
                            return;
                        }
                    }

                    

                    // On the first package the carrier, service and account come from the top rate
                    // row. With collected packages the whole order is rated starting from package
                    // 1; otherwise only the current package is rated.
                    if (dsBase.IsFirstPackage)
                    {
                        DataSet dataSetRates;
                        if (dsBase.OrderPackagesDataSet.OrderPackagesTable.Count > 0)
                        {
                            dsBase.CurrentPackage = 1;
                            dataSetRates = RatingHelper.GetTotalOrderRateShop(dsBase);
                        }
                        else
                        {
                            dataSetRates = RatingHelper.GetRateShop(dsBase);
                        }

                        if (dataSetRates == null || dataSetRates.Tables.Count == 0 || dataSetRates.Tables[0].Rows.Count == 0)
                            throw new ArgumentException("Unable to set account/service. RateShop did not find any rates.");

                        //set the carrier value from the rate shop result
                        dsBase.CarrierAbbrev = dataSetRates.Tables[0].Rows[0]["CarrierAbbreviation"].ToString();
                        // The snapshot is updated to the rate shop carrier, since the lists are
                        // rebuilt just below and need no second rebuild later.
                        prerateCarrierAbbrev = dsBase.CarrierAbbrev;

                        //find rate shop service code and account number
                        dsBase.RequestedService = dataSetRates.Tables[0].Rows[0]["SiteServiceCode"].ToString();
                        dsBase.AccountNumber = dataSetRates.Tables[0].Rows[0]["AccountNumber"].ToString();

                        //select the carrier, populate the service list, and select the service
                        SetListSelectionByText(ddlCarrier, dsBase.CarrierAbbrev);
                        // PopulateServiceAndAccount reselects the RequestedService and
                        // AccountNumber set just above, so ServiceList1 and ddlAccount now reflect
                        // the top rate.
                        PopulateServiceAndAccount();

                        //store the account name
                        dsBase.AccountName = GetSelectedAccountName();

                        MapRateShopResults(dsBase, dataSetRates);
                    }
                    else
                    {
                        // Later packages reuse the carrier, service and account already selected
                        // on the page by the first package.
                        dsBase.CarrierAbbrev = ServiceList1.SelectedCarrierAbbreviation;
                        dsBase.RequestedService = ServiceList1.GetSelected();
                        dsBase.ServiceLevel = dsBase.ServiceLevel;
                        dsBase.ActualService = ServiceList1.SelectedCarrierServiceCode;
                        if (ddlAccount.SelectedItem != null)
                        {
                            dsBase.AccountName = GetSelectedAccountName();
                            dsBase.AccountNumber = ddlAccount.SelectedItem.Value;
                        }
                    }

                    dsBase = shipmentPlugin.After_RateShop(dsBase);

                    // The daily pickup hook runs a second time only when no in-hand date is set.
                    if (!dsBase.InHandDate.HasValue)
                        dailyPickupPlugin.On_Ship(dsBase, null);

                }

                // The lists are rebuilt only if the carrier changed since the snapshot, ignoring
                // case.
                if (string.Compare(prerateCarrierAbbrev, dsBase.CarrierAbbrev, true) != 0)
                {
                    SetListSelectionByText(ddlCarrier, dsBase.CarrierAbbrev);
                    PopulateServiceAndAccount();
                }

                //set selected values
                dsBase.CarrierAbbrev = ServiceList1.SelectedCarrierAbbreviation;
                // From here dsBase's carrier, service and account follow the page controls,
                // whatever earlier steps stored.
                dsBase.RequestedService = ServiceList1.GetSelected();
                dsBase.ServiceLevel = dsBase.ServiceLevel;
                dsBase.ActualService = ServiceList1.SelectedCarrierServiceCode;
                if (ddlAccount.SelectedItem != null)
                {
                    dsBase.AccountName = GetSelectedAccountName();
                    dsBase.AccountNumber = ddlAccount.SelectedItem.Value;
                }
                
                //issue 4615 if this is a generic carrier and the account preference is Optional (off), then force the
                //tracking number to blank so that field-length errors are not caused by auto-calculated tracking numbers
                //issue 886: dont suppress for Parcel Guard
                if (!string.IsNullOrEmpty(dsBase.TrackingNumber))
                {
                    // A tracking number is cleared for any non-generic carrier. For a generic
                    // carrier it is cleared only when the helper's check for that site, carrier
                    // and account returns true; otherwise it is kept.
                    if (WeltaZo.Plugins.Helpers.SimpleCarrierInfoHelper.IsGenericCarrier(dsBase.CarrierAbbrev) == false)
                    {
                        dsBase.TrackingNumber = string.Empty;
                    }
                    else if (SiteCarrierHelper.GenericCarrierAccountRequiresTrackingNumber(
                        dsBase.SiteName, dsBase.CarrierAbbrev, dsBase.AccountNumber))
                    {
                        dsBase.TrackingNumber = string.Empty;
                    }
                }

                // Taken before the pre-ship steps. It decides whether the box count defaults to
                // TotalPackages and whether each box consumes an order package row.
                var includesOrderPackages = AppHelper.HasRows(dsBase.OrderPackagesDataSet);

                //cache the pre-ship special services
                specialServicePlugin.SetSpecialServices(dsBase);
                specialServiceHelper.SetPreShipSpecialServices(dsBase, includesOrderPackages);
                shipmentRecorderPlugin.PreShip(dsBase); //#5785

                //issue 5585 should happe after pre-ship plugin. It may add new special setrvice that are considered COD
                dsBase.IsCOD = HasCOD(dsBase);

                //call the global ShippingPlugin BeforeShip routine
                //this routine is only for global functionality that does not depend on carrier code
                var orgBillingType = dsBase.BillingType;
                // BillingType is compared before and after Before_Ship, and billing options are
                // re-read only when the plugin changed it.
                dsBase = shipmentPlugin.Before_Ship(dsBase);

                //Issue #4749 poll for special service tracking settings (THIRD PARTY BILLING)
                if (orgBillingType != dsBase.BillingType)
                    specialServiceHelper.SetBillingOptions(dsBase);

                // Computed after Before_Ship so the final billing account reflects any billing
                // type the plugin set.
                dsBase.BillingAccountNumber = specialServiceHelper.GetFinalBillingAccount(dsBase);

                // On the suppressed path Ship is never called. A label is printed only when
                // SuppressShippingPrintLabel is set, hazmat papers print with IsHazmat cleared,
                // reports print, and the form and sessions are reset.
                if (dsBase.SuppressShipping || dsBase.SuppressShippingPrintLabel)
                {
                    if (dsBase.SuppressShippingPrintLabel)
                        FindLabelPrinterAndPrintLabel(dsBase);

                    if (dsBase.IsHazmat)
                    {
                        dsBase.IsHazmat = false;
                        PrintHazmatShippingPaper(dsBase);
                    }

                    LabelIsPdf(dsBase);

                    StampsDotComPerPackageCommercialInvoice(dsBase);

                    //TRACKER:3507 reports
                    PrintReports(dsBase);

                    // prepForNext is set only when Session["UnlockControls"] holds "True", the
                    // text of bool.TrueString.
                    if ((Session["UnlockControls"] as string ?? string.Empty) == bool.TrueString)
                        prepForNext = true;

                    ClearTextBoxes();
                    ResetSessions();
                   
                }
                else
                {
                    VerifyServiceSpecialServices(dsBase);

                    //since an OrderPackages datatable has been passed in, we assume that multi-pack is being used.
                    //in this case, we default the DuplicatedRateShopBoxCount value to the total package number
                    if (includesOrderPackages)
                        dsBase.DuplicateBoxCount = dsBase.TotalPackages;

                    //check whether or not any special services should be shipped per individual box
                    int boxCount = dsBase.DuplicateBoxCount;
                    // For example, DuplicateBoxCount 4 with TotalPackages 3 throws before any box
                    // is shipped.
                    if (boxCount > dsBase.TotalPackages)
                        throw new ArgumentException("Box count must be less than or equal to the total number of packages");

                    // The special services are read once here, before the loop, and reapplied to
                    // each later box.
                    var rawSpecialServices = SelectSpecialServicesForBoxCount(dsBase);

                    // Batch settings get the current package and endpoint and are stored in
                    // Session before shipping starts.
                    BatchShipRequest batchSettings = GetBatchShipRequest();
                    batchSettings.CurrentPackageIndicator = dsBase.CurrentPackage;
                    var shippingHelper = new ShippingLabelHelper(this);
                    batchSettings.EndPointUrl = shippingHelper.EndPointUrl;
                    batchSettings.Port = batchSettings.RawPort;
                    string returnBarcode = null;
                    Session["BatchShipRequest"] = batchSettings;

                    bool readyToShipAllPackages = false;
                    if (includesOrderPackages)
                    {
                        //only when boxes are defined should we do this
                        new Shipping().Inspect(dsBase);
                        // All packages are ready when the collected rows equal TotalPackages; then
                        // even the first iteration consumes a row from the table.
                        readyToShipAllPackages = dsBase.TotalPackages == dsBase.OrderPackagesDataSet.OrderPackagesTable.Rows.Count;
                    }

                    // Runs boxCount times. The first iteration ships the current form data unless
                    // all order packages are ready. Each later iteration loads the next order
                    // package when present and reapplies special services. returnBarcode and
                    // prepForNext keep the values from the last Ship call.
                    for (var packageCounter = 0; packageCounter < boxCount; packageCounter++)
                    {
                        // next package
                        if ((packageCounter > 0) || readyToShipAllPackages)
                        {
                            if (includesOrderPackages)
                                ConsumeNextOrderPackage(true);

                            ApplySpecialServicesForBoxCount(dsBase, rawSpecialServices);

                            if (includesOrderPackages)
                                SpecialServiceHelper.ApplyUnboxedIndicatorToPackage(dsBase);
                        }

                        Ship(dsBase, out returnBarcode, out prepForNext);
                    }

                    // Hazmat data is cleared and the box count reset to 1 so the next shipment
                    // starts from a single box.
                    dsBase.HazmatDataSet.Clear();
                    dsBase.DuplicateBoxCount = 1;

                    //set the value back to null after all packages have been shipped
                    SetBoxCount(null);

                    //call the custom mail form and send the first package infromation
                    //this needs cleaning later so that it is not a special case
                    if (batchSettings.IsBatch)
                    {
                        // The barcode returned by the last Ship call becomes the batch prefix.
                        batchSettings.Prefix = returnBarcode;

                        if (batchSettings.AllMasterPackagesShipped)
                        {
                            // this will be set to 0 by BatchShipStart, but only if it is called
                            batchSettings.CurrentPackageIndicator = 0;

                            // this will reset the value of packageCounter by setting InBatchShipping to als
                            // however, since we processed all the packages already, this can still safely be
                            // called.
                            InvokeBatchShipping();
                        }
                    }

                    
                    // update cookie
                    if (this.recent != null) {
                        // The recent-shipments list is stored base64-encoded in an HttpOnly cookie
                        // that expires 30 days from now, then the history display is rebuilt.
                        var cookie = new HttpCookie("PELRETO.RecentShpmts");
                        cookie.Values["data"] = recent.ToBase64();
                        cookie.Expires = DateTime.Now.AddDays(30);
                        cookie.Secure = false;
                        cookie.HttpOnly = true;
                        cookie.Shareable = false;
                        Response.Cookies.Set(cookie);

                        BindRecentHistory();
                    }

                    //issue 4336 send final version of dsBase object to custome event
                    DoSetData(dsBase);

                    // Weight and dimensions are cleared only after a completed ship loop, not on
                    // the suppressed path.
                    ResetWeightAndDims();
                }
            }
            catch(Exception ex)
            {
                // Saving dsBase on failure keeps the form's state for the next postback. Custom
                // drop-downs are reloaded inside their own try, so a failure there cannot replace
                // the original exception passed to ExceptionHandler.
                Session["dsBase"] = dsBase;
                try
                {
                    ReloadCustomDropDownLists(dsBase);
                }
                catch { }

                ExceptionHandler(ex);
            }
        
            // This check is outside the try, so the relock script is registered whenever
            // prepForNext was set, even if a later step threw.
            if (prepForNext)
            {
                // The "PrepForNext" key registers the script block once per page; it calls
                // RelockControls when jQuery reports the document ready.
                ClientScript.RegisterClientScriptBlock(typeof(Page), "PrepForNext", "$(document).ready(function() { RelockControls(); });", true);
            }
        }
    }
}

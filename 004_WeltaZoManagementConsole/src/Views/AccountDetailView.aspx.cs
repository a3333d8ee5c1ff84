/*
 * Shows one carrier account for a site, either as an add form or as an edit form, depending on
 * whether the request carries an AccountNumber parameter. In add mode the user picks a site and a
 * carrier. The add handler validates the fields and checks uniqueness, creates the account through
 * ServiceHelper, then redirects back here with AccountNumber and SiteName so the page reopens in
 * edit mode. In edit mode the identifying fields are locked and a carrier-specific properties user
 * control, chosen by carrier abbreviation, is loaded into a placeholder. That control is re-added
 * on every edit-mode postback so the save handler can read it from the placeholder's first slot.
 */
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.CarrierAccountProperties;
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.WebPages;

namespace WeltaZo.ManagementConsole.Views
{
    public partial class AccountDetailView : BasePage
    {

        public AccountDetailView()
            : base(TabNames.Accounts)
        { }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // On the first request the presence of AccountNumber picks edit mode over add
                // mode; SiteName is read with ToString alongside it, so edit mode expects both
                // query parameters.
                if (Request.Params["AccountNumber"] != null)
                {
                    Account account = ServiceHelper.GetAccount(Request.Params["AccountNumber"].ToString(), Request.Params["SiteName"].ToString());

                    // handling of the load values
                    carrierDropDown.Items.Add(account.CarrierAbbreviation);
                    // Each locked list holds just the account's own value as its only item, so the
                    // disabled control still shows that value.
                    carrierDropDown.SelectedValue = account.CarrierAbbreviation;
                    carrierDropDown.Enabled = false;

                    siteDropDown.Items.Add(account.SiteName);
                    siteDropDown.SelectedValue = account.SiteName;
                    siteDropDown.Enabled = false;

                    accountNumberTextBox.Text = account.AccountNumber;
                    accountNumberTextBox.Enabled = false;

                    accountNameTextBox.Text = account.AccountName;
                    accountNameTextBox.Enabled = false;

                    accountActiveCheckBox.Checked = account.IsActive;
                    defaultCheckBox.Checked = account.IsDefault;

                                        
                    // Edit mode shows Save instead of Save and Continue.
                    // LoadAccountPropertiesControl below may hide Save again, so these assignments
                    // must come before that call.
                    saveAndContinueButton.Visible = false;
                    saveButton.Visible = true;

                    LoadAccountPropertiesControl(account);
                    ChangeAccountName.Visible = true;
                }
                else
                {
                    // Add mode lists every site and the carriers of the first site by name, with
                    // both lists left editable.
                    BindSiteAndCarrierDropDowns();

                    siteDropDown.Enabled = true; 
                    carrierDropDown.Enabled = true;

                    saveAndContinueButton.Visible = true;
                    saveButton.Visible = false;
                }
            }
            else 
            {
                // Loaded user controls are not kept between requests, so each edit-mode postback
                // rebuilds the properties control from the posted form. The rename button is shown
                // again here, before any click handler runs.
                if (Request.Params["AccountNumber"] != null)
                {
                    ChangeAccountName.Visible = true;
                    LoadEmptyAccountPropertiesControl();
                }
                  
            }
        }

        private void BindSiteAndCarrierDropDowns()
        {
            var sites = GetSiteInfo();
            // GetSiteInfo yields null when the service result is null; in that case only the
            // placeholder item ends up in the carrier list.
            if (sites != null)
            {
                var orderedSites = sites.OrderBy(x => x.SiteName);
                siteDropDown.DataSource = orderedSites.Select(x => x.SiteName).ToArray();
                siteDropDown.DataBind();

                if (orderedSites.Count() > 0)
                {
                    // Carriers come from the first site in name order, which is the site the list
                    // shows by default.
                    var orderedCarriers = orderedSites.ElementAt(0).CarrierAbbreviations.OrderBy(x => x);
                    carrierDropDown.DataSource = orderedCarriers.ToArray();
                    carrierDropDown.DataBind();               
                }               
            }

            // The placeholder always sits at index 0, which is why the add handler treats a
            // carrier index below 1 as no choice.
            carrierDropDown.Items.Insert(0, new ListItem("-- Select --"));
        }

        private System.Collections.Generic.IEnumerable<SiteInfo> GetSiteInfo()
        {
            SiteInfoResult result = ServiceHelper.GetSiteInfo(string.Empty, string.Empty, string.Empty, true, 1, 19900);

            if (result != null)
            {
                return result.SiteInfo;
            }

            return null;// On Error
        }

        private void LoadSiteCarriers(string siteName)
        {
            // Clearing first means a site with no carriers, or a failed lookup, leaves only the
            // placeholder.
            carrierDropDown.Items.Clear();

            SiteInfoResult result = ServiceHelper.GetSiteInfo(siteName, string.Empty, string.Empty,true, 1, 1);
            if (result != null && result.SiteInfo != null && result.SiteInfo.Count() > 0)
            {
                string[] carriers = result.SiteInfo[0].CarrierAbbreviations;
                if (carriers != null)
                {
                    // Sorts the returned array in place, ignoring case, so ups, DHL, Fedex bind as
                    // DHL, Fedex, ups.
                    Array.Sort(carriers, StringComparer.OrdinalIgnoreCase);
                    carrierDropDown.DataSource = carriers;
                    carrierDropDown.DataBind();
                }
            }
                        
            carrierDropDown.Items.Insert(0, new ListItem("-- Select --"));
        }

        private void LoadEmptyAccountPropertiesControl()
        {
            // The carrier selected in the dropdown picks the control path. If the loaded control
            // is not an AccountPropertiesUserControl the cast gives null and nothing is added.
            var accountPropertiesControl = Page.LoadControl(AccountPropertiesContolFinder.FindControlPath(carrierDropDown.SelectedValue)) as AccountPropertiesUserControl;
            if (accountPropertiesControl != null)
            {
                accountPropertiesControl.Account = GetAccountFromForm();
                accountPropertiesControl.AccountProperties = null;
                carrierAccountPlaceHolder.Controls.Add(accountPropertiesControl);
            }
        }

        private void LoadAccountPropertiesControl(Account account)
        {
            // Unlike the postback path, this passes the account's stored properties. The control's
            // ShowSaveButton then decides whether Save stays visible.
            var accountPropertiesControl = Page.LoadControl(AccountPropertiesContolFinder.FindControlPath(account.CarrierAbbreviation)) as AccountPropertiesUserControl;
            if (accountPropertiesControl != null)
            {
                accountPropertiesControl.Account = account;
                accountPropertiesControl.AccountProperties = account.AccountProperties;
                carrierAccountPlaceHolder.Controls.Add(accountPropertiesControl);
                saveButton.Visible = accountPropertiesControl.ShowSaveButton;
            }
        }

        private Account GetAccountFromForm()
        {
            // Builds an Account from the current control values, with text trimmed and
            // AccountNumber also HTML-encoded; AccountProperties is left for the caller to set.
            return new Account()
            {
                SiteName = siteDropDown.SelectedValue,
                CarrierAbbreviation = carrierDropDown.SelectedValue,
                AccountNumber = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(accountNumberTextBox.Text.Trim(), false),
                AccountName = accountNameTextBox.Text.Trim(),
                IsActive = accountActiveCheckBox.Checked,
                IsDefault = defaultCheckBox.Checked
            };
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, each registering a script
        /// that shows its message once the document is ready. The order is site, carrier (index 0
        /// is the placeholder), required number and name, page validators, allowed characters, then
        /// number and name uniqueness within the site.
        /// </summary>
        protected void addAccountButton_Click(object sender, EventArgs e)
        {
            if (siteDropDown.SelectedIndex < 0)
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "site-rule", "$(document).ready(function(){DisplaySiteMessage('Site is required');});", true);
                return;
            }
            if (carrierDropDown.SelectedIndex < 1)
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "car-rule", "$(document).ready(function(){DisplayCarrierMessage('Carrier is required');});", true);
                return;
            }

            if (string.IsNullOrWhiteSpace(accountNumberTextBox.Text))
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "num-rule", "$(document).ready(function(){DisplaySaveAccountNumberMessage('Account number is required');});", true);
                return;
            }

            if (string.IsNullOrWhiteSpace(accountNameTextBox.Text))
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "num-rule", "$(document).ready(function(){DisplaySaveAccountNameMessage('Account name is required');});", true);
                return;
            }

            Page.Validate();
            if (!Page.IsValid)
            {
                return;
            }

            if (!IsValidAccountNumberString(accountNumberTextBox.Text))
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "num-rule", "$(document).ready(function(){DisplaySaveAccountNumberMessage('Account number has invalid characters');});", true);
                return;
            }

            if (AccountHelper.SiteAccountNumberInUse(siteDropDown.SelectedValue, accountNumberTextBox.Text.Trim()))
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "num-rule", "$(document).ready(function(){DisplaySaveAccountNumberMessage('Account number is already in use');});", true);
                return;
            }

            if (AccountHelper.SiteAccountNameInUse(siteDropDown.SelectedValue, accountNameTextBox.Text.Trim()))
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "name-rule", "$(document).ready(function(){DisplaySaveAccountNameMessage('Account name is already in use');});", true);
                return;
            }

            // The new account gets a default properties item for its carrier, because no
            // properties control is loaded in add mode.
            Account account = GetAccountFromForm();
            account.AccountProperties = new AccountProperties()
            {
                Item = AccountPropertiesContolFinder.MakeAccountProperties(carrierDropDown.SelectedValue)
            };
            try
            {
                ServiceHelper.AddAccount(account);
            }
            catch (RuleManagementException ex)
            {
                // Service rule errors show their own message, passed through FormatMessage before
                // it is placed inside the quoted script string; any other exception shows a fixed
                // message.
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "saverule", "$(document).ready(function(){DisplaySaveRuleMessage('" + FormHelper.FormatMessage(ex.Message) + "');});", true);
                return;
            }
            catch (Exception)
            {
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "saverule", "$(document).ready(function(){DisplaySaveRuleMessage('Unable to add acocount. An unexpected error occurred');});", true);
                return;
            }

            var queryStringParameters = new System.Collections.Specialized.NameValueCollection
            {
                { "AccountNumber", account.AccountNumber },
                { "SiteName", account.SiteName }
            };
            // On success the page reloads with AccountNumber and SiteName in the query, which
            // switches Page_Load into edit mode for the new account. The redirect only happens
            // when the URL is local to the host.
            var redirectUrl = @"~/Views/AccountDetailView.aspx" + queryStringParameters.ToQueryString();
            if (new System.Web.HttpRequestWrapper(Request).IsUrlLocalToHost(redirectUrl))
                Response.Redirect(redirectUrl);
        }

        /// <summary>
        /// Accepts non-blank text whose character codes all lie between 31 and 128 and that
        /// contains none of the characters IsRestricted rejects. For example AB-123 passes, AB/123
        /// fails on the slash, and a tab (code 9) fails the range check.
        /// </summary>
        protected bool IsValidAccountNumberString(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;

            if (text.Any(x => x < 31 || x > 128))
                return false;

            if (text.Any(IsRestricted))
                return false;

            return true;
        }
        /// <summary>
        /// Returns true for the nine characters listed below and false for all others.
        /// </summary>
        protected bool IsRestricted(char x)
        {
            switch(x)
            {
                case '&': return true;
                case '%': return true;
                case '<': return true;
                case '>': return true;
                case '\'': return true;
                case '\"': return true;
                case '^': return true;
                case '/': return true;
                case '\\': return true;
                default: return false;
            }
        }

        /// <summary>
        /// Edit-mode save that relies on Page_Load having re-added the properties control at index
        /// 0 of the placeholder on this postback; it throws if that slot holds another control
        /// type.
        /// </summary>
        protected void saveAccountButton_Click(object sender, EventArgs e)
        {
            var control = carrierAccountPlaceHolder.Controls[0] as AccountPropertiesUserControl;
            if(control == null)
                throw new Exception("Account Countrol not found.");

            Account account = GetAccountFromForm();

            account.AccountProperties = new AccountProperties();
            account.AccountProperties.Item = control.GetAccountProperties();

            // The site and carrier lists are locked again and any earlier error text is cleared
            // before validation runs.
            siteDropDown.Enabled = false; carrierDropDown.Enabled = false;
            SaveErrorLabel.Visible = false;
            SaveErrorLabel.Text = "";

            // Both the page validators and the properties control must pass; a failure in either
            // shows the same error label.
            if (Page.IsValid)
            {
                control.Validate();
                if (control.IsValid)
                {
                    saveAndContinueButton.Visible = false;

                    // A new name is checked for uniqueness only when one was typed; otherwise an
                    // empty trimmed string is passed to SetAccountProperties.
                    if (newAccountNameTextBox.Text.Length > 0 && AccountHelper.SiteAccountNameInUse(siteDropDown.SelectedValue, newAccountNameTextBox.Text.Trim()))
                    {
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "name-rule", "$(document).ready(function(){DisplayNewAccountNameMessage('New account name is already in use');});", true);
                        return;
                    }

                    try
                    {
                        ServiceHelper.SetAccountProperties(account, newAccountNameTextBox.Text.Trim());
                    }
                    catch
                    {
                        // Any exception from the service ends the save with an error notification
                        // and leaves the form as it was posted.
                        Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "saveerror", "$(document).ready(function(){$.dsNotification('error', 'Unable to save changes');});", true);
                        return;
                    }

                    // After a successful rename the new name becomes the displayed name, and the
                    // rename box is cleared and hidden.
                    if (newAccountNameTextBox.Text.Length > 0)
                    {
                        accountNameTextBox.Text = newAccountNameTextBox.Text;
                        newAccountNameTextBox.Text = string.Empty;
                    }
                    NewAccountSection.Visible = false;
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Account Saved');});", true);
                }
                else
                {
                    SaveErrorLabel.Text = "* Account data is not valid";
                    SaveErrorLabel.Visible = true;
                }
            }
            else
            {
                SaveErrorLabel.Text = "* Account data is not valid";
                SaveErrorLabel.Visible = true;
            }
        }

        protected void siteDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the carriers for the chosen site; with no selection, the carrier list and
            // the account fields are cleared instead.
            if (siteDropDown.SelectedIndex >= 0)
            {
                LoadSiteCarriers(siteDropDown.SelectedItem.Text);
            }
            else
            {
                carrierDropDown.Items.Clear();

                accountNumberTextBox.Text = string.Empty;
                accountNameTextBox.Text = string.Empty;
                accountActiveCheckBox.Checked = false;
                defaultCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Page_Load shows ChangeAccountName again on every edit-mode postback, so hiding it here
        /// lasts only for this response.
        /// </summary>
        protected void ChangeAccountName_Click(object sender, EventArgs e)
        {
            NewAccountSection.Visible = true;
            ChangeAccountName.Visible = false;
        }

    }
}

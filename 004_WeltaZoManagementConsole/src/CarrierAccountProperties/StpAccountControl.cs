/*
 * Provides the ASP.NET user control for editing Stp account properties: user name, password,
 * reference and cost-code fields, test or production mode, and from-address mode.
 * GetAccountProperties starts from the account stored for the request's AccountNumber and SiteName
 * and overwrites only the edited fields. Two buttons work on that account through ServiceHelper.
 * One reads the postage balance from the account's messages, and the other sends a "Purchase
 * Postage" message. Both first store the current form values on Account. The outcome is reported
 * to the page by registering a startup script that calls ShowAccountDetailSuccess or
 * ShowAccountDetailFailure.
 */
namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{

    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using WeltaZo.ManagementConsole.Components;
    using WeltaZo.ManagementConsole.ExternalCarrierActions.STP;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Resources.Logging;
    #endregion
    public class StpAccountControl : AccountPropertiesUserControl
    {
        protected Label SwsimStatus;
        protected HyperLink LinkToStamps;
        protected TextBox UserNameTextBox;
        protected TextBox PasswordTextBox;
        protected DropDownList TransactionModeList;
        protected DropDownList FromAddressModeList;
        protected TextBox PostageBalanceNoShow;
        protected TextBox PostageBalance;
        protected Button showPostageCommand;
        protected TextBox purchasePostageAmount;
        protected Button purchasePostage;
        protected Button purchasePostageCommand;
        protected Label TransactionResult;
        protected DropDownList LabelReferenceList;
        protected DropDownList CostCodeReferenceList;

        /// <summary>
        /// Always true, so the host shows a save button for this control.
        /// </summary>
        public override bool ShowSaveButton
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The lists are filled only on the first load, and later requests rely on view state for
        /// their items. The balance box stays hidden until it is requested, and the placeholder box
        /// shows "balance" in its place.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.LoadReferenceFields(this.LabelReferenceList);
                this.LoadReferenceFields(this.CostCodeReferenceList);
                this.LoadTransactionModes(this.TransactionModeList);
                this.LoadFromAddressModes(this.FromAddressModeList);
                this.PostageBalance.Visible = false;

                this.PostageBalanceNoShow.Attributes.Add("value", "balance");
            }

            if (this.AccountProperties != null && this.AccountProperties.Item != null)
            {
                var stpAccountProperties = this.AccountProperties.Item as StpAccountProperties;
                this.LoadAccountProperties(stpAccountProperties);
                this.LinkToStamps.NavigateUrl = stpAccountProperties.SignupEndPoint;
                // A sample-only account cannot buy postage, so the amount box and the purchase
                // button are disabled.
                this.purchasePostageAmount.Enabled = !stpAccountProperties.SampleOnly;
                this.purchasePostage.Enabled = !stpAccountProperties.SampleOnly;
            }

            // A result message is shown only when both query values are present. The decoded text
            // is HTML-encoded before formatting, so it displays as text rather than markup.
            if (!string.IsNullOrEmpty(Request["transId"]) && !string.IsNullOrEmpty(Request["transMsg"]))
            {
                this.TransactionResult.Visible = true;
                this.TransactionResult.Text =
                    FormHelper.FormatMessage(HttpUtility.HtmlEncode(DecodeTransactionMessage(Request["transMsg"])));
            }
        }

        /// <summary>
        /// Both AccountNumber and SiteName must be present in the request parameters. Starting from
        /// the stored properties keeps the fields that this form does not edit, such as
        /// SignupEndPoint. If the stored item is not StpAccountProperties, a new empty instance is
        /// used instead.
        /// </summary>
        public override object GetAccountProperties()
        {
            var account = ServiceHelper.GetAccount(
                Request.Params["AccountNumber"].ToString(),
                Request.Params["SiteName"].ToString());
            var stpAccountProperties = account.AccountProperties.Item as StpAccountProperties ?? new StpAccountProperties();

            stpAccountProperties.Password = this.PasswordTextBox.Text;
            stpAccountProperties.Username = this.UserNameTextBox.Text;
            stpAccountProperties.ReferenceField = this.LabelReferenceList.SelectedItem.Value;
            stpAccountProperties.CostCodeField = this.CostCodeReferenceList.SelectedItem.Value;
            // SampleOnly is true only for the "Test" value, matched without regard to case;
            // "Production" gives false.
            stpAccountProperties.SampleOnly = TransactionModeList.SelectedValue.Equals("Test", StringComparison.InvariantCultureIgnoreCase);
            // The list values "DropShipping" and "MailingOrigin" are parsed as FromAddressMode
            // member names, so they must match the enum exactly.
            stpAccountProperties.FromAddressMode = (FromAddressMode)Enum.Parse(typeof(FromAddressMode), FromAddressModeList.SelectedValue);

            return stpAccountProperties;
        }

        /// <summary>
        /// The lists must already hold "Test", "Production" and the from-address names, because
        /// SelectedValue is assigned directly rather than through FormHelper.
        /// </summary>
        private void LoadAccountProperties(StpAccountProperties stpAccountProperties)
        {
            this.PasswordTextBox.Text = stpAccountProperties.Password;
            this.UserNameTextBox.Text = stpAccountProperties.Username;
            FormHelper.SetListSelectionByValue(this.LabelReferenceList, stpAccountProperties.ReferenceField);
            FormHelper.SetListSelectionByValue(this.CostCodeReferenceList, stpAccountProperties.CostCodeField);
            this.TransactionModeList.SelectedValue = stpAccountProperties.SampleOnly ? "Test" : "Production";
            this.FromAddressModeList.SelectedValue = stpAccountProperties.FromAddressMode.ToString();
        }

        /// <summary>
        /// Returns an empty string when both the user name and the password are empty, or when the
        /// service returns no messages. Otherwise it formats the first "Balance" message's amount
        /// as currency in the current culture, with a null amount treated as 0. It returns "NA"
        /// when no balance message is found. An exception is logged against the site and account
        /// and then rethrown to the caller.
        /// </summary>
        private string GetBalance(StpAccountProperties stpAccountProperties)
        {
            if (string.IsNullOrEmpty(stpAccountProperties.Username) && string.IsNullOrEmpty(stpAccountProperties.Password))
            {
                return string.Empty;
            }

            try
            {
                var messages = ServiceHelper.GetMessages(this.Account.CarrierAbbreviation, this.Account.AccountName, this.Account.AccountNumber, this.Account.SiteName);
                if (messages == null)
                {
                    return string.Empty;
                }

                foreach (var message in messages)
                {
                    var stpMessage = message.Item as StpMessageProperties;
                    if (stpMessage != null && stpMessage.Type.Equals("Balance", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return String.Format("{0:c}", stpMessage.Amount.GetValueOrDefault());
                    }
                }
            }
            catch (Exception ex)
            {
                new StpAccountEventLogger().Log(this.Account.SiteName, this.Account.AccountNumber, ex.Message);
                throw;
            }

            return "NA";
        }

        /// <summary>
        /// The current form values are placed on Account before the balance query. The balance box
        /// replaces the placeholder in both the success path and the failure path. GetBalance never
        /// returns null, so an empty string shows an empty box rather than "NA".
        /// </summary>
        protected void ShowPostageButton_Click(object sender, EventArgs e)
        {
            this.Account.AccountProperties = new AccountProperties { Item = this.GetAccountProperties() };
            var stpAccountProperties = this.Account.AccountProperties.Item as StpAccountProperties;

            if (stpAccountProperties == null)
            {
                return;
            }

            var success = true;

            try
            {
                var balance = GetBalance(stpAccountProperties);
                this.PostageBalance.Text = balance ?? "NA";
                this.PostageBalance.Visible = true;
                PostageBalanceNoShow.Visible = false;
            }
            catch
            {
                success = false;
            }

            // A thrown error shows "NA" and registers a failure script aimed at the show-balance
            // button.
            if (!success)
            {
                this.PostageBalance.Text = "NA";
                this.PostageBalance.Visible = true;
                PostageBalanceNoShow.Visible = false;
                Page.ClientScript.RegisterStartupScript(
                    GetType(),
                    "Javascript",
                    string.Format(
                        "javascript:ShowAccountDetailFailure(\"#{0}\", \"{1}\");",
                        this.showPostageCommand.ClientID,
                        "Balance not avaialable"),
                        true);
            }
        }

        /// <summary>
        /// The purchase is skipped when the form is invalid or when the amount is zero or negative.
        /// An amount of 25, for example, produces the parameters
        /// "Type=Purchase&amp;Amount=25&amp;Id=" followed by the user name.
        /// </summary>
        protected void PurchasePostageButton_Click(object sender, EventArgs e)
        {
            this.Account.AccountProperties = new AccountProperties { Item = this.GetAccountProperties() };
            var stpAccountProperties = this.Account.AccountProperties.Item as StpAccountProperties;

            if (stpAccountProperties == null)
            {
                return;
            }

            this.Validate();
            if (IsValid)
            {
                var amount = FormHelper.GetMoneyAmount(this.purchasePostageAmount.Text);
                if (amount <= 0.0M)
                {
                    return;
                }

                var success = false;
                var message = string.Empty;
                var messageParameters = String.Format("Type=Purchase&Amount={0}&Id={1}", amount, stpAccountProperties.Username);

                try
                {
                    // A successful result sets success. A failed result uses the description of
                    // the last returned message, and with no response or no messages a generic
                    // failure text is used.
                    var response = ServiceHelper.ProcessMessage("STP", this.Account.AccountName, this.Account.AccountNumber, this.Account.SiteName, string.Empty, "Purchase Postage", messageParameters);
                    if (response == null)
                    {
                        message = "Transaction failed. No response from service.";
                    }
                    else if (response.Result)
                    {
                        message = "Success";
                        success = true;
                    }
                    else if (response.Messages != null && response.Messages.Count() > 0)
                    { 
                        message = response.Messages.Last().Description;
                    }
                    else
                    {
                        message = "Transaction failed. No response from service.";
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged, and the user sees a generic text instead of the
                    // exception message.
                    var logger = new SimpleLogging();
                    logger.Log(ex);
                    message = "Transaction failed. An unexpected error occurred.";
                }

                if (success)
                {
                    this.purchasePostageAmount.Text = string.Empty;
                    // After a successful purchase, the balance is refreshed only if it is already
                    // on screen. Errors during that refresh are swallowed, so the purchase is
                    // still reported as a success.
                    if (this.PostageBalance.Visible)
                    {
                        try
                        {
                            var balance = GetBalance(stpAccountProperties);
                            this.PostageBalance.Text = balance ?? "NA";
                        }
                        catch { }
                    }
                    Page.ClientScript.RegisterStartupScript(
                        GetType(),
                        "Javascript",
                        string.Format(
                            "javascript:ShowAccountDetailSuccess(\"#{0}\");",
                            this.purchasePostage.ClientID),
                        true);
                }
                else
                {
                    // The message is JavaScript-string-encoded, so quotes or line breaks in a
                    // service description cannot break the quoted argument in the script.
                    Page.ClientScript.RegisterStartupScript(
                        GetType(),
                        "Javascript",
                        string.Format(
                            "javascript:ShowAccountDetailFailure(\"#{0}\", \"{1}\");",
                            this.purchasePostage.ClientID,
                            HttpUtility.JavaScriptStringEncode(message)),
                        true);
                }
            }
        }

        /// <summary>
        /// Each item stores a qualified "table.column" string, for example
        /// "rstShipments.ProductCode", with an empty first entry meaning no field. Both the
        /// label-reference and cost-code lists use this catalogue. The list is cleared first, and a
        /// null list is ignored.
        /// </summary>
        private void LoadReferenceFields(DropDownList list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();

            list.Items.Add(new ListItem(string.Empty, string.Empty));
            list.Items.Add(new ListItem("OrderNumber", "rstOrders.OrderNumber"));
            list.Items.Add(new ListItem("FromReference", "rstShipments.FromReference"));
            list.Items.Add(new ListItem("InternalShipmentNumber", "rstShipments.InternalShipmentNumber"));
            list.Items.Add(new ListItem("ProductCode", "rstShipments.ProductCode"));
            list.Items.Add(new ListItem("ReferenceS1", "rstShipments.ReferenceS1"));
            list.Items.Add(new ListItem("ReferenceS2", "rstShipments.ReferenceS2"));
            list.Items.Add(new ListItem("ReferenceS3", "rstShipments.ReferenceS3"));
            list.Items.Add(new ListItem("ReferenceS4", "rstShipments.ReferenceS4"));
            list.Items.Add(new ListItem("ShipmentNumber", "rstShipments.ShipmentNumber"));
            list.Items.Add(new ListItem("ShipToCustomer", "rstShipments.ShipToCustomer"));
            list.Items.Add(new ListItem("ShipToReference", "rstShipments.ShipToReference"));
            list.Items.Add(new ListItem("Packer", "rstPackages.Packer"));
            list.Items.Add(new ListItem("Picker", "rstPackages.Picker"));
            list.Items.Add(new ListItem("ReferenceP1", "rstPackages.ReferenceP1"));
            list.Items.Add(new ListItem("ReferenceP2", "rstPackages.ReferenceP2"));
            list.Items.Add(new ListItem("Shipper", "rstPackages.Shipper"));
        }

        /// <summary>
        /// "Test" and "Production" are the values that GetAccountProperties and
        /// LoadAccountProperties convert to and from SampleOnly.
        /// </summary>
        private void LoadTransactionModes(DropDownList list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();

            list.Items.Add(new ListItem("Test - Sample labels", "Test"));
            list.Items.Add(new ListItem("Production - Live postage", "Production"));
        }

        /// <summary>
        /// The stored values are FromAddressMode member names, which GetAccountProperties parses
        /// with Enum.Parse.
        /// </summary>
        private void LoadFromAddressModes(DropDownList list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();
            list.Items.Add(new ListItem("Drop Shipping - Labels only", "DropShipping"));
            list.Items.Add(new ListItem("Mailing Origin - Labels, Rates, and Pick-up", "MailingOrigin"));
        }
    }
}

/*
 * Edits the settings of a postage carrier account. On the first request it fills the reference,
 * transaction-mode and from-address lists. Then, on every request with a saved item, it copies the
 * item into the form, asks the service layer for the current postage balance, and sets the sign-up
 * link. A registration result passed back in the transId and transMsg query parameters is shown in
 * TransactionResult. GetAccountProperties writes the form back into the loaded item, or into a new
 * one when none is present.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    /// <summary>
    /// Stamps.com account properties control.
    /// </summary>
    public class MovAccountControl : AccountPropertiesUserControl
    {
        /// <summary>
        /// Receives the error text when the balance lookup fails.
        /// </summary>
        protected Label SwsimStatus;
        protected HyperLink LinkToStamps;
        protected TextBox UserNameTextBox;
        protected TextBox PasswordTextBox;
        protected DropDownList TransactionModeList;
        protected DropDownList FromAddressModeList;
        /// <summary>
        /// Display of the current balance; SetBalance disables and fills it.
        /// </summary>
        protected TextBox PostageBalance;
        protected TextBox purchasePostageAmount;
        protected Button purchasePostageCommand;
        protected Label TransactionResult;
        protected DropDownList LabelReferenceList;
        protected DropDownList CostCodeReferenceList;

        /// <summary>
        /// Initializes the control.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are built once. Later requests restore them from view state, which keeps the
            // posted selections.
            if (!this.Page.IsPostBack)
            {
                this.LoadReferenceFields(this.LabelReferenceList);
                this.LoadReferenceFields(this.CostCodeReferenceList);
                this.LoadTransactionModes(this.TransactionModeList);
                this.LoadFromAddressModes(this.FromAddressModeList);
            }

            if (this.AccountProperties != null && this.AccountProperties.Item != null)
            {
                MovAccountProperties movAccountProperties = this.AccountProperties.Item as MovAccountProperties;
                this.LoadAccountProperties(movAccountProperties);
                // The balance lookup runs on every request that has a saved item, postbacks
                // included.
                this.SetBalance(movAccountProperties);
                // The sign-up link target comes from the saved item, not from this control.
                this.LinkToStamps.NavigateUrl = movAccountProperties.SignupEndPoint;
            }

            // if an error was returned by the account registration
            if (!string.IsNullOrEmpty(this.Request["transId"]) && !string.IsNullOrEmpty(this.Request["transMsg"]))
            {
                //Write the registration message to the screen.
                this.TransactionResult.Visible = true;
                // The message is decoded and then HTML-encoded before formatting, so query-string
                // text is shown as literal text rather than markup. Both parameters must be
                // non-empty, so a message without a transId is ignored.
                this.TransactionResult.Text = FormHelper.FormatMessage(HttpUtility.HtmlEncode(DecodeTransactionMessage(this.Request["transMsg"])));
            }
        }

        public override bool ShowSaveButton
        {
            get
            {
                return true;
            }
        }

        #region AccountPropertiesUserControl Members

        /// <summary>
        /// Creates a Stamps.com account properties instance from the form
        /// data, and returns the instance.
        /// </summary>
        /// <returns>
        /// Stamps.com account properties.
        /// </returns>
        public override object GetAccountProperties()
        {
            // Reusing the loaded item keeps its properties that the form does not show, such as
            // SignupEndPoint; only the fields set below are overwritten.
            MovAccountProperties movAccountProperties = this.AccountProperties.Item as MovAccountProperties;
            if (movAccountProperties == null)
            {
                movAccountProperties = new MovAccountProperties();
            }
            movAccountProperties.Password = this.PasswordTextBox.Text;
            movAccountProperties.Username = this.UserNameTextBox.Text;
            movAccountProperties.ReferenceField = this.LabelReferenceList.SelectedItem.Value;
            movAccountProperties.CostCodeField = this.CostCodeReferenceList.SelectedItem.Value;
            // Only the value Test, in any letter case, marks the account as sample-only;
            // Production or any other value gives live mode.
            movAccountProperties.SampleOnly = this.TransactionModeList.SelectedValue.Equals("Test", StringComparison.InvariantCultureIgnoreCase);
            // The selected value must be a FromAddressMode name (DropShipping or MailingOrigin, as
            // filled in LoadFromAddressModes), or Enum.Parse throws.
            movAccountProperties.FromAddressMode = (FromAddressMode)Enum.Parse(typeof(FromAddressMode), this.FromAddressModeList.SelectedValue);
            return movAccountProperties;
        }

        #endregion

        /// <summary>
        /// Loads the form with the saved Stamps.com account properties.
        /// </summary>
        /// <param name="movAccountProperties">
        /// Stamps.com account properties.
        /// </param>
        private void LoadAccountProperties(MovAccountProperties movAccountProperties)
        {
            this.PasswordTextBox.Text = movAccountProperties.Password;
            this.UserNameTextBox.Text = movAccountProperties.Username;
            FormHelper.SetListSelectionByValue(this.LabelReferenceList, movAccountProperties.ReferenceField);
            FormHelper.SetListSelectionByValue(this.CostCodeReferenceList, movAccountProperties.CostCodeField);
            // Maps the flag to the Test or Production item values. Setting a SelectedValue that is
            // not in the list throws, so these strings must match LoadTransactionModes.
            this.TransactionModeList.SelectedValue = movAccountProperties.SampleOnly ? "Test" : "Production";
            // Relies on the enum name being equal to one of the item values from
            // LoadFromAddressModes.
            this.FromAddressModeList.SelectedValue = movAccountProperties.FromAddressMode.ToString();
        }

        /// <summary>
        /// Validates the current account information, attempts to request the account's
        /// balance, and upon success, will display the balance on the screen.
        /// </summary>
        /// <param name="movAccountProperties">
        /// Stamps.com account properties.
        /// </param>
        private void SetBalance(MovAccountProperties movAccountProperties)
        {
            // Clears and disables the box first, so an earlier balance never stays on screen when
            // the lookup returns nothing or fails.
            this.PostageBalance.Enabled = false;
            this.PostageBalance.Text = string.Empty;

            // Skips the service call only when both credentials are empty; if either one is
            // present, the lookup is tried.
            if (string.IsNullOrEmpty(movAccountProperties.Username) && string.IsNullOrEmpty(movAccountProperties.Password))
            {
                return;
            }

            try
            {
                MessageProperties[] messages = ServiceHelper.GetMessages(this.Account.CarrierAbbreviation, this.Account.AccountName, this.Account.AccountNumber, this.Account.SiteName);

                if (messages == null)
                {
                    return;
                }

                // Uses the first message that is a Mov message of type Balance, in any letter
                // case, and skips all other messages.
                foreach (MessageProperties message in messages)
                {
                    MovMessageProperties balanceMessage = message.Item as MovMessageProperties;

                    if (balanceMessage != null && balanceMessage.Type.Equals("Balance", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Formats with the current culture's currency pattern. A missing amount
                        // shows as zero, for example $0.00 under en-US.
                        this.PostageBalance.Text = string.Format("{0:c}", balanceMessage.Amount.GetValueOrDefault());
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the status label instead of being thrown, so the rest of
                // the page still renders.
                FormHelper.SetExceptionMessage(this.SwsimStatus, ex, "Failed to connect to Stamps.com");
            }
        }

        /// <summary>
        /// Loads the drop-down list with its necessary reference fields.
        /// </summary>
        /// <param name="list">
        /// Drop-down list with which to load the references.
        /// </param>
        private void LoadReferenceFields(DropDownList list)
        {
            if (list == null)
            {
                return;
            }

            // Clearing first lets the list be reloaded without duplicate items.
            list.Items.Clear();

            // The blank first item is the default and saves an empty field name.
            list.Items.Add(new ListItem(string.Empty, string.Empty));
            // Unlike the sorted lists in the other controls, these 16 fields keep the order
            // written here, giving 17 items with the blank one. They include Packer, Picker and
            // Shipper but not PackageNumber.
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

        private void LoadTransactionModes(DropDownList list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();

            // The item values Test and Production are what LoadAccountProperties selects and what
            // GetAccountProperties compares against.
            list.Items.Add(new ListItem("Test - Sample labels", "Test"));
            list.Items.Add(new ListItem("Production - Live postage", "Production"));
        }

        private void LoadFromAddressModes(DropDownList list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();

            // The values are FromAddressMode names, which GetAccountProperties parses back into
            // the enum.
            list.Items.Add(new ListItem("Drop Shipping - Labels only", "DropShipping"));
            list.Items.Add(new ListItem("Mailing Origin - Labels, Rates, and Pick-up", "MailingOrigin"));
        }
    }
}

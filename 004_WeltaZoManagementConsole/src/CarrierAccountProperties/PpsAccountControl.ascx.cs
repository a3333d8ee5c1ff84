/*
 * A Web Forms user control that shows and edits PpsAccountProperties for a carrier account. On the
 * first request, Page_Load fills the drop-downs. On every request it copies the stored properties
 * into the controls and asks ServiceHelper for the account's messages to show a postage balance.
 * GetAccountProperties reads the controls back, so the list values added by the Load* helpers must
 * match what it parses.
 */
using System;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public class PpsAccountControl : AccountPropertiesUserControl
    {
        protected Label SwsimStatus;
        protected TextBox UserNameTextBox;
        protected TextBox PasswordTextBox;
        protected DropDownList TransactionModeList;
        protected DropDownList FromAddressModeList;
        protected TextBox PostageBalance;
        protected TextBox purchasePostageAmount;
        protected Button purchasePostageCommand;
        protected Label TransactionResult;
        protected DropDownList LabelReferenceList;
        protected DropDownList CostCodeReferenceList;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are built only on the first request. They are built before
            // LoadAccountProperties runs, because that method selects items by value and needs
            // them in place.
            if (!Page.IsPostBack)
            {
                LoadReferenceFields(LabelReferenceList);
                LoadReferenceFields(CostCodeReferenceList);

                LoadTransactionModes(TransactionModeList);
                LoadFromAddressModes(FromAddressModeList);
            }

            // This block also runs on postbacks, so the controls and the balance are refreshed
            // from AccountProperties on every request.
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var carrierAccountProperties = AccountProperties.Item as PpsAccountProperties;

                LoadAccountProperties(carrierAccountProperties);
                SetBalance(carrierAccountProperties);
            }

            // See if we are coming back from doing a transaction manually from stamps.com, i.e. purchase postage.
            if (!string.IsNullOrEmpty(Request["transId"]) && !string.IsNullOrEmpty(Request["transMsg"]))
            {
                // Both transId and transMsg must be non-empty. The message is passed through
                // DecodeTransactionMessage before FormHelper formats it for the label.
                TransactionResult.Visible = true;
                TransactionResult.Text = FormHelper.FormatMessage(
                    DecodeTransactionMessage(Request["transMsg"]));
            }
        }

        public override bool ShowSaveButton => true;

        /// <summary>
        /// Reuses the stored PpsAccountProperties object when there is one and overwrites the
        /// fields set below, so any other fields keep their stored values. Otherwise it starts from
        /// a new object.
        /// </summary>
        public override object GetAccountProperties()
        {
            var properties = AccountProperties.Item as PpsAccountProperties;

            if (properties == null)
            {
                properties = new PpsAccountProperties();
            }

            properties.Password = PasswordTextBox.Text;
            properties.Username = UserNameTextBox.Text;
            properties.ReferenceField = LabelReferenceList.SelectedItem.Value;
            properties.CostCodeField = CostCodeReferenceList.SelectedItem.Value;
            // Only the value Test, in any letter case, makes SampleOnly true. Production or any
            // other value makes it false.
            properties.SampleOnly = TransactionModeList.SelectedValue.Equals("Test",
                StringComparison.InvariantCultureIgnoreCase);
            // The selected value must be an exact FromAddressMode name, such as DropShipping from
            // LoadFromAddressModes. Enum.Parse throws on any other text.
            properties.FromAddressMode = (FromAddressMode)Enum.Parse(typeof(FromAddressMode),
                FromAddressModeList.SelectedValue);

            return properties;
        }

        private void LoadAccountProperties(PpsAccountProperties ppsAccountProperties)
        {
            PasswordTextBox.Text = ppsAccountProperties.Password;
            UserNameTextBox.Text = ppsAccountProperties.Username;

            FormHelper.SetListSelectionByValue(LabelReferenceList, ppsAccountProperties.ReferenceField);
            FormHelper.SetListSelectionByValue(CostCodeReferenceList, ppsAccountProperties.CostCodeField);

            // Test and Production are the item values added by LoadTransactionModes. Setting
            // SelectedValue to a value that is not in the list throws.
            TransactionModeList.SelectedValue = ppsAccountProperties.SampleOnly ? "Test" : "Production";

            FromAddressModeList.SelectedValue = ppsAccountProperties.FromAddressMode.ToString();
        }

        /// <summary>
        /// The balance box is left disabled and empty unless the service returns a Balance message.
        /// Any exception from the lookup or the loop is shown in SwsimStatus instead of being
        /// thrown.
        /// </summary>
        private void SetBalance(PpsAccountProperties ppsAccountProperties)
        {
            PostageBalance.Enabled = false;
            PostageBalance.Text = string.Empty;

            // Skips the service call only when both the username and the password are empty.
            if (string.IsNullOrEmpty(ppsAccountProperties.Username) &&
                string.IsNullOrEmpty(ppsAccountProperties.Password))
            {
                return;
            }

            try
            {
                var properties = ServiceHelper.GetMessages(
                    Account.CarrierAbbreviation, Account.AccountName, Account.AccountNumber, Account.SiteName);

                if (properties == null)
                {
                    return;
                }

                // Takes the first PpsMessageProperties whose Type is Balance, in any letter case,
                // and ignores the rest.
                foreach (var item in properties)
                {
                    var message = item.Item as PpsMessageProperties;

                    if (message != null &&
                        message.Type.Equals("Balance", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A null Amount shows as zero. The c format uses the current culture, so
                        // 12.5 shows as $12.50 under en-US.
                        PostageBalance.Text = $"{message.Amount.GetValueOrDefault():c}";
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                FormHelper.SetExceptionMessage(SwsimStatus, ex, "Failed to connect to Stamps.com");
            }
        }

        private void LoadReferenceFields(ListControl list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();

            // The blank first item has an empty value, so choosing it stores an empty
            // ReferenceField or CostCodeField.
            list.Items.Add(new ListItem(string.Empty, string.Empty));
            // The text is the column name shown to the user, and the value is the dotted key that
            // gets stored. The same items fill both drop-downs.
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

        private void LoadTransactionModes(ListControl list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();

            // GetAccountProperties compares against the values Test and Production, and
            // LoadAccountProperties selects them.
            list.Items.Add(new ListItem("Test - Sample labels", "Test"));
            list.Items.Add(new ListItem("Production - Live postage", "Production"));
        }

        private void LoadFromAddressModes(ListControl list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();

            // These values must be FromAddressMode names, because they are parsed with Enum.Parse
            // and matched against the enum's ToString.
            list.Items.Add(new ListItem("Drop Shipping - Labels only", "DropShipping"));
            list.Items.Add(new ListItem("Mailing Origin - Labels, Rates, and Pick-up", "MailingOrigin"));
        }
    }
}

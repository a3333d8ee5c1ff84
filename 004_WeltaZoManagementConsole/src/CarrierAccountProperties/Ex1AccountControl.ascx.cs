/*
 * Edits the properties of one carrier account type. On the first request only, it fills the
 * rating, label-reference and transaction-mode lists; on every load it copies the stored
 * Ex1AccountProperties into the form, and GetAccountProperties reads the form back into that
 * object. The lists must be filled before LoadAccountProperties runs, because a selection by value
 * can only land on an item that already exists. Changing the account type saves the account at
 * once through ServiceHelper. A transaction result passed in the query string is shown on the
 * page.
 */
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Web.Services;
using WeltaZo.ManagementConsole.Components;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class Ex1AccountControl : AccountPropertiesUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The list holds the enum member names, so GetAccountProperties can turn the
                // selected text straight back into a PosRatingForPubRate with Enum.Parse.
                PubRatingType.DataSource = Enum.GetNames(typeof(PosRatingForPubRate));
                PubRatingType.DataBind();
                LoadLabelReferences(LabelReferenceList);
                LoadTransactionModes(TransactionModeList);
            }

            // This runs on postbacks as well as the first request, so the stored values are
            // written into the controls on every load.
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var ccv = AccountProperties.Item as Ex1AccountProperties;

                LoadAccountProperties(ccv);

                ExpressOneSignUpLink.NavigateUrl = ccv.SignupEndPoint;

                // The account type can only be changed while no password is stored. Once a
                // password exists, the drop-down is locked.
                accountTypeDropDown.Enabled = String.IsNullOrEmpty(ccv.Password);
                // The drop-down text was just set from the stored AccountType name, so parsing it
                // gives back an AccountType member. Text that names no member makes Enum.Parse
                // throw.
                ccv.AccountType = (AccountType)Enum.Parse(typeof(AccountType), accountTypeDropDown.Text);
            }

            // Transaction results write to the page's url
            if (!string.IsNullOrEmpty(Request["transId"])
                && !string.IsNullOrEmpty(Request["transMsg"]))
            {
                // Both transId and transMsg must be present. The decoded message is HTML-encoded
                // before formatting, so text from the query string is shown as text rather than
                // markup.
                TransactionResult.Visible = true;
                TransactionResult.Text = FormHelper.FormatMessage(
                    Server.HtmlEncode(DecodeTransactionMessage(Request["transMsg"])));
            }
        }

        public override bool ShowSaveButton
        {
            // This control always reports that it wants a Save button.
            get { return true; }
        }

        public override Object GetAccountProperties()
        {
            // The loaded object is reused when there is one, so fields the form does not edit keep
            // their stored values. Otherwise a new object is filled.
            var accountProperties = AccountProperties.Item as Ex1AccountProperties ?? new Ex1AccountProperties();
            accountProperties.AccountType = (AccountType)Enum.Parse(typeof(AccountType), accountTypeDropDown.Text);
            accountProperties.PosRatingForPubRate = (PosRatingForPubRate)Enum.Parse(typeof(PosRatingForPubRate), PubRatingType.Text);
            accountProperties.CustomerId = IdentificationTextBox.Text;
            accountProperties.Password = PasswordTextBox.Text;
            accountProperties.Username = UserNameTextBox.Text;
            // accountProperties.PostageBalance is not here since it isn't editable
            accountProperties.ReferenceField = LabelReferenceList.SelectedItem.Value;
            // SampleOnly is true only for Test, compared ignoring case. Production gives false.
            accountProperties.SampleOnly = TransactionModeList.SelectedValue.Equals("Test",
                StringComparison.InvariantCultureIgnoreCase);
            return accountProperties;
        }

        /// <summary>
        /// This mirrors GetAccountProperties field by field. Enum values are written as their
        /// names, so the drop-downs bound from Enum.GetNames can select them.
        /// </summary>
        private void LoadAccountProperties(Ex1AccountProperties ex1AccountProperties)
        {
            accountTypeDropDown.Text = ex1AccountProperties.AccountType.ToString();
            PubRatingType.Text = ex1AccountProperties.PosRatingForPubRate.ToString();
            IdentificationTextBox.Text = ex1AccountProperties.CustomerId;
            PasswordTextBox.Text = ex1AccountProperties.Password;
            UserNameTextBox.Text = ex1AccountProperties.Username;
            // ex1AccountProperties.PostageBalance is not here since it isn't editable
            if (!String.IsNullOrEmpty(ex1AccountProperties.ReferenceField))
            {
                // A stored reference that matches no item in the list leaves the current selection
                // as it is.
                var label = LabelReferenceList.Items.FindByValue(ex1AccountProperties.ReferenceField);
                if (label != null)
                {
                    LabelReferenceList.ClearSelection();
                    label.Selected = true;
                }
            }
            // True selects Test and false selects Production, the two values that
            // LoadTransactionModes adds.
            TransactionModeList.SelectedValue = ex1AccountProperties.SampleOnly ? "Test" : "Production";
        }

        private void LoadLabelReferences(DropDownList list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();

            // The blank first item allows no reference field to be chosen. GetAccountProperties
            // then saves it as an empty string, and LoadAccountProperties skips it.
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
        /// This saves at once. It wraps the form's current values in a fresh AccountProperties and
        /// stores the account through ServiceHelper, without waiting for the Save button.
        /// </summary>
        protected void accountTypeDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            Account.AccountProperties = new AccountProperties();
            Account.AccountProperties.Item = GetAccountProperties();
            WeltaZo.ManagementConsole.Components.ServiceHelper.SetAccountProperties(Account);
        }
    }

    /// <summary>
    /// This is a serializable pair of a success flag and a message, with shared text for an account
    /// that is not registered.
    /// </summary>
    [Serializable]
    internal class RegistrationResult
    {
        public bool Sucess { get; set; }
        public string Message { get; set; }

        public static string NotYetReigistered = "Account is not registered";
    }
}

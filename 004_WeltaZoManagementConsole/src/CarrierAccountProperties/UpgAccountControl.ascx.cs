/*
 * Edits UpgAccountProperties through a user control: shipper number, transaction mode, BOL format,
 * shipper and consignee reference fields, e-mail notification text, and three label references
 * that each pair free text with a source field. Page_Load fills the drop-downs on the first
 * request only, from two enums and one sorted list of reference fields. It then copies any bound
 * AccountProperties.Item into the controls on every request. GetAccountProperties builds a new
 * properties object from the current control values. Lists must be filled before loading so that
 * FormHelper selections find matching items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using DS_FormHelper = WeltaZo.ManagementConsole.Components.FormHelper;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public class UpgAccountControl : AccountPropertiesUserControl
    {
        protected TextBox ShipperNumberTextBox;
        protected DropDownList TransactionModeList;
        protected DropDownList BOLFormatList;
        protected DropDownList ShipperReferenceList;
        protected DropDownList ConsigneeReferenceList;
        protected TextBox EmailNotificationSubjectTextBox;
        protected TextBox EmailNotificationUndeliverableAddressTextBox;
        /// <summary>
        /// Label references come in numbered pairs: a text box for LabelRefNText and a drop-down
        /// for LabelRefNField.
        /// </summary>
        protected TextBox labelRefText1TextBox;
        protected DropDownList labelRef1DropDownList;
        protected TextBox labelRefText2TextBox;
        protected DropDownList labelRef2DropDownList;
        protected TextBox labelRefText3TextBox;
        protected DropDownList labelRef3DropDownList;
        protected void Page_Load(object sender, EventArgs e)
        {

#pragma warning disable S1066 // Qodana: Collapsible "if" statements should be merged
            if (!Page.IsPostBack)
            {
                InitReferenceLists();
                InitializeTransactionMode();
                InitializeBolFormat();
            }

            // This runs on postbacks as well. The as cast yields null for any other item type, and
            // LoadAccountProperties dereferences account without a check, so Item must be an
            // UpgAccountProperties.
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var props = AccountProperties.Item as UpgAccountProperties;
                LoadAccountProperties(props);
            }
#pragma warning restore S1066 // Collapsible "if" statements should be merged
        }

        public override object GetAccountProperties()
        {
            // Both Enum.Parse calls throw if the list text is not a member name; the lists are
            // bound from Enum.GetNames, so their item names parse. Text box values are stored as
            // typed, with no trimming or validation.
            return new UpgAccountProperties
            {
                ShipperNumber = ShipperNumberTextBox.Text,
                BOLFormat = (UpgBOLFormat)Enum.Parse(typeof(UpgBOLFormat), BOLFormatList.Text),
                TransactionMode = (AccountType)Enum.Parse(typeof(AccountType), TransactionModeList.Text),
                ShipperReferenceField = ShipperReferenceList.SelectedValue,
                ConsigneeReferenceField = ConsigneeReferenceList.SelectedValue,
                EmailNotificationSubject = EmailNotificationSubjectTextBox.Text,
                EmailNotificationUndeliverableAddress = EmailNotificationUndeliverableAddressTextBox.Text,
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field = labelRef1DropDownList.SelectedValue,
                LabelRef2Text = labelRefText2TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field = labelRef3DropDownList.SelectedValue,
            };
        }
        private void LoadAccountProperties(UpgAccountProperties account)
        {
            ShipperNumberTextBox.Text = account.ShipperNumber;
            DS_FormHelper.SetListSelectionByText(TransactionModeList, account.TransactionMode.ToString());
            // Both enum lists are matched by text, using each value's ToString name as bound in
            // the Initialize methods.
            DS_FormHelper.SetListSelectionByText(BOLFormatList, account.BOLFormat.ToString());
            DS_FormHelper.SetListSelectionByValue(ShipperReferenceList, account.ShipperReferenceField);
            DS_FormHelper.SetListSelectionByValue(ConsigneeReferenceList, account.ConsigneeReferenceField);
            EmailNotificationSubjectTextBox.Text = account.EmailNotificationSubject;
            EmailNotificationUndeliverableAddressTextBox.Text = account.EmailNotificationUndeliverableAddress;
            labelRefText1TextBox.Text = account.LabelRef1Text;
            DS_FormHelper.SetListSelectionByValue(labelRef1DropDownList, account.LabelRef1Field);
            labelRefText2TextBox.Text = account.LabelRef2Text;
            DS_FormHelper.SetListSelectionByValue(labelRef2DropDownList, account.LabelRef2Field);
            labelRefText3TextBox.Text = account.LabelRef3Text;
            DS_FormHelper.SetListSelectionByValue(labelRef3DropDownList, account.LabelRef3Field);
        }

        public void InitializeTransactionMode()
        {
            TransactionModeList.DataSource = Enum.GetNames(typeof(AccountType));
            TransactionModeList.DataBind();
        }

        public void InitializeBolFormat()
        {
            // Each UpgBOLFormat name becomes both the text and the value of an item, in
            // declaration order, which lets GetAccountProperties parse the text back.
            BOLFormatList.DataSource = Enum.GetNames(typeof(UpgBOLFormat));
            BOLFormatList.DataBind();
        }

        protected void InitReferenceLists()
        {
            // The shipper, consignee and three label reference lists all draw on the same field
            // set. Each gets fresh items and a leading None whose empty value means no field.
            foreach (var list in new[] { ShipperReferenceList, ConsigneeReferenceList, labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                list.Items.Insert(0, None);
            }
        }

        protected ListItem[] AvailableReferenceFields()
        {
            // The list is sorted by display text, so OrderNumber, written first, follows
            // InternalShipmentNumber. Each value is the dotted string saved as the chosen field.
            return new List<ListItem>
            {
                new ListItem("OrderNumber", "rstOrders.OrderNumber"),
                new ListItem("FromReference", "rstShipments.FromReference"),
                new ListItem("InternalShipmentNumber", "rstShipments.InternalShipmentNumber"),
                new ListItem("ProductCode", "rstShipments.ProductCode"),
                new ListItem("ReferenceS1", "rstShipments.ReferenceS1"),
                new ListItem("ReferenceS2", "rstShipments.ReferenceS2"),
                new ListItem("ReferenceS3", "rstShipments.ReferenceS3"),
                new ListItem("ReferenceS4", "rstShipments.ReferenceS4"),
                new ListItem("ShipmentNumber", "rstShipments.ShipmentNumber"),
                new ListItem("ShipToCustomer", "rstShipments.ShipToCustomer"),
                new ListItem("ShipToReference", "rstShipments.ShipToReference"),
                new ListItem("PackageNumber", "rstPackages.PackageNumber"),
                new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
                new ListItem("ReferenceP2", "rstPackages.ReferenceP2"),
            }.OrderBy(x => x.Text).ToArray();
        }

        /// <summary>
        /// A new instance per get keeps the five lists from sharing one ListItem and its Selected
        /// flag.
        /// </summary>
        protected ListItem None
        {
            get
            {
                return new ListItem("None", string.Empty);
            }
        }
    }
}

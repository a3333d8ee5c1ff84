/*
 * Maps an account's login, pro number settings, label texts and reference field choices between
 * BanAccountProperties and a web form. On the first request Page_Load fills six reference
 * drop-downs from a fixed field list and three more from enum names. On every request it then
 * copies the inherited AccountProperties.Item into the controls. GetAccountProperties reads the
 * controls back into a new BanAccountProperties. The enum lists are bound from Enum.GetNames, so
 * each item's text and value are both the member name; the parsing on the way out and
 * SetListSelection on the way in both rely on this.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using AccountProperties = WeltaZo.ManagementConsole.Components.AccountProperties;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class BanAccountControl : AccountPropertiesUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are built only on the first request, because rebuilding them on a postback
            // would clear the selection the user made.
            if (!Page.IsPostBack)
            {
                InitReferenceLists();

                // Binding a string array makes one item per name with equal text and value; for
                // example, OnlyWhenMasterReferenceIsPopulated appears under that exact name.
                autoSelectModeDropDown.DataSource = Enum.GetNames(typeof(AutoSelectMode));
                autoSelectModeDropDown.DataBind();

                checkDigitDropDown.DataSource = Enum.GetNames(typeof(ProNumerCheckDigitOption));
                checkDigitDropDown.DataBind();
                
                transactionModeDropDown.DataSource = Enum.GetNames(typeof(BanTransactionMode));
                transactionModeDropDown.DataBind();
            }

            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var properties = AccountProperties.Item as BanAccountProperties;
                LoadAccountProperties(properties);
            }

        }

        /// <summary>
        /// ListControl.Text returns the selected value, so the enum lists yield member names for
        /// Enum.Parse, which throws ArgumentException on anything else. The pro number range,
        /// length, increment and affixes are kept exactly as typed, as strings.
        /// </summary>
        public override object GetAccountProperties()
        {
            return new BanAccountProperties
            {
                UserName = userNameTextBox.Text,
                Password = passwordTextBox.Text,
                AutoSelectMode = AutoSelectMode,
                CustomerPORefField = customerPORefFieldDropDownList.SelectedValue,
                InvoiceNumberRefField = invoiceNumberRefFieldDropDownList.SelectedValue,
                BillingNumberRefField= billingNumberRefFieldDropDownList.SelectedValue,

                TransactionMode = (BanTransactionMode)Enum.Parse(typeof(BanTransactionMode), transactionModeDropDown.Text),
                ProNumberRequired = ProNumberRequired.Checked,
                ProNumberBegin = proNumberBeginTextBox.Text,
                ProNumberEnd=proNumberEndTextBox.Text,
                ProNumberCurrent = proNumberCurrentTextBox.Text,
                ProNumberLength = proNumberLengthTextBox.Text,
                ProNumberFixedSuffix = suffixTextBox.Text,
                ProNumberFixedPrefix = prefixTextBox.Text,
                ProNumberIncrement = sequenceTextBox.Text,
                ProNumerCheckDigit = (ProNumerCheckDigitOption)Enum.Parse(typeof(ProNumerCheckDigitOption), checkDigitDropDown.Text),
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field= labelRef1DropDownList.SelectedValue,
                LabelRef2Text=labelRefText2TextBox.Text,
                LabelRef2Field= labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field= labelRef3DropDownList.SelectedValue
            };
        }


        /// <summary>
        /// Works in reverse of GetAccountProperties. Reference lists are set through SelectedValue,
        /// so a stored field string has to be one of the values from AvailableReferenceFields or
        /// the empty None value.
        /// </summary>
        private void LoadAccountProperties(BanAccountProperties account)
        {
            userNameTextBox.Text = account.UserName;
            passwordTextBox.Text = account.Password;
            SetAutoSelectModeType(account);
            customerPORefFieldDropDownList.SelectedValue = account.CustomerPORefField;
            invoiceNumberRefFieldDropDownList.SelectedValue = account.InvoiceNumberRefField;
            billingNumberRefFieldDropDownList.SelectedValue = account.BillingNumberRefField;



            // Enum values go through SetListSelection, which looks up the item by the member name
            // that ToString produces.
            SetListSelection<BanTransactionMode>(transactionModeDropDown, account.TransactionMode);
            // A null ProNumberRequired leaves the box unchecked, as GetValueOrDefault gives false.
            ProNumberRequired.Checked = account.ProNumberRequired.GetValueOrDefault();
            proNumberBeginTextBox.Text = account.ProNumberBegin;
            proNumberEndTextBox.Text = account.ProNumberEnd;
            proNumberCurrentTextBox.Text = account.ProNumberCurrent;
            proNumberLengthTextBox.Text = account.ProNumberLength;
            suffixTextBox.Text = account.ProNumberFixedSuffix;
            prefixTextBox.Text = account.ProNumberFixedPrefix;
            sequenceTextBox.Text = account.ProNumberIncrement;
            SetListSelection<ProNumerCheckDigitOption>(checkDigitDropDown, account.ProNumerCheckDigit);
            labelRefText1TextBox.Text = account.LabelRef1Text;
            labelRef1DropDownList.SelectedValue = account.LabelRef1Field;
            labelRefText2TextBox.Text = account.LabelRef2Text;
            labelRef2DropDownList.SelectedValue = account.LabelRef2Field;
            labelRefText3TextBox.Text = account.LabelRef3Text;
            labelRef3DropDownList.SelectedValue = account.LabelRef3Field;
        }


        protected void SetAutoSelectModeType(BanAccountProperties account)
        {
            SetListSelection<AutoSelectMode>(autoSelectModeDropDown, AutoSelectMode.OnlyWhenMasterReferenceIsPopulated);
        }

        /// <summary>
        /// Parsed from the list on each read, so it reflects the current selection at that moment;
        /// GetAccountProperties stores this value.
        /// </summary>
        protected AutoSelectMode AutoSelectMode
        {
            get
            {
                return (AutoSelectMode)Enum.Parse(typeof(AutoSelectMode), autoSelectModeDropDown.Text);
            }     
        }

        /// <summary>
        /// Looks up the item whose value equals value.ToString() and marks it selected. A null
        /// list, or a value with no matching item, leaves the list as it was. An enum argument
        /// matches the name bound from Enum.GetNames.
        /// </summary>
        protected void SetListSelection<T>(DropDownList list, T value)
        {
            if (list == null)
                return;

            var item = list.Items.FindByValue(value.ToString());
            if (item != null)
                item.Selected = true;
        }

        /// <summary>
        /// Six lists, each ending up with 18 items: None, then the 17 fields in text order. Each
        /// list gets its own new items, so their Selected flags are not shared.
        /// </summary>
        protected void InitReferenceLists()
        {
            foreach (var list in new[] { customerPORefFieldDropDownList, invoiceNumberRefFieldDropDownList, billingNumberRefFieldDropDownList, labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                // Added after sorting so None holds index 0 rather than falling between
                // InternalShipmentNumber and OrderNumber.
                list.Items.Insert(0, None);
            }
        }

        /// <summary>
        /// Each value is a field reference under rstOrders, rstShipments or rstPackages; Packer,
        /// Picker and Shipper come from rstPackages. Sorting by Text puts FromReference first.
        /// </summary>
        protected ListItem[] AvailableReferenceFields()
        {
            return new[]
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
                           new ListItem("Packer", "rstPackages.Packer"),
                           new ListItem("Picker", "rstPackages.Picker"),
                           new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
                           new ListItem("ReferenceP2", "rstPackages.ReferenceP2"),
                           new ListItem("Shipper", "rstPackages.Shipper"),
                       }.OrderBy(x=>x.Text).ToArray();
        }

        /// <summary>
        /// Creates a new item on each get, so every list receives its own; picking it makes
        /// SelectedValue the empty string.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem("None", string.Empty); }
        }

    }
}

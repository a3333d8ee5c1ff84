/*
 * Edits the carrier account settings of a UhsAccountProperties object through a user control: a
 * shipper number, a transaction mode, five pairs of reference code and source field, and a QV
 * subject code. On the first request Page_Load fills every drop-down from fixed item lists and the
 * AccountType enum. On every request it then copies any bound AccountProperties.Item into the
 * controls through FormHelper. GetAccountProperties goes the other way and builds a new properties
 * object from the current control values. The lists must be filled before loading, since a
 * selection can only be set on items that exist.
 */
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using DS_FormHelper = WeltaZo.ManagementConsole.Components.FormHelper;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public class UhsAccountControl : AccountPropertiesUserControl
    {
        protected TextBox ShipperNumberTextBox;
        protected DropDownList TransactionModeList;
        /// <summary>
        /// Controls are paired by number: refCodeN holds a reference type code and labelRefN holds
        /// the source field, read and written as RefFieldNCode and RefFieldNField.
        /// </summary>
        protected DropDownList refCode1DropDown;
        protected DropDownList labelRef1DropDownList;
        protected DropDownList refCode2DropDown;
        protected DropDownList labelRef2DropDownList;
        protected DropDownList refCode3DropDown;
        protected DropDownList labelRef3DropDownList;
        protected DropDownList refCode4DropDown;
        protected DropDownList labelRef4DropDownList;
        protected DropDownList refCode5DropDown;
        protected DropDownList labelRef5DropDownList;
        protected DropDownList QVSubjectCode;
        protected void Page_Load(object sender, EventArgs e)
        {

#pragma warning disable S1066 // Qodana: Collapsible "if" statements should be merged
            // Lists are built only on the first request and are not rebuilt on postback. This
            // block runs before the load below so that the selections set there have items to
            // match.
            if (!Page.IsPostBack)
            {
                InitReferenceLists();
                InitReferenceTypeCodeLists();
                InitializeTransactionMode();
                InitQVSubjectCode();
            }

            // This also runs on postbacks, so a bound item is copied into the controls on every
            // request, not only the first.
            if (AccountProperties != null && AccountProperties.Item != null)
            {

                // The as cast gives null for any other item type, and LoadAccountProperties reads
                // account members without a null check, so Item must be a UhsAccountProperties.
                var props = AccountProperties.Item as UhsAccountProperties;
                LoadAccountProperties(props);
            }
#pragma warning restore S1066 // Collapsible "if" statements should be merged
        }

        public override object GetAccountProperties()
        {
            // Enum.Parse throws if the transaction mode text is not an AccountType name; the list
            // is filled from Enum.GetNames, so its entries match. SimpleRate is always written as
            // false, whatever value was loaded.
            return new UhsAccountProperties
            {
                ShipperNumber = ShipperNumberTextBox.Text,
                TransactionMode = (AccountType)Enum.Parse(typeof(AccountType), TransactionModeList.Text),
                RefField1Code = refCode1DropDown.SelectedValue,
                RefField1Field = labelRef1DropDownList.SelectedValue,
                RefField2Code = refCode2DropDown.SelectedValue,
                RefField2Field = labelRef2DropDownList.SelectedValue,
                RefField3Code = refCode3DropDown.SelectedValue,
                RefField3Field = labelRef3DropDownList.SelectedValue,
                RefField4Code = refCode4DropDown.SelectedValue,
                RefField4Field = labelRef4DropDownList.SelectedValue,
                RefField5Code = refCode5DropDown.SelectedValue,
                RefField5Field = labelRef5DropDownList.SelectedValue,
                QVSubjectCode = QVSubjectCode.SelectedValue ?? string.Empty,
                SimpleRate = false,
            };
        }
        private void LoadAccountProperties(UhsAccountProperties account)
        {
            ShipperNumberTextBox.Text = account.ShipperNumber;
            // The mode is matched by text against the enum names bound in
            // InitializeTransactionMode, using the enum value's ToString name.
            DS_FormHelper.SetListSelectionByText(TransactionModeList, account.TransactionMode.ToString());
            DS_FormHelper.SetListSelectionByValue(refCode1DropDown, account.RefField1Code);
            DS_FormHelper.SetListSelectionByValue(labelRef1DropDownList, account.RefField1Field);
            DS_FormHelper.SetListSelectionByValue(refCode2DropDown, account.RefField2Code);
            DS_FormHelper.SetListSelectionByValue(labelRef2DropDownList, account.RefField2Field);
            DS_FormHelper.SetListSelectionByValue(refCode3DropDown, account.RefField3Code);
            DS_FormHelper.SetListSelectionByValue(labelRef3DropDownList, account.RefField3Field);
            DS_FormHelper.SetListSelectionByValue(refCode4DropDown, account.RefField4Code);
            DS_FormHelper.SetListSelectionByValue(labelRef4DropDownList, account.RefField4Field);
            DS_FormHelper.SetListSelectionByValue(refCode5DropDown, account.RefField5Code);
            DS_FormHelper.SetListSelectionByValue(labelRef5DropDownList, account.RefField5Field);
            DS_FormHelper.SetListSelectionByValue(QVSubjectCode, account.QVSubjectCode);
        }

        public void InitializeTransactionMode()
        {
            // Items come from the AccountType names in declaration order, and each name serves as
            // both the text and the value of its item.
            TransactionModeList.DataSource = Enum.GetNames(typeof(AccountType));
            TransactionModeList.DataBind();
        }

        protected void InitReferenceLists()
        {
            // All five field lists get the same items, each from a fresh call. An empty-valued
            // None entry is placed first so that an unset reference field stays selectable.
            foreach (var list in new[] { labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList, labelRef4DropDownList, labelRef5DropDownList })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                list.Items.Insert(0, None);
            }
        }

        protected ListItem[] AvailableReferenceFields()
        {
            // The values are the dotted strings saved as reference fields. The list is sorted by
            // display text, so OrderNumber, written first, ends up after InternalShipmentNumber;
            // None is prepended later by the caller.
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

        protected void InitReferenceTypeCodeLists()
        {
            // Each of the five code lists is cleared, filled with the type codes and given a
            // leading None with an empty value, as in InitReferenceLists.
            foreach (var list in new[] { refCode1DropDown, refCode2DropDown, refCode3DropDown, refCode4DropDown, refCode5DropDown })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceTypeCodes());
                list.Items.Insert(0, None);
            }
        }

        protected ListItem[] AvailableReferenceTypeCodes()
        {
            // There is no OrderBy here, so items keep their written order, which already runs
            // alphabetically by code from 3Q to TN. Each value is the two-character code alone,
            // without its description.
            return new List<ListItem>
            {
                new ListItem("3Q - U.S. FDA Product Code", "3Q"),
                new ListItem("9V - Collect on Delivery Number", "9V"),
                new ListItem("AJ - Accounts Receivable Customer Account", "AJ"),
                new ListItem("AT - Appropriation Number", "AT"),
                new ListItem("BM - Bill of Lading Number", "BM"),
                new ListItem("DP - Department Number", "DP"),
                new ListItem("IK - Invoice Number", "IK"),
                new ListItem("MJ - Model Number", "MJ"),
                new ListItem("MK - Manifest Key Number", "MK"),
                new ListItem("ON - Dealer Order Number", "ON"),
                new ListItem("PC - Production Code", "PC"),
                new ListItem("PM - Part Number", "PM"),
                new ListItem("PO - Purchase Order Number", "PO"),
                new ListItem("RQ - Purchase Request Number", "RQ"),
                new ListItem("RZ - Return Authorization Number", "RZ"),
                new ListItem("SA - Salesperson Number", "SA"),
                new ListItem("SE - Serial Number", "SE"),
                new ListItem("ST - Store Number", "ST"),
                new ListItem("TN - Transaction Reference Number", "TN"),
            }.ToArray();
        }

        protected void InitQVSubjectCode()
        {
            // Unlike the reference lists, this list gets no None entry, because the Default item
            // already carries an empty value.
            QVSubjectCode.Items.Clear();
            QVSubjectCode.Items.AddRange(AvailableQVSubjectCodes());
        }

        protected ListItem[] AvailableQVSubjectCodes()
        {
            // An empty value stands for Default, and GetAccountProperties also maps a null
            // selection to the empty string, so both are saved the same way.
            return new List<ListItem>
            {
                new ListItem("Default", ""),
                new ListItem("Package Reference 1", "03"),
                new ListItem("Package Reference 2", "04"),
                new ListItem("Package Reference 3", "05"),
                new ListItem("Package Reference 4", "06"),
                new ListItem("Package Reference 5", "07"),
            }.ToArray();
        }

        /// <summary>
        /// A new ListItem is built on every get, so each list receives its own instance rather than
        /// sharing one item and its Selected flag.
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

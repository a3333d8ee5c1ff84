/*
 * Lets a user edit IRD carrier account settings and reads them back. On the first request it fills
 * the reference-field lists and the auto-select, check-digit and transaction-mode lists. On every
 * request it then copies the stored IrdAccountProperties into the controls. GetAccountProperties
 * builds a new IrdAccountProperties from the controls and turns the three enum lists back into
 * enums with Enum.Parse. This works because those lists were bound from Enum.GetNames, so every
 * item value is a member name. The reference lists all use one sorted set of fields, each list led
 * by a "None" entry whose value is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{

	/// <summary>
	/// Account info control for IRD
	/// </summary>
	public class IrdAccountControl : AccountPropertiesUserControl
	{
		#region controls
		protected TextBox userNameTextBox;
		protected TextBox passwordTextBox;
		protected DropDownList autoSelectModeDropDown;
		protected DropDownList customerPORefFieldDropDownList;
		protected DropDownList invoiceNumberRefFieldDropDownList;
		protected DropDownList billingNumberRefFieldDropDownList;
		protected DropDownList transactionModeDropDown;
		protected CheckBox ProNumberRequired;
		protected TextBox proNumberBeginTextBox;
		protected TextBox proNumberCurrentTextBox;
		protected TextBox proNumberEndTextBox;
		protected TextBox proNumberLengthTextBox;
		protected TextBox prefixTextBox;
		protected TextBox suffixTextBox;
		protected TextBox sequenceTextBox;
		protected DropDownList checkDigitDropDown;
		/// <summary>
		/// Three label references, each a free text paired with a field from the reference lists;
		/// text box and list with the same index belong together and map to LabelRefNText and
		/// LabelRefNField.
		/// </summary>
		protected TextBox labelRefText1TextBox, labelRefText2TextBox, labelRefText3TextBox;
		protected DropDownList labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList;
		#endregion
		protected void Page_Load(object sender, EventArgs e)
		{
			// List items are built only on the first request because ViewState carries them across
			// postbacks. Account values are applied afterwards on each request, since the lists
			// must already hold items before a value can be selected in them.
			if (!Page.IsPostBack)
			{
				InitReferenceLists();
				// Binding the result of Enum.GetNames makes each item's text and value the enum
				// member name, which is the exact string the Enum.Parse calls later expect.
				autoSelectModeDropDown.DataSource = Enum.GetNames(typeof (AutoSelectMode));
				autoSelectModeDropDown.DataBind();
				checkDigitDropDown.DataSource = Enum.GetNames(typeof(ProNumerCheckDigitOption));
				checkDigitDropDown.DataBind();
				transactionModeDropDown.DataSource = Enum.GetNames(typeof (IrdTransactionMode));
				transactionModeDropDown.DataBind();
			}

            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var account = AccountProperties.Item as IrdAccountProperties;
                LoadAccountProperties(account);
            }
		}

        /// <summary>
        /// Copies the current control state into a new object. The PRO number begin, end, current,
        /// length and increment boxes are stored as raw text with no parsing. Enum.Parse throws
        /// ArgumentException if a list's Text is not a member name, for example the empty string an
        /// empty list returns.
        /// </summary>
        public override object GetAccountProperties()
        {
            var account = new IrdAccountProperties
            {
                UserName = userNameTextBox.Text,
				Password = passwordTextBox.Text,
				AutoSelectMode = AutoSelectMode,
				CustomerPORefField = customerPORefFieldDropDownList.SelectedValue,
				InvoiceNumberRefField = invoiceNumberRefFieldDropDownList.SelectedValue,
				BillingNumberRefField = billingNumberRefFieldDropDownList.SelectedValue,
				TransactionMode = (IrdTransactionMode)Enum.Parse(typeof(IrdTransactionMode), transactionModeDropDown.Text),
				ProNumberRequired = ProNumberRequired.Checked,
				ProNumberBegin = proNumberBeginTextBox.Text,
				ProNumberEnd = proNumberEndTextBox.Text,
				ProNumberCurrent = proNumberCurrentTextBox.Text,
				ProNumberLength = proNumberLengthTextBox.Text,
				ProNumberFixedSuffix = suffixTextBox.Text,
				ProNumberFixedPrefix = prefixTextBox.Text,
				ProNumberIncrement = sequenceTextBox.Text,
				ProNumerCheckDigit = (ProNumerCheckDigitOption)Enum.Parse(typeof(ProNumerCheckDigitOption), checkDigitDropDown.Text),
				LabelRef1Text = labelRefText1TextBox.Text,
				LabelRef1Field = labelRef1DropDownList.SelectedValue,
				LabelRef2Text = labelRefText2TextBox.Text,
				LabelRef2Field = labelRef2DropDownList.SelectedValue,
				LabelRef3Text = labelRefText3TextBox.Text,
				LabelRef3Field = labelRef3DropDownList.SelectedValue
        };
            return account;
        }

        /// <summary>
        /// A null nullable ProNumberRequired leaves the box unchecked through GetValueOrDefault.
        /// Enum settings are selected by their ToString name, the same string the Enum.GetNames
        /// items carry.
        /// </summary>
        private void LoadAccountProperties(IrdAccountProperties account)
        {
            userNameTextBox.Text = account.UserName;
            passwordTextBox.Text = account.Password;
            SetAutoSelectModeType(account);
            customerPORefFieldDropDownList.SelectedValue = account.CustomerPORefField;
            invoiceNumberRefFieldDropDownList.SelectedValue = account.InvoiceNumberRefField;
            billingNumberRefFieldDropDownList.SelectedValue = account.BillingNumberRefField;
            SetListSelection(transactionModeDropDown, account.TransactionMode);
            ProNumberRequired.Checked = account.ProNumberRequired.GetValueOrDefault();
            proNumberBeginTextBox.Text = account.ProNumberBegin;
            proNumberEndTextBox.Text = account.ProNumberEnd;
            proNumberCurrentTextBox.Text = account.ProNumberCurrent;
            proNumberLengthTextBox.Text = account.ProNumberLength;
            suffixTextBox.Text = account.ProNumberFixedSuffix;
            prefixTextBox.Text = account.ProNumberFixedPrefix;
            sequenceTextBox.Text = account.ProNumberIncrement;
            SetListSelection(checkDigitDropDown, account.ProNumerCheckDigit);
            labelRefText1TextBox.Text = account.LabelRef1Text;
            labelRef1DropDownList.SelectedValue = account.LabelRef1Field;
            labelRefText2TextBox.Text = account.LabelRef2Text;
            labelRef2DropDownList.SelectedValue = account.LabelRef2Field;
            labelRefText3TextBox.Text = account.LabelRef3Text;
            labelRef3DropDownList.SelectedValue = account.LabelRef3Field;
        }

        protected void SetAutoSelectModeType(IrdAccountProperties account)
        {
            SetListSelection(autoSelectModeDropDown, default(AutoSelectMode));
        }
        protected AutoSelectMode AutoSelectMode
        {
            // DropDownList.Text returns the selected item's value, which is a member name because
            // the list was bound from Enum.GetNames.
            get { return ((AutoSelectMode) Enum.Parse(typeof (AutoSelectMode), autoSelectModeDropDown.Text)); }
        }
        /// <summary>
        /// Looks up the item whose value equals value.ToString(); for an enum argument that is the
        /// member name. A null list, or a value that matches no item, leaves the selection
        /// unchanged.
        /// </summary>
        protected void SetListSelection<T>(DropDownList list, T value)
        {
            if (list == null)
            {
                return;
            }
            var item = list.Items.FindByValue(value.ToString());
            if (item != null)
            {
                item.Selected = true;
            }
        }
        /// <summary>
        /// Each of the six lists is cleared and given its own fresh item set. None is then inserted
        /// at index 0 so it sits above the alphabetical entries and is the first item in the list.
        /// </summary>
        protected void InitReferenceLists()
        {
            var lists = new[] { customerPORefFieldDropDownList, billingNumberRefFieldDropDownList, invoiceNumberRefFieldDropDownList, labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList};
            foreach (var list in lists)
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                list.Items.Insert(0, None);
            }
        }
        /// <summary>
        /// Text is the name shown to the user; value is a table-qualified column string, and that
        /// value is what gets stored. OrderBy sorts by display text, so FromReference comes before
        /// InternalShipmentNumber. New ListItem objects are built on every call, so no two lists
        /// share an item or its Selected state.
        /// </summary>
        protected ListItem[] AvailableReferenceFields()
        {
            var list = new List<ListItem>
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
                new ListItem("Shipper", "rstPackages.Shipper")
            }.OrderBy(x => x.Text);
            return list.ToArray();
        }
        protected ListItem None
        {
            // A new item on each read, for the same reason; its empty value is what gets stored
            // when no field is picked.
            get { return new ListItem("None", string.Empty); }
        }
    }


}

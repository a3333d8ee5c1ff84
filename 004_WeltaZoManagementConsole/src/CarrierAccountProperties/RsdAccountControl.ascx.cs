/*
 * Lets a user edit RSD carrier account settings and reads them back. Every request sets HH:mm
 * placeholders on the four time boxes. The first request also fills the reference lists, the
 * barcode formats and the transaction modes. When an RsdAccountProperties is supplied, its values
 * are then copied into the controls. GetAccountProperties builds a new RsdAccountProperties from
 * the controls, parsing the transaction mode as AccountType. The alternate identifiers and label
 * references all draw from one sorted set of table-qualified fields, each list starting with an
 * empty-valued None.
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
    /// Account info control for RSD
    /// </summary>
    public class RsdAccountControl : AccountPropertiesUserControl
    {
	    #region controls
	    protected DropDownList TransactionModeList;
	    protected TextBox StoreNumberTextBox;
	    protected TextBox DefaultShipmentDescriptionTextBox;
	    protected TextBox DefaultPickupContactName;
	    protected TextBox DefaultPickupContactPhone;
	    protected CheckBox SetRecipientNotifications;
	    protected DropDownList LabelBarCodeFormatList;
	    protected TextBox PickupReadyEarliest;
	    protected RegularExpressionValidator tv1;
	    protected TextBox PickupReadyLatest;
	    protected RegularExpressionValidator RegularExpressionValidator1;
	    protected TextBox DeliverBetweenEarliest;
	    protected RegularExpressionValidator RegularExpressionValidator2;
	    protected TextBox DeliverBetweenLatest;
	    protected RegularExpressionValidator RegularExpressionValidator3;
	    protected CheckBox IncludeShipmentNumberInID;
	    protected DropDownList AlternateIdentifier1DropDownList;
	    protected DropDownList AlternateIdentifier2DropDownList;
	    protected TextBox labelRefText1TextBox, labelRefText2TextBox, labelRefText3TextBox;
	    protected DropDownList labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList;
	    #endregion
		protected void Page_Load(object sender, EventArgs e)
		{
			// Placeholders are added before the postback check, so they are set on every request.
			// They only hint at the format; the four times are stored and loaded as plain text and
			// never parsed here.
			PickupReadyEarliest.Attributes.Add("placeholder", "HH:mm");
			PickupReadyLatest.Attributes.Add("placeholder", "HH:mm");
			DeliverBetweenEarliest.Attributes.Add("placeholder", "HH:mm");
			DeliverBetweenLatest.Attributes.Add("placeholder", "HH:mm");
			if (!Page.IsPostBack)
			{
				InitReferenceLists();
				LoadBarcodes();
				LoadTransactionModes(TransactionModeList);
			}
			if (AccountProperties != null && AccountProperties.Item != null)
			{
				var account = AccountProperties.Item as RsdAccountProperties;
				LoadAccountProperties(account);
			}
		}

        public override object GetAccountProperties()
        {

            // TransactionModeList values "Test" and "Production" are parsed as AccountType, so
            // they must be member names of that enum, or Enum.Parse throws ArgumentException.
            var account = new RsdAccountProperties
            {
				TransactionMode = (AccountType) (Enum.Parse(typeof(AccountType), TransactionModeList.SelectedValue)),
				StoreNumber = StoreNumberTextBox.Text,
				DefaultShipmentDescription = DefaultShipmentDescriptionTextBox.Text,
				DefaultPickupContactName = DefaultPickupContactName.Text,
				DefaultPickupContactPhone = DefaultPickupContactPhone.Text,
				SetRecipientNotifications = SetRecipientNotifications.Checked,
				LabelBarcodeFormat = LabelBarCodeFormatList.SelectedValue,
				PickupReadyEarliest =  PickupReadyEarliest.Text,
				PickupReadyLatest =  PickupReadyLatest.Text,
				DeliverBetweenEarliest =  DeliverBetweenEarliest.Text,
				DeliverBetweenLatest =  DeliverBetweenLatest.Text,
				IncludeShipmentNumberInID = IncludeShipmentNumberInID.Checked,
				AlternateIdentifier1 = AlternateIdentifier1DropDownList.SelectedValue,
				AlternateIdentifier2 = AlternateIdentifier2DropDownList.SelectedValue,
				LabelRef1Text = labelRefText1TextBox.Text,
				LabelRef1Field = labelRef1DropDownList.SelectedValue,
				LabelRef2Text = labelRefText2TextBox.Text,
				LabelRef2Field = labelRef2DropDownList.SelectedValue,
				LabelRef3Text = labelRefText3TextBox.Text,
				LabelRef3Field = labelRef3DropDownList.SelectedValue
			};

            return account;
        }
        private void LoadAccountProperties(RsdAccountProperties properties)
        {
			// The as cast yields null when Item is another type; returning here leaves the
			// controls at their list defaults.
			if (properties == null)
			{
				return;
			}
			FormHelper.SetListSelectionByValue(TransactionModeList, properties.TransactionMode.ToString());
			StoreNumberTextBox.Text = properties.StoreNumber;
			DefaultShipmentDescriptionTextBox.Text = properties.DefaultShipmentDescription;
			DefaultPickupContactName.Text =  properties.DefaultPickupContactName;
			DefaultPickupContactPhone.Text = properties.DefaultPickupContactPhone;
			// A null nullable flag becomes false through GetValueOrDefault; the same holds for
			// IncludeShipmentNumberInID.
			SetRecipientNotifications.Checked = properties.SetRecipientNotifications.GetValueOrDefault();
			FormHelper.SetListSelectionByValue(LabelBarCodeFormatList, properties.LabelBarcodeFormat);
			PickupReadyEarliest.Text =  properties.PickupReadyEarliest;
			PickupReadyLatest.Text =  properties.PickupReadyLatest;
			DeliverBetweenEarliest.Text = properties.DeliverBetweenEarliest;
			DeliverBetweenLatest.Text =  properties.DeliverBetweenLatest;
			IncludeShipmentNumberInID.Checked = properties.IncludeShipmentNumberInID.GetValueOrDefault();
			FormHelper.SetListSelectionByValue(AlternateIdentifier1DropDownList, properties.AlternateIdentifier1);
			FormHelper.SetListSelectionByValue(AlternateIdentifier2DropDownList, properties.AlternateIdentifier2);
			labelRefText1TextBox.Text = properties.LabelRef1Text;
			FormHelper.SetListSelectionByValue(labelRef1DropDownList, properties.LabelRef1Field);
			labelRefText2TextBox.Text = properties.LabelRef2Text;
			FormHelper.SetListSelectionByValue(labelRef2DropDownList, properties.LabelRef2Field);
			labelRefText3TextBox.Text = properties.LabelRef3Text;
			FormHelper.SetListSelectionByValue(labelRef3DropDownList, properties.LabelRef3Field);

		}

        protected void InitReferenceLists()
        {
			// Both alternate-identifier lists and the three label-reference lists get separate
			// fresh item sets, so selecting in one list never changes another.
			var lists = new[] { AlternateIdentifier1DropDownList, AlternateIdentifier2DropDownList, labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList};
			foreach (var list in lists)
			{
				list.Items.Clear();
				list.Items.AddRange(AvailableReferenceFields());
				list.Items.Insert(0, None);
			}
		}
        /// <summary>
        /// The item values Code128 and QRCode are what gets stored as LabelBarcodeFormat; the text
        /// with spaces is for display only.
        /// </summary>
        protected void LoadBarcodes()
        {
			LabelBarCodeFormatList.Items.Clear();
			LabelBarCodeFormatList.Items.Add(new ListItem("Code 128", "Code128"));
			LabelBarCodeFormatList.Items.Add(new ListItem("QR Code", "QRCode"));
		}
        
		protected void LoadTransactionModes(DropDownList list)
		{
			// A null list is skipped rather than filled.
			if (list == null)
			{
				return;
			}
			list.Items.Clear();
			list.Items.Add(new ListItem("Test - Sample Shipments", "Test"));
			list.Items.Add(new ListItem("Production - Live Shipments", "Production"));
		}
		/// <summary>
		/// Display text is the field name and value the table-qualified column string; OrderBy on
		/// Text puts the items in alphabetical order, for example OrderNumber before PackageNumber.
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
				new ListItem("ShipToZip", "rstShipments.ShipToZip"),
				new ListItem("PackageNumber", "rstPackages.PackageNumber"),
				new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
				new ListItem("ReferenceP2", "rstPackages.ReferenceP2")
			}.OrderBy(x => x.Text);
			return list.ToArray();
		}
		protected ListItem None
		{
			// Built new on each read so each list gets its own None entry; its empty value means
			// no field was chosen.
			get { return new ListItem("None", string.Empty); }
		}
	}


}

/*
 * Lets a user edit MIRETO carrier account settings and reads them back. On the first request it
 * fills the reference lists, a one-entry API version list, the transaction modes and a list of
 * quarter-hour times of day. On every request it then applies the stored MiretoAccountProperties,
 * if there is one. GetAccountProperties parses the API version and transaction mode selections
 * with Enum.Parse, so the item values written in LoadApiVersions and LoadTransactionModes must be
 * member names of MiretoApiVersion and MiretoTransactionMode. The reference fields and the ready
 * time are stored as the selected item's value string.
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
	/// Account info control for MIRETO
	/// </summary>
	public class MiretoAccountControl : AccountPropertiesUserControl
	{
        protected DropDownList ApiVersionList;
		protected DropDownList TransactionModeList;
		protected TextBox StoreNumberTextBox;
		protected TextBox StoreTypeTextBox;
		protected TextBox DefaultShipmentTitleTextBox;
		protected TextBox ShipmentTitlePrefixTextBox;
		protected DropDownList ShipmentTitleReferenceDropDownList;
		protected DropDownList LatestReadyTimeDropDownList;
		protected TextBox labelRefText1TextBox, labelRefText2TextBox, labelRefText3TextBox;
		protected DropDownList labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList;
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				InitReferenceLists();
                LoadApiVersions(ApiVersionList);
                LoadTransactionModes(TransactionModeList);
				FillWithTimeOfDayIncrements(LatestReadyTimeDropDownList);
			}
			if (AccountProperties != null && AccountProperties.Item != null)
			{
				// The as cast yields null when Item is of some other type; LoadAccountProperties
				// then returns without changing any control.
				var account = AccountProperties.Item as MiretoAccountProperties;
				LoadAccountProperties(account);
			}
		}

        public override object GetAccountProperties()
        {
            var account = new MiretoAccountProperties
            {
                ApiVersion = (MiretoApiVersion)Enum.Parse(typeof(MiretoApiVersion), ApiVersionList.SelectedValue),
                TransactionMode = (MiretoTransactionMode)Enum.Parse(typeof(MiretoTransactionMode), TransactionModeList.SelectedValue),
                StoreNumber = StoreNumberTextBox.Text,
                DefaultShipmentTitle = DefaultShipmentTitleTextBox.Text,
                ShipmentTitlePrefix = ShipmentTitlePrefixTextBox.Text,
                ShipmentTitleReference = ShipmentTitleReferenceDropDownList.SelectedValue,
                LatestReadyTime = LatestReadyTimeDropDownList.SelectedValue,
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field = labelRef1DropDownList.SelectedValue,
                LabelRef2Text = labelRefText2TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field = labelRef3DropDownList.SelectedValue
            };

            return account;
        }

        private void LoadAccountProperties(MiretoAccountProperties properties)
        {
            if (properties == null)
            {
                return;
            }
            // Enum settings are matched by their member name, the same string the list item values
            // hold.
            FormHelper.SetListSelectionByValue(ApiVersionList, properties.ApiVersion.ToString());
            FormHelper.SetListSelectionByValue(TransactionModeList, properties.TransactionMode.ToString());
            StoreNumberTextBox.Text = properties.StoreNumber;
            DefaultShipmentTitleTextBox.Text = properties.DefaultShipmentTitle;
            ShipmentTitlePrefixTextBox.Text = properties.ShipmentTitlePrefix;
            FormHelper.SetListSelectionByValue(ShipmentTitleReferenceDropDownList, properties.ShipmentTitleReference);
            FormHelper.SetListSelectionByValue(LatestReadyTimeDropDownList, properties.LatestReadyTime);
            labelRefText1TextBox.Text = properties.LabelRef1Text;
            FormHelper.SetListSelectionByValue(labelRef1DropDownList, properties.LabelRef1Field);
            labelRefText2TextBox.Text = properties.LabelRef2Text;
            FormHelper.SetListSelectionByValue(labelRef2DropDownList, properties.LabelRef2Field);
            labelRefText3TextBox.Text = properties.LabelRef3Text;
            FormHelper.SetListSelectionByValue(labelRef3DropDownList, properties.LabelRef3Field);
        }

		protected void InitReferenceLists()
		{
			// The shipment-title list and the three label-reference lists each get their own fresh
			// item set, with an empty-valued None placed first.
			var lists = new[] { ShipmentTitleReferenceDropDownList, labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList};
			foreach (var list in lists)
			{
				list.Items.Clear();
				list.Items.AddRange(AvailableReferenceFields());
				list.Items.Insert(0, None);
			}
		}
		/// <summary>
		/// Starts at midnight today and adds 15 minutes until the date changes, giving 96 items:
		/// 00:00, 00:15, up to 23:45. The step that would reach 00:00 of the next day ends the
		/// loop. Each item has the same text and value, so LatestReadyTime is stored as an HH:mm
		/// string. FormHelper is then asked to select 16:30 by its text.
		/// </summary>
		protected void FillWithTimeOfDayIncrements(DropDownList list)
		{
			if (list == null)
			{
				return;
			}
			list.Items.Clear();
			const string format = @"HH:mm";
			var time = DateTime.Today;

			for (; time.Date == DateTime.Today.Date; time = time.AddMinutes(15))
			{
				list.Items.Add(time.ToString(format));
			}
			FormHelper.SetListSelectionByText(list, "16:30");
		}
		protected void LoadApiVersions(DropDownList list)
		{
			if (list == null)
			{
				return;
			}
			list.Items.Clear();
			// Only one version is offered; its value, not its display text, is what Enum.Parse
			// turns into MiretoApiVersion.
			list.Items.Add(new ListItem("Geodis (Zipline)", "GeodisZipline"));
		}
		protected void LoadTransactionModes(DropDownList list)
		{
			if (list == null)
			{
				return;
			}
			list.Items.Clear();
			// The values "Test" and "Production" are parsed as MiretoTransactionMode; the longer
			// text is shown to the user only.
			list.Items.Add(new ListItem("Test - Sample Shipments", "Test"));
			list.Items.Add(new ListItem("Production - Live Shipments", "Production"));
		}
		/// <summary>
		/// Offers ShipToZip and leaves out Packer, Picker and Shipper compared with the IRD list;
		/// entries are still sorted by display text and freshly built on each call.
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
			// A new empty-valued item on each read, so each list holds its own None entry.
			get { return new ListItem("None", string.Empty); }
		}
	}


}

/*
 * Shows and edits a GsoAccountProperties record in a web user control. On the first request
 * Page_Load fills the six reference drop-downs. On every request it then copies
 * AccountProperties.Item into the controls when that item is present. GetAccountProperties builds
 * a new GsoAccountProperties from the current control values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.Integration.DataObjects.Management;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
	public partial class GsoAccountControl : AccountPropertiesUserControl
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			// Lists are filled only on the first request; postbacks rely on the items already held
			// by the controls.
			if (!Page.IsPostBack)
			{
				InitReferenceLists();
			}

			// Runs on postbacks as well, so the stored item's values replace the controls' values
			// on each such request.
			if (this.AccountProperties != null && this.AccountProperties.Item != null)
			{
				var properties = this.AccountProperties.Item as GsoAccountProperties;
				LoadAccountProperties(properties);
			}
		}

		protected void InitReferenceLists()
		{
			// Each of the six lists gets its own None and its own copy of the fields, since a
			// ListItem keeps its own Selected state.
			foreach (var list in new[] { ShipmentReference, AddnShipperReference1, AddnShipperReference2, labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList })
			{
				list.Items.Clear();
				list.Items.AddRange(AvailableReferenceFields());
				list.Items.Insert(0, new ListItem("None", string.Empty));
			}
		}

		#region AvailableReferenceFields
		/// <summary>
		/// Seventeen fields, sorted by display text. Compared with the set in the other carrier
		/// controls shown, it adds Packer, Picker and Shipper from rstPackages and leaves out
		/// ShipToZip.
		/// </summary>
		protected ListItem[] AvailableReferenceFields()
		{
			return new List<ListItem>()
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

			}.OrderBy(x => x.Text).ToArray();
		}
		#endregion

		/// <summary>
		/// Drop-downs are set through SelectedValue directly, so each stored field must equal an
		/// item value in its list, or be empty for None. ASP.NET raises an
		/// ArgumentOutOfRangeException for a value with no matching item once the list holds items.
		/// </summary>
		private void LoadAccountProperties(GsoAccountProperties account)
		{
			BillingAccountNumber.Text = account.BillingAccountNumber;
			UserName.Text = account.GsoUserName;
			Password.Text = account.GsoUserPassword;
			ShipmentReference.SelectedValue = account.ShipmentReference;
			// The unnumbered AddnShipperReference property feeds the control named
			// AddnShipperReference1.
			AddnShipperReference1.SelectedValue = account.AddnShipperReference;
			AddnShipperReference2.SelectedValue = account.AddnShipperReference2;
			NotificationMessage.Text = account.NotificationMessage;

			labelRefText1TextBox.Text = account.LabelRef1Text;
			labelRef1DropDownList.SelectedValue = account.LabelRef1Field;
			labelRefText2TextBox.Text = account.LabelRef2Text;
			labelRef2DropDownList.SelectedValue = account.LabelRef2Field;
			labelRefText3TextBox.Text = account.LabelRef3Text;
			labelRef3DropDownList.SelectedValue = account.LabelRef3Field;
		}

		/// <summary>
		/// A drop-down left on None gives an empty string. The first additional shipper reference
		/// is saved under AddnShipperReference, without a number, mirroring LoadAccountProperties.
		/// </summary>
		public override object GetAccountProperties()
		{
			return new GsoAccountProperties()
			{
				BillingAccountNumber = BillingAccountNumber.Text,
				GsoUserName = UserName.Text,
				GsoUserPassword = Password.Text,
				ShipmentReference = ShipmentReference.SelectedValue,
				AddnShipperReference = AddnShipperReference1.SelectedValue,
                AddnShipperReference2 = AddnShipperReference2.SelectedValue,
                NotificationMessage = NotificationMessage.Text,
				LabelRef1Text = labelRefText1TextBox.Text,
				LabelRef1Field = labelRef1DropDownList.SelectedValue,
				LabelRef2Text = labelRefText2TextBox.Text,
				LabelRef2Field = labelRef2DropDownList.SelectedValue,
				LabelRef3Text = labelRefText3TextBox.Text,
				LabelRef3Field = labelRef3DropDownList.SelectedValue
			};
		}

    }
}

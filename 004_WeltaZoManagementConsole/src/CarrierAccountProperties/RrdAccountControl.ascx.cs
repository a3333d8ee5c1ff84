/*
 * A Web Forms user control that edits RrdAccountProperties: shipper id, a tracking-number range,
 * FTP login details, and customer, cost-center and three label reference settings. On the first
 * request, Page_Load fills the five reference drop-downs with the same sorted field list headed by
 * None. On every request it copies the stored properties into the controls, and
 * GetAccountProperties builds a new object from them, keeping each value as raw text or the
 * selected value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public class RrdAccountControl : AccountPropertiesUserControl
    {
        protected TextBox ShipperIdTextBox;
        protected RegularExpressionValidator RegularExpressionValidator4;
        protected TextBox TrackingNumberBeginTextBox;
        protected RegularExpressionValidator RegularExpressionValidator3;
        protected TextBox TrackingNumberCurrentTextBox;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox TrackingNumberEndTextBox;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected TextBox CustomerRefText;
        protected DropDownList CustomerRefFieldDropDownList;
        protected DropDownList CostCenterRefFieldDropDownList;
        protected TextBox FtpServerNameTextBox;
        protected TextBox FtpLoginTextBox;
        protected TextBox FtpPasswordTextBox;
        protected TextBox labelRefText1TextBox;
        protected DropDownList labelRef1DropDownList;
        protected TextBox labelRefText2TextBox;
        protected DropDownList labelRef2DropDownList;
        protected TextBox labelRefText3TextBox;
        protected DropDownList labelRef3DropDownList;

        /// <summary>
        /// The constructor is empty; all setup happens in Page_Load.
        /// </summary>
        public RrdAccountControl()
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are filled only on the first request, before LoadAccountProperties selects
            // stored values in them.
            if (!Page.IsPostBack)
            {
                InitReferenceLists();
            }

            // This also runs on postbacks. If Item is not an RrdAccountProperties, the cast gives
            // null and no control is changed.
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var carrierAccountProperties = AccountProperties.Item as RrdAccountProperties;

                LoadAccountProperties(carrierAccountProperties);
            }
        }

        /// <summary>
        /// Builds a new object on each call without reading the stored Item. The tracking-number
        /// fields are copied as text, so no numeric check or parsing happens here, and a reference
        /// list left unchosen gives the empty value of None.
        /// </summary>
        public override object GetAccountProperties()
        {
            return new RrdAccountProperties
            {
                ShipperId = ShipperIdTextBox.Text,
                TrackingNumberBegin = TrackingNumberBeginTextBox.Text,
                TrackingNumberCurrent = TrackingNumberCurrentTextBox.Text,
                TrackingNumberEnd = TrackingNumberEndTextBox.Text,
                CustomerRefText = CustomerRefText.Text,
                CustomerRefField = CustomerRefFieldDropDownList.SelectedValue,
                CostCenterRefField = CostCenterRefFieldDropDownList.SelectedValue,
                FtpLogin = FtpLoginTextBox.Text,
                FtpPassword = FtpPasswordTextBox.Text,
                FtpServerName = FtpServerNameTextBox.Text,
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field = labelRef1DropDownList.SelectedValue,
                LabelRef2Text = labelRefText2TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field = labelRef3DropDownList.SelectedValue
            };
        }

        /// <summary>
        /// Null input leaves the controls as they are. The stored field keys are passed to
        /// FormHelper.SetListSelectionByValue in the same dotted form as the item values from
        /// AvailableReferenceFields.
        /// </summary>
        private void LoadAccountProperties(RrdAccountProperties properties)
        {
            if (properties != null)
            {
                ShipperIdTextBox.Text = properties.ShipperId;
                TrackingNumberBeginTextBox.Text = properties.TrackingNumberBegin;
                TrackingNumberCurrentTextBox.Text = properties.TrackingNumberCurrent;
                TrackingNumberEndTextBox.Text = properties.TrackingNumberEnd;
                CustomerRefText.Text = properties.CustomerRefText;

                FormHelper.SetListSelectionByValue(CustomerRefFieldDropDownList, properties.CustomerRefField);
                FormHelper.SetListSelectionByValue(CostCenterRefFieldDropDownList, properties.CostCenterRefField);

                FtpLoginTextBox.Text = properties.FtpLogin;
                FtpPasswordTextBox.Text = properties.FtpPassword;
                FtpServerNameTextBox.Text = properties.FtpServerName;

                labelRefText1TextBox.Text = properties.LabelRef1Text;
                FormHelper.SetListSelectionByValue(labelRef1DropDownList, properties.LabelRef1Field);

                labelRefText2TextBox.Text = properties.LabelRef2Text;
                FormHelper.SetListSelectionByValue(labelRef2DropDownList, properties.LabelRef2Field);

                labelRefText3TextBox.Text = properties.LabelRef3Text;
                FormHelper.SetListSelectionByValue(labelRef3DropDownList, properties.LabelRef3Field);
            }
        }

        /// <summary>
        /// All five drop-downs get the same choices. Each gets new ListItem objects from its own
        /// call, so an item's Selected state is not shared between lists.
        /// </summary>
        protected void InitReferenceLists()
        {
            foreach (var list in new[]
            {
                CustomerRefFieldDropDownList,
                CostCenterRefFieldDropDownList,
                labelRef1DropDownList,
                labelRef2DropDownList,
                labelRef3DropDownList
            })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                // None is inserted after AddRange so that it stays at the top of the sorted list.
                // Its empty value stands for no field.
                list.Items.Insert(0, None);
            }
        }

        /// <summary>
        /// Each item's text is the column name shown, and its value is the dotted key, such as
        /// rstPackages.PackageNumber, that gets stored. The list is sorted by text with the default
        /// string comparer, so ShipToZip comes after ShipToReference and PackageNumber comes after
        /// OrderNumber.
        /// </summary>
        protected ListItem[] AvailableReferenceFields()
        {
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
                new ListItem("ShipToZip", "rstShipments.ShipToZip"),

                new ListItem("PackageNumber", "rstPackages.PackageNumber"),
                new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
                new ListItem("ReferenceP2", "rstPackages.ReferenceP2")
            }.OrderBy(x => x.Text).ToArray();
        }

        /// <summary>
        /// This is computed on each read, so every list gets its own None item rather than one
        /// shared instance.
        /// </summary>
        protected ListItem None => new ListItem("None", string.Empty);
    }
}

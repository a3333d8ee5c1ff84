/*
 * A Web Forms user control that edits PwtAccountProperties. On the first request, Page_Load fills
 * the mode and type drop-downs with enum names. It fills the three label-reference drop-downs with
 * a sorted field list headed by None. On every request it copies the stored properties into the
 * controls, and GetAccountProperties builds a new object from them, relying on the item values
 * being enum names and field keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public class PwtAccountControl : AccountPropertiesUserControl
    {
        protected DropDownList TransactionMode;
        protected DropDownList TransactionType;
        protected TextBox webToolsIDTextBox;
        protected TextBox webToolsPWTextBox;
        protected TextBox custIDTextBox;
        protected TextBox labelRefText1TextBox;
        protected DropDownList labelRef1DropDownList;
        protected TextBox labelRefText2TextBox;
        protected DropDownList labelRef2DropDownList;
        protected TextBox labelRefText3TextBox;
        protected DropDownList labelRef3DropDownList;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitPwtFields();
            }

            // This also runs on postbacks. If Item holds another type, the cast gives null and
            // LoadAccountProperties leaves the controls unchanged.
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var carrierAccountProperties = AccountProperties.Item as PwtAccountProperties;

                LoadAccountProperties(carrierAccountProperties);
            }
        }

        protected void InitPwtFields()
        {
            // Because the list is bound to a string array, each item's text and value are the same
            // enum name, which lets Enum.Parse and ToString round-trip.
            TransactionMode.DataSource = Enum.GetNames(typeof(PwtTransactionMode));
            TransactionMode.DataBind();
            // Defaults to the first name Enum.GetNames returns, until LoadAccountProperties
            // selects a stored value.
            TransactionMode.SelectedIndex = 0;

            TransactionType.DataSource = Enum.GetNames(typeof(PwtTransactionType));
            TransactionType.DataBind();
            TransactionType.SelectedIndex = 0;

            InitReferenceLists();
        }

        /// <summary>
        /// Always builds a new object from the controls and does not read the stored Item.
        /// Enum.Parse throws if a selected value is not a name of its enum.
        /// </summary>
        public override object GetAccountProperties()
        {
            return new PwtAccountProperties
            {
                TransactionMode =
                    (PwtTransactionMode) Enum.Parse(typeof(PwtTransactionMode), TransactionMode.SelectedItem.Value),
                TransactionType =
                    (PwtTransactionType) Enum.Parse(typeof(PwtTransactionType), TransactionType.SelectedItem.Value),
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field = labelRef1DropDownList.SelectedValue,
                LabelRef2Text = labelRefText2TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field = labelRef3DropDownList.SelectedValue,
                WebToolsID = webToolsIDTextBox.Text,
                WebToolsPW = webToolsPWTextBox.Text,
                CustID = custIDTextBox.Text
            };
        }

        /// <summary>
        /// Does nothing when given null. The enum fields are matched to list items by their names.
        /// </summary>
        private void LoadAccountProperties(PwtAccountProperties properties)
        {
            if (properties != null)
            {
                FormHelper.SetListSelectionByValue(TransactionMode, properties.TransactionMode.ToString());
                FormHelper.SetListSelectionByValue(TransactionType, properties.TransactionType.ToString());

                webToolsIDTextBox.Text = properties.WebToolsID;
                webToolsPWTextBox.Text = properties.WebToolsPW;
                custIDTextBox.Text = properties.CustID;

                labelRefText1TextBox.Text = properties.LabelRef1Text;
                labelRefText1TextBox.Text = properties.LabelRef1Text;
                FormHelper.SetListSelectionByValue(labelRef1DropDownList, properties.LabelRef1Field);

                labelRefText2TextBox.Text = properties.LabelRef2Text;
                FormHelper.SetListSelectionByValue(labelRef2DropDownList, properties.LabelRef2Field);

                labelRefText3TextBox.Text = properties.LabelRef3Text;
                FormHelper.SetListSelectionByValue(labelRef3DropDownList, properties.LabelRef3Field);
            }
        }

        /// <summary>
        /// Each list gets its own ListItem objects from fresh calls, so the Selected state of an
        /// item is not shared between lists.
        /// </summary>
        protected void InitReferenceLists()
        {
            foreach (var list in new[]
            {
                labelRef1DropDownList,
                labelRef2DropDownList,
                labelRef3DropDownList
            })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                // None is inserted after the sorted range so that it stays first. Its empty value
                // is what GetAccountProperties stores when no field is chosen.
                list.Items.Insert(0, None);
            }
        }

        /// <summary>
        /// The text is shown to the user, and the value is the dotted key, such as
        /// rstOrders.OrderNumber, stored in a LabelRef Field property. Sorting by text with the
        /// default string comparer puts FromReference, InternalShipmentNumber and OrderNumber at
        /// the top, in that order.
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
        /// This is a property, not a field, so each read creates a new item for a separate list.
        /// </summary>
        protected ListItem None => new ListItem("None", string.Empty);
    }
}

/*
 * Moves carrier account settings between an AscAccountProperties object and a web form. On the
 * first request Page_Load fills four reference drop-downs and the transaction mode list. On every
 * request, postbacks included, it then copies the inherited AccountProperties.Item into the
 * controls. GetAccountProperties works the other way, building a new AscAccountProperties from the
 * current control values. The lists are filled before loading so that stored values have items to
 * match.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;
using AccountProperties = WeltaZo.ManagementConsole.Components.AccountProperties;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class AscAccountControl : AccountPropertiesUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling runs only on the first request, because Items.Clear on a postback would drop
            // the selection the user just made.
            if (!Page.IsPostBack)
            {
                InitReferenceLists();
                LoadTransactionModes(TransactionModeList);
            }

            // The as-cast yields null when Item is of another type, and LoadAccountProperties then
            // leaves the form as it is.
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var properties = AccountProperties.Item as AscAccountProperties;
                LoadAccountProperties(properties);
            }

        }

        /// <summary>
        /// Enum.Parse throws ArgumentException unless the selected value is an AccountType member
        /// name, so the item values added in LoadTransactionModes must keep matching those names.
        /// </summary>
        public override object GetAccountProperties()
        {
            return new AscAccountProperties
            {
                TransactionMode = (AccountType)Enum.Parse(typeof(AccountType), TransactionModeList.SelectedValue),
                ShipperNumber = ShipperNumberTextBox.Text,
                ProcessingLocation = ProcessingLocationTextBox.Text,
                SubaccountNumber = SubaccountNumberTextBox.Text,

                CustomerRef1Field = CustomerRef1DropDownList.SelectedValue,
                CustomerRef2Field = CustomerRef2DropDownList.SelectedValue,
                CustomerRef3Field = CustomerRef3DropDownList.SelectedValue,
                DispatchNumRef = DispatchNumDropDownList.SelectedValue
            };
        }


        private void LoadAccountProperties(AscAccountProperties properties)
        {
            if (properties != null)
            {
                // ToString gives the enum member name, which is the same string
                // LoadTransactionModes uses as item value; a stored Production mode selects the
                // Production item.
                FormHelper.SetListSelectionByValue(TransactionModeList, properties.TransactionMode.ToString());

                ShipperNumberTextBox.Text = properties.ShipperNumber;
                ProcessingLocationTextBox.Text = properties.ProcessingLocation;
                SubaccountNumberTextBox.Text = properties.SubaccountNumber;

                // Stored field strings such as rstShipments.ShipToZip are matched to item values,
                // and an empty string corresponds to the None entry.
                FormHelper.SetListSelectionByValue(CustomerRef1DropDownList, properties.CustomerRef1Field);
                FormHelper.SetListSelectionByValue(CustomerRef2DropDownList, properties.CustomerRef2Field);
                FormHelper.SetListSelectionByValue(CustomerRef3DropDownList, properties.CustomerRef3Field);
                FormHelper.SetListSelectionByValue(DispatchNumDropDownList, properties.DispatchNumRef);
            }
        }

        /// <summary>
        /// Each of the four lists ends up with 16 items: None first, then the 15 reference fields
        /// in text order.
        /// </summary>
        protected void InitReferenceLists()
        {
            foreach (var list in new[] { CustomerRef1DropDownList, CustomerRef2DropDownList, CustomerRef3DropDownList, DispatchNumDropDownList })
            {
                list.Items.Clear();
                // A new array per list keeps ListItem objects, and their Selected flags, from
                // being shared between lists.
                list.Items.AddRange(AvailableReferenceFields());
                // Inserted after sorting so that None stays first instead of landing between
                // InternalShipmentNumber and OrderNumber.
                list.Items.Insert(0, None);
            }
        }

        protected void LoadTransactionModes(DropDownList list)
        {
            if (list == null) return;

            list.Items.Clear();
            list.Items.Add(new ListItem("Test", "Test"));
            list.Items.Add(new ListItem("Production", "Production"));
        }

        /// <summary>
        /// Text is what the user sees and the value is what gets stored. OrderBy sorts on Text
        /// alone, which puts FromReference first.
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
                           new ListItem("ShipToZip", "rstShipments.ShipToZip"),
                           new ListItem("PackageNumber", "rstPackages.PackageNumber"),
                           new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
                           new ListItem("ReferenceP2", "rstPackages.ReferenceP2"),
                       }.OrderBy(x => x.Text).ToArray();
        }

        protected ListItem None 
        {
            get { return new ListItem("None", string.Empty); }
        }
    }
}

/*
 * Moves carrier account settings between PbiAccountProperties and a web form: shipper, client and
 * facility identifiers, an address validation level, and five reference field selections. On the
 * first request Page_Load fills the reference, transaction mode and address validation lists. On
 * every request it then copies the inherited AccountProperties.Item into the controls.
 * GetAccountProperties builds a new PbiAccountProperties from whatever the controls hold at that
 * moment. Filling has to come before loading, because stored values are matched against the items
 * the lists already contain.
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
    public partial class PbiAccountControl : AccountPropertiesUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request fills the lists, since Items.Clear on a postback would
            // discard the items along with the user's selection.
            if (!Page.IsPostBack)
            {
                InitReferenceLists();
                LoadTransactionModes(TransactionModeList);
                LoadDomesticAddressValidation();
            }

            if (AccountProperties != null && AccountProperties.Item != null)
            {
                // An Item of another type casts to null, and LoadAccountProperties then skips
                // every assignment.
                var properties = AccountProperties.Item as PbiAccountProperties;
                LoadAccountProperties(properties);
            }

        }

        /// <summary>
        /// TransactionMode is parsed from the selected value, so that value must be an AccountType
        /// member name or Enum.Parse throws ArgumentException. Every other field is copied as a
        /// string, and a None choice is copied as the empty string.
        /// </summary>
        public override object GetAccountProperties()
        {
            return new PbiAccountProperties
            {
                TransactionMode = (AccountType)Enum.Parse(typeof(AccountType), TransactionModeList.SelectedValue),
                ShipperID = ShipperIDTextBox.Text,
                ShipperRatePlan = ShipperRatePlanTextBox.Text,
                IntegratorCarrierID = IntegratorCarrierIDTextBox.Text,
                InductionPostalCode = InductionZipCodeTextBox.Text,
                USDomesticAddressVal = DomesticAddressValidationList.SelectedValue,
                ClientID = ClientIDTextBox.Text,
                ClientFacilityID = ClientFacilityIDTextBox.Text,
                CarrierFacilityID = CarrierFacilityIDTextBox.Text,
                CarrierGatewayFacilityID = CarrierGatewayFacilityIDTextBox.Text,

                TransRef1Field = TransRef1DropDownList.SelectedValue,
                TransRef2Field = TransRef2DropDownList.SelectedValue,
                TransRef3Field = TransRef3DropDownList.SelectedValue,
                LabelRef1Field = LabelRef1DropDownList.SelectedValue,
                LabelRef2Field = LabelRef2DropDownList.SelectedValue
            };
        }


        private void LoadAccountProperties(PbiAccountProperties properties)
        {
            if (properties != null)
            {
                // The enum's ToString gives the member name that LoadTransactionModes uses as item
                // value; a stored Test mode selects the Test item.
                FormHelper.SetListSelectionByValue(TransactionModeList, properties.TransactionMode.ToString());

                ShipperIDTextBox.Text = properties.ShipperID;
                ShipperRatePlanTextBox.Text = properties.ShipperRatePlan;
                IntegratorCarrierIDTextBox.Text = properties.IntegratorCarrierID;
                InductionZipCodeTextBox.Text = properties.InductionPostalCode;
                // Matched by the stored value, Minimal or Complete, not by the longer display
                // text.
                FormHelper.SetListSelectionByValue(DomesticAddressValidationList, properties.USDomesticAddressVal);

                ClientIDTextBox.Text = properties.ClientID;
                ClientFacilityIDTextBox.Text = properties.ClientFacilityID;
                CarrierFacilityIDTextBox.Text = properties.CarrierFacilityID;
                CarrierGatewayFacilityIDTextBox.Text = properties.CarrierGatewayFacilityID;

                // Each stored reference, such as rstPackages.ReferenceP1, selects the item with
                // that value.
                FormHelper.SetListSelectionByValue(TransRef1DropDownList, properties.TransRef1Field);
                FormHelper.SetListSelectionByValue(TransRef2DropDownList, properties.TransRef2Field);
                FormHelper.SetListSelectionByValue(TransRef3DropDownList, properties.TransRef3Field);
                FormHelper.SetListSelectionByValue(LabelRef1DropDownList, properties.LabelRef1Field);
                FormHelper.SetListSelectionByValue(LabelRef2DropDownList, properties.LabelRef2Field);
            }
        }

        /// <summary>
        /// The values Minimal and Complete are what GetAccountProperties saves; the display text is
        /// never stored. Clearing first prevents duplicate entries if this is called again.
        /// </summary>
        protected void LoadDomesticAddressValidation()
        {
            DomesticAddressValidationList.Items.Clear();
            DomesticAddressValidationList.Items.Add(new ListItem("Minimal Validation", "Minimal"));
            DomesticAddressValidationList.Items.Add(new ListItem("Complete Validation", "Complete"));
        }

        /// <summary>
        /// Ignores a null list. The two values must stay AccountType names for the parse in
        /// GetAccountProperties to succeed.
        /// </summary>
        protected void LoadTransactionModes(DropDownList list)
        {
            if (list == null) return;

            list.Items.Clear();
            list.Items.Add(new ListItem("Test", "Test"));
            list.Items.Add(new ListItem("Production", "Production"));
        }

        /// <summary>
        /// Five lists, each ending up with 16 items: None at index 0, then the 15 fields in text
        /// order. Every list gets its own new items, so selecting in one list does not mark an item
        /// in another.
        /// </summary>
        protected void InitReferenceLists()
        {
            foreach (var list in new[] { TransRef1DropDownList, TransRef2DropDownList, TransRef3DropDownList, LabelRef1DropDownList, LabelRef2DropDownList })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                // Inserted after sorting so None is not placed between InternalShipmentNumber and
                // OrderNumber.
                list.Items.Insert(0, None);
            }
        }

        /// <summary>
        /// Each value names a source group and field, for example rstShipments.ShipToZip. Only Text
        /// is used for ordering, which puts FromReference first.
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

        /// <summary>
        /// Creates a new ListItem on each get; its empty value is what a None choice returns
        /// through SelectedValue.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem("None", string.Empty); }
        }
    }
}

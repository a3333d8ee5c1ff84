/*
 * Shows and edits a GgiAccountProperties record in a web user control. On the first request
 * Page_Load fills the eight package-reference drop-downs and the transaction-mode list. On every
 * request it then copies AccountProperties.Item into the controls when that item is present.
 * GetAccountProperties builds a new GgiAccountProperties from the controls, turning the selected
 * transaction mode back into a GgiTransactionMode by name.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
	public partial class GgiAccountControl : AccountPropertiesUserControl
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are built only on the first request; postbacks rely on the items already held
            // by the controls.
            if (!Page.IsPostBack)
            {
                InitReferenceLists();
                InitTransactionModes(transactionModeDropDownList);
            }

            // Runs on postbacks as well, so the stored item's values replace the controls' values
            // on each such request. An item of another type casts to null, and
            // LoadAccountProperties skips it.
            if (this.AccountProperties != null && this.AccountProperties.Item != null)
            {
                GgiAccountProperties properties = this.AccountProperties.Item as GgiAccountProperties;
                LoadAccountProperties(properties);
            }
        }

        /// <summary>
        /// Enum.Parse matches the selected value against GgiTransactionMode member names,
        /// case-sensitively, and throws for a value that matches no member. The list values Test
        /// and Production must therefore equal member names, and a reference left on None saves an
        /// empty string.
        /// </summary>
        public override object GetAccountProperties()
        {
            return new GgiAccountProperties()
            {
                GgiApiKey = ggiApiKeyTextBox.Text,
                GgiLoginName = ggiLoginNameTextBox.Text,
                GgiPassword = ggiPasswordTextBox.Text,

                TransactionMode = (GgiTransactionMode)Enum.Parse(typeof(GgiTransactionMode), transactionModeDropDownList.SelectedValue),
                BillingAccountNumber = ggiBillingAccountNumberTextBox.Text,
                BillingAccountZipCode = ggiBillingAccountZipCodeTextBox.Text,
                BillType = ggiBillTypeTextBox.Text,
                AddlPackageReference1 = reference1DropDownList.SelectedValue,
                AddlPackageReference2 = reference2DropDownList.SelectedValue,
                AddlPackageReference3 = reference3DropDownList.SelectedValue,
                AddlPackageReference4 = reference4DropDownList.SelectedValue,
                AddlPackageReference5 = reference5DropDownList.SelectedValue,
                AddlPackageReference6 = reference6DropDownList.SelectedValue,
                AddlPackageReference7 = reference7DropDownList.SelectedValue,
                AddlPackageReference8 = reference8DropDownList.SelectedValue
            };
        }

        private void LoadAccountProperties(GgiAccountProperties properties)
        {
            if (properties != null)
            {
                ggiApiKeyTextBox.Text = properties.GgiApiKey;
                ggiLoginNameTextBox.Text = properties.GgiLoginName;
                ggiPasswordTextBox.Text = properties.GgiPassword;

                // ToString on an enum gives its member name, the same form as the list values, so
                // the mode round-trips with GetAccountProperties.
                FormHelper.SetListSelectionByValue(transactionModeDropDownList, properties.TransactionMode.ToString());
                ggiBillingAccountNumberTextBox.Text = properties.BillingAccountNumber;
                ggiBillingAccountZipCodeTextBox.Text = properties.BillingAccountZipCode;
                ggiBillTypeTextBox.Text = properties.BillType;
                FormHelper.SetListSelectionByValue(reference1DropDownList, properties.AddlPackageReference1);
                FormHelper.SetListSelectionByValue(reference2DropDownList, properties.AddlPackageReference2);
                FormHelper.SetListSelectionByValue(reference3DropDownList, properties.AddlPackageReference3);
                FormHelper.SetListSelectionByValue(reference4DropDownList, properties.AddlPackageReference4);
                FormHelper.SetListSelectionByValue(reference5DropDownList, properties.AddlPackageReference5);
                FormHelper.SetListSelectionByValue(reference6DropDownList, properties.AddlPackageReference6);
                FormHelper.SetListSelectionByValue(reference7DropDownList, properties.AddlPackageReference7);
                FormHelper.SetListSelectionByValue(reference8DropDownList, properties.AddlPackageReference8);

            }
        }

        /// <summary>
        /// Only these two modes can be picked, and their values are what Enum.Parse reads in
        /// GetAccountProperties.
        /// </summary>
        private void InitTransactionModes(DropDownList list)
        {
            if (list == null) return;

            list.Items.Clear();

            list.Items.Add(new ListItem("Test", "Test"));
            list.Items.Add(new ListItem("Production", "Production"));
        }


        protected void InitReferenceLists()
        {
            // Each of the eight lists gets its own new item objects from AvailableReferenceFields
            // and None. Selecting an item in one list then cannot mark it selected in another,
            // since ListItem holds its own Selected state.
            foreach (DropDownList list in new[] { reference1DropDownList, reference2DropDownList, reference3DropDownList, reference4DropDownList, reference5DropDownList , reference6DropDownList, reference7DropDownList, reference8DropDownList })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                // None goes in after the sorted fields so it stays first.
                list.Items.Insert(0, None);
            }
        }

        /// <summary>
        /// Offers the same fifteen fields as FsdAccountControl. Values are table-qualified column
        /// names and are what get saved, while the items are sorted alphabetically by display text.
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
                new ListItem("ShipToZip", "rstShipments.ShipToZip"),
                new ListItem("PackageNumber", "rstPackages.PackageNumber"),
                new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
                new ListItem("ReferenceP2", "rstPackages.ReferenceP2")
            }.OrderBy(x => x.Text).ToArray();
        }

        /// <summary>
        /// A new item on every read, so no two lists share one None; its empty value is what an
        /// unused reference slot saves.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem("None", string.Empty); }
        }

    }
}

/*
 * Edits the settings of an Sds carrier account in an ASP.NET user control. It maps
 * SdsAccountProperties to a transaction mode list, a store number box, an account type list and
 * three label reference pairs. Page_Load fills the lists on the first request, then on every
 * request applies any stored properties, and GetAccountProperties reads the controls into a new
 * object. The lists must be filled before stored values are applied, since selection is made by
 * item value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class SdsAccountControl : AccountPropertiesUserControl
    {
        /// <summary>
        /// The lists are built only on the first request, while stored properties are copied in on
        /// every request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitReferenceLists();

                LoadTransactionModes(TransactionModeList);
                LoadAccountTypes(AccountTypeList);
            }

            // The as cast gives null for any other Item type, and LoadAccountProperties then
            // leaves the controls unchanged.
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var props = AccountProperties.Item as SdsAccountProperties;

                LoadAccountProperties(props);
            }
        }

        public override object GetAccountProperties()
        {
            // TransactionMode is parsed from "Test" or "Production" and throws unless AccountType
            // has a member of that name. AccountTypeCode keeps the raw list value, "STD" or "MRL",
            // and a list left at None stores an empty string.
            var props = new SdsAccountProperties
            {
                TransactionMode = (AccountType)Enum.Parse(typeof(AccountType), TransactionModeList.SelectedValue),
                StoreNumber = StoreNumber.Text,
                AccountTypeCode = AccountTypeList.SelectedValue,
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field = labelRef1DropDownList.SelectedValue,
                LabelRef2Text = labelRefText2TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field = labelRef3DropDownList.SelectedValue
            };

            return props;
        }

        private void LoadAccountProperties(SdsAccountProperties properties)
        {
            if (properties != null)
            {
                TransactionModeList.SetListSelectionByValue(properties.TransactionMode.ToString());
                StoreNumber.Text = properties.StoreNumber;
                // The stored code is selected by value, so it must read STD or MRL to match an
                // item.
                AccountTypeList.SetListSelectionByValue(properties.AccountTypeCode.ToString());
                labelRefText1TextBox.Text = properties.LabelRef1Text;
                labelRef1DropDownList.SetListSelectionByValue(properties.LabelRef1Field);
                labelRefText2TextBox.Text = properties.LabelRef2Text;
                labelRef2DropDownList.SetListSelectionByValue(properties.LabelRef2Field);
                labelRefText3TextBox.Text = properties.LabelRef3Text;
                labelRef3DropDownList.SetListSelectionByValue(properties.LabelRef3Field);
            }
        }

        protected void InitReferenceLists()
        {
            // Only the three label reference lists exist here; each gets fresh sorted fields with
            // None inserted first.
            var drops = new[] { labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList };

            foreach (var drop in drops)
            {
                drop.Items.Clear();
                drop.Items.AddRange(AvailableReferenceFields());
                drop.Items.Insert(0, None);                
            }
        }

        /// <summary>
        /// The values STD and MRL are the codes stored in AccountTypeCode; the text is only what
        /// the user sees.
        /// </summary>
        protected void LoadAccountTypes(DropDownList list)
        {
            if (list == null) return;

            list.Items.Clear();
            list.Items.Add(new ListItem("Standard", "STD"));
            list.Items.Add(new ListItem("Multi Retailer Logistics", "MRL"));
        }

        /// <summary>
        /// These values must equal AccountType member names for the parse in GetAccountProperties.
        /// </summary>
        protected void LoadTransactionModes(DropDownList list)
        {
            if (list == null) return;

            list.Items.Clear();
            list.Items.Add(new ListItem("Test - Sample Shipments", "Test"));
            list.Items.Add(new ListItem("Production - Live Shipments", "Production"));
        }

        /// <summary>
        /// Holds the same fifteen fields as the other carrier controls. Each call builds new items
        /// sorted by display text, with table.column strings as values.
        /// </summary>
        protected ListItem[] AvailableReferenceFields()
        {
            var items = new List<ListItem>
            {
                    new ListItem("OrderNumber", "rstOrders.OrderNumber") 
                  , new ListItem("FromReference", "rstShipments.FromReference") 
                  , new ListItem("InternalShipmentNumber", "rstShipments.InternalShipmentNumber") 
                  , new ListItem("ProductCode", "rstShipments.ProductCode") 
                  , new ListItem("ReferenceS1", "rstShipments.ReferenceS1") 
                  , new ListItem("ReferenceS2", "rstShipments.ReferenceS2") 
                  , new ListItem("ReferenceS3", "rstShipments.ReferenceS3") 
                  , new ListItem("ReferenceS4", "rstShipments.ReferenceS4") 
                  , new ListItem("ShipmentNumber", "rstShipments.ShipmentNumber") 
                  , new ListItem("ShipToCustomer", "rstShipments.ShipToCustomer") 
                  , new ListItem("ShipToReference", "rstShipments.ShipToReference") 
                  , new ListItem("ShipToZip", "rstShipments.ShipToZip") 
                  , new ListItem("PackageNumber", "rstPackages.PackageNumber") 
                  , new ListItem("ReferenceP1", "rstPackages.ReferenceP1") 
                  , new ListItem("ReferenceP2", "rstPackages.ReferenceP2") 
            };

            // Alphabetize items.
            return items.OrderBy(x=>x.Text).ToArray();
        }

        /// <summary>
        /// Returns a new item on each read, with an empty value.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem("None", string.Empty); }
        }
    }
}

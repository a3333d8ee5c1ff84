/*
 * Edits the settings of a Del carrier account in an ASP.NET user control, copying a
 * DelAccountProperties object into text boxes and drop-down lists and back again. Page_Load fills
 * the drop-downs on the first request only. On every request it then copies any stored properties
 * into the controls, and GetAccountProperties reads the controls into a new object. The lists must
 * be filled before stored values are applied, because values are selected by item value. The list
 * values are also the strings written back into the properties object.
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
    public partial class DelAccountControl : AccountPropertiesUserControl
    {
        /// <summary>
        /// The list fillers run only on the first request, while stored properties are applied on
        /// every request, including postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitReferenceLists();

                LoadReadyTime(PickupReadyTimeDropDownList);
                LoadTransactionModes(TransactionModeList);
            }

            // The as cast gives null when Item is some other type, and LoadAccountProperties then
            // does nothing.
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var props = AccountProperties.Item as DelAccountProperties;

                LoadAccountProperties(props);
            }
        }

        public override object GetAccountProperties()
        {
            // Enum.Parse succeeds only when AccountType has a member whose name equals the
            // selected value ("Test" or "Production" from LoadTransactionModes), and throws
            // otherwise. A reference drop-down left at None stores an empty string.
            var props = new DelAccountProperties
            {
                TransactionMode = (AccountType)Enum.Parse(typeof(AccountType), TransactionModeList.SelectedValue),
                PickupContactName = PickupContactName.Text,
                PickupContactPhone = PickupContactPhone.Text,
                PickupContactEmail = PickupContactEmail.Text,
                PickupReadyTime = PickupReadyTimeDropDownList.SelectedValue,
                ServiceType = ServiceType.Text,
                ParcelType = ParcelType.Text,
                VehicleType = VehicleType.Text,
                ReferenceNumber1 = ReferenceNumber1DropDownList.SelectedValue,
                ReferenceNumber2 = ReferenceNumber2DropDownList.SelectedValue,
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field = labelRef1DropDownList.SelectedValue,
                LabelRef2Text = labelRefText2TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field = labelRef3DropDownList.SelectedValue
            };

            return props;
        }

        private void LoadAccountProperties(DelAccountProperties properties)
        {
            // A null argument, including a failed cast in Page_Load, leaves the controls as they
            // are.
            if (properties != null)
            {
                // ToString gives the enum member name, which matches the "Test" and "Production"
                // item values.
                TransactionModeList.SetListSelectionByValue(properties.TransactionMode.ToString());
                PickupContactName.Text = properties.PickupContactName;
                PickupContactPhone.Text = properties.PickupContactPhone;
                PickupContactEmail.Text = properties.PickupContactEmail;
                PickupReadyTimeDropDownList.SetListSelectionByValue(properties.PickupReadyTime);
                ServiceType.Text = properties.ServiceType;
                ParcelType.Text = properties.ParcelType;
                VehicleType.Text = properties.VehicleType;
                ReferenceNumber1DropDownList.SetListSelectionByValue(properties.ReferenceNumber1);
                ReferenceNumber2DropDownList.SetListSelectionByValue(properties.ReferenceNumber2);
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
            // Each of the five reference drop-downs gets its own fresh set of fields plus a
            // leading None entry.
            var drops = new[] { ReferenceNumber1DropDownList, ReferenceNumber2DropDownList, labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList };

            foreach (var drop in drops)
            {
                drop.Items.Clear();
                drop.Items.AddRange(AvailableReferenceFields());
                // None is inserted after AddRange so that it sits first, ahead of the sorted
                // fields; its empty value is what an unset reference maps to.
                drop.Items.Insert(0, None);                
            }
        }

        protected void LoadReadyTime(DropDownList list)
        {
            if (list == null) return;
            list.Items.Clear();

            // Starts at 06:00 today; only the time of day is used, and the date is not stored.
            var target = DateTime.Today; target = target.Date.AddHours(6);
            // The extra second makes 22:00 the last slot, giving 06:00, 06:30 through 22:00, 33
            // items in all, each with the same HH:mm text and value.
            var limit = new TimeSpan(22, 00, 01);
            while (target.TimeOfDay < limit)
            {
                list.Items.Add(new ListItem(target.ToString("HH:mm"), target.ToString("HH:mm")));
                target = target.AddHours(0.5);
            }
        }
        protected void LoadTransactionModes(DropDownList list)
        {
            if (list == null) return;

            list.Items.Clear();

            // These values must equal AccountType member names for GetAccountProperties to parse
            // them.
            list.Items.Add(new ListItem("Test - Sample Shipments", "Test"));
            list.Items.Add(new ListItem("Production - Live Shipments", "Production"));
        }
        
        /// <summary>
        /// Builds new ListItem objects on each call. The text is the name shown and the value is a
        /// table.column string stored in the properties. Sorting by text gives FromReference,
        /// InternalShipmentNumber, OrderNumber, PackageNumber, ProductCode and so on.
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
        /// Returns a new item each time it is read, with an empty value, so choosing None stores an
        /// empty string.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem("None", string.Empty); }
        }
    }
}

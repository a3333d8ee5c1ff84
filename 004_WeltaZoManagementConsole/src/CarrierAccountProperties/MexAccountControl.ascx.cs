/*
 * Edits the properties of a MexAccountProperties carrier account. The label-reference list is
 * built on the first request only, and the stored values are copied into the form on every load.
 * GetAccountProperties builds a new object from the form each time, so the returned object carries
 * only the fields this form sets. Validate is overridden so that the control always counts as
 * valid.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class MexAccountControl : AccountPropertiesUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                LoadLabelReferences(LabelReferenceList);
            }
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var ccv = AccountProperties.Item as MexAccountProperties;
                LoadAccountProperties(ccv);
            }
        }

        /// <summary>
        /// This marks the control valid without examining any field.
        /// </summary>
        public override void Validate()
        {
            IsValid = true;
        }

        public override Object GetAccountProperties()
        {
            // Message takes the display text of the sort-code drop-down, not its value. EdiType
            // parses the display text of the transmission drop-down, ignoring case, so those texts
            // must be TransmissionType names. An unknown name makes Enum.Parse throw.
            MexAccountProperties accountProperties = new MexAccountProperties
            {
                CustomerId = CustomerId.Text,
                MailerId = MailerID.Text,
                SortCodeVersion = SortCodeVersion.Text,
                Message = sortCodeDropDown.SelectedItem.Text,
                EdiType = (TransmissionType)Enum.Parse(typeof(TransmissionType), ediTypeDropDown.SelectedItem.Text, true),
                TrackingNumberBegin = proNumberBeginTextBox.Text,
                TrackingNumberCurrent = proNumberCurrentTextBox.Text,
                TrackingNumberEnd = proNumberEndTextBox.Text,
                FtpServerName = ftpUrlTextBox.Text,
                FtpLogin = ftpUserNameTextBox.Text,
                FtpPassword = ftpPasswordTextBox.Text,
                ReferenceField = LabelReferenceList.SelectedItem.Value
            };
            return accountProperties;
        }

        private void LoadAccountProperties(MexAccountProperties account)
        {
            proNumberBeginTextBox.Text = account.TrackingNumberBegin;
            proNumberCurrentTextBox.Text = account.TrackingNumberCurrent;
            proNumberEndTextBox.Text = account.TrackingNumberEnd;
            ftpUrlTextBox.Text = account.FtpServerName;
            ftpUserNameTextBox.Text = account.FtpLogin;
            ftpPasswordTextBox.Text = account.FtpPassword;
            CustomerId.Text = account.CustomerId;
            MailerID.Text = account.MailerId;
            SortCodeVersion.Text = account.SortCodeVersion;
            // The item is chosen by text, not value, so the enum name must match an item's display
            // text for the stored EDI type to show.
            FormHelper.SetListSelectionByText(ediTypeDropDown, account.EdiType.ToString());
            // When no Message is stored, the item whose text is Ftp is selected instead.
            FormHelper.SetListSelectionByText(sortCodeDropDown, account.Message ?? "Ftp");

            // An empty reference, or one that matches no list value, leaves the list's current
            // selection in place.
            if (!String.IsNullOrEmpty(account.ReferenceField))
            {
                var label = LabelReferenceList.Items.FindByValue(account.ReferenceField);
                if (label != null)
                {
                    LabelReferenceList.ClearSelection();
                    label.Selected = true;
                }
            }
        }

        /// <summary>
        /// The list is rebuilt from scratch, so calling this twice gives no duplicate items.
        /// </summary>
        private void LoadLabelReferences(DropDownList list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();

            // The blank first item stands for no reference field. Every other value names a table
            // and column, such as rstShipments.ShipmentNumber.
            list.Items.Add(new ListItem(string.Empty, string.Empty));
            list.Items.Add(new ListItem("OrderNumber", "rstOrders.OrderNumber"));
            list.Items.Add(new ListItem("FromReference", "rstShipments.FromReference"));
            list.Items.Add(new ListItem("InternalShipmentNumber", "rstShipments.InternalShipmentNumber"));
            list.Items.Add(new ListItem("ProductCode", "rstShipments.ProductCode"));
            list.Items.Add(new ListItem("ReferenceS1", "rstShipments.ReferenceS1"));
            list.Items.Add(new ListItem("ReferenceS2", "rstShipments.ReferenceS2"));
            list.Items.Add(new ListItem("ReferenceS3", "rstShipments.ReferenceS3"));
            list.Items.Add(new ListItem("ReferenceS4", "rstShipments.ReferenceS4"));
            list.Items.Add(new ListItem("ShipmentNumber", "rstShipments.ShipmentNumber"));
            list.Items.Add(new ListItem("ShipToCustomer", "rstShipments.ShipToCustomer"));
            list.Items.Add(new ListItem("ShipToReference", "rstShipments.ShipToReference"));
            list.Items.Add(new ListItem("Packer", "rstPackages.Packer"));
            list.Items.Add(new ListItem("Picker", "rstPackages.Picker"));
            list.Items.Add(new ListItem("ReferenceP1", "rstPackages.ReferenceP1"));
            list.Items.Add(new ListItem("ReferenceP2", "rstPackages.ReferenceP2"));
            list.Items.Add(new ListItem("Shipper", "rstPackages.Shipper"));
        }

    }
}

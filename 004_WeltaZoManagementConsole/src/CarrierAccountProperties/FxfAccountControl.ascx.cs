/*
 * Edits one carrier account's Fxf properties and lets the user send a version capture message to
 * the service. On the first request Page_Load fills seven reference drop-downs and the BOL format
 * list. On every request it loads the host-supplied AccountProperties into the controls and shows
 * any result passed back in the query string. GetAccountProperties builds a new
 * FxfAccountProperties from the form alone, so a property with no control here is not carried over
 * from the stored account. SendVersionButton_Click reports its outcome by registering a client
 * script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security.AntiXss;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class FxfAccountControl : AccountPropertiesUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // load lists
            if (!IsPostBack)
            {
                // Both kinds of list must be filled before LoadAccountProperties runs, because it
                // selects stored values in them.
                InitReferenceLists();
                InitializeBolFormat();
            }

            if (AccountProperties != null && AccountProperties.Item != null)
            {
                WeltaZo.Integration.DataObjects.Management.FxfAccountProperties properties = (AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.FxfAccountProperties);
                LoadAccountProperties(properties);
            }
      
            // transaction querystrings
            if (!String.IsNullOrEmpty(Request["transId"]) && !String.IsNullOrEmpty(Request["transMsg"]))
            {
                TransactionResult.Visible = true;
                TransactionResult.Text = FormHelper.FormatMessage(DecodeTransactionMessage(Request["transMsg"]));
            }
        }

        public override object GetAccountProperties()
        {
            // BOLFormat is parsed from the list's Text, which for a DropDownList is its selected
            // value; the items are the enum names bound in InitializeBolFormat. DropDownList1 to
            // DropDownList6 map in order to shipment IN, CR and SI, then package PO, IN and CR.
            return new FxfAccountProperties
            {
                BOLFormat = (FxfBOLFormat)Enum.Parse(typeof(FxfBOLFormat), this.BOLFormatList.Text),
                MeterNumber = meterNumberTextBox.Text,
                ShipmentReferencePO = shipmentPONumberReferenceDropDown.SelectedValue,
                ShipmentReferenceIN = DropDownList1.SelectedValue,
                ShipmentReferenceCR = DropDownList2.SelectedValue,
                ShipmentReferenceSI = DropDownList3.SelectedValue,
                PackageReferencePO = DropDownList4.SelectedValue,
                PackageReferenceIN = DropDownList5.SelectedValue,
                PackageReferenceCR = DropDownList6.SelectedValue,
                FwsAccountNumber = fwsAccountNumberTextBox.Text,
                FwsHubID = fwsHubIdTextBox.Text,
                FwsUserKey = fwsUserKeyTextBox.Text,
                FwsUserPwd = fwsUserPwdTextBox.Text,
                FwsUserVersion = fwsUserVersionTextBox.Text,
                FwsMeterVersion = fwsMeterVersionTextBox.Text
            };
        }

        private void LoadAccountProperties(FxfAccountProperties p)
        {
            // The site name and account number are URL-encoded before they go into the
            // registration link's query string.
            this.GoLiveRegisterLink.NavigateUrl = string.Format("~/GoLive/FdxAccountRegistration.aspx?Carrier=FXF&SiteName={0}&AccountNumber={1}",
               AntiXssEncoder.UrlEncode(this.Account.SiteName),
                AntiXssEncoder.UrlEncode(this.Account.AccountNumber));

            // The BOL format is matched by item text, which DataBind set to the enum names.
            FormHelper.SetListSelectionByText(this.BOLFormatList, p.BOLFormat.ToString());
            this.meterNumberTextBox.Text = p.MeterNumber;
            // A null stored reference selects the "None" item, whose value is the empty string.
            this.shipmentPONumberReferenceDropDown.SelectedValue = p.ShipmentReferencePO ?? String.Empty;
            this.DropDownList1.SelectedValue = p.ShipmentReferenceIN ?? String.Empty;
            this.DropDownList2.SelectedValue = p.ShipmentReferenceCR ?? String.Empty;
            this.DropDownList3.SelectedValue = p.ShipmentReferenceSI ?? String.Empty;
            this.DropDownList4.SelectedValue = p.PackageReferencePO ?? String.Empty;
            this.DropDownList5.SelectedValue = p.PackageReferenceIN ?? String.Empty;
            this.DropDownList6.SelectedValue = p.PackageReferenceCR ?? String.Empty;
            this.fwsAccountNumberTextBox.Text = p.FwsAccountNumber;
            this.fwsHubIdTextBox.Text = p.FwsHubID;
            this.fwsUserKeyTextBox.Text = p.FwsUserKey;
            this.fwsUserPwdTextBox.Text = p.FwsUserPwd;
            this.fwsUserVersionTextBox.Text = p.FwsUserVersion;
            this.fwsMeterVersionTextBox.Text = p.FwsMeterVersion;
        }

        /// <summary>
        /// Each list gets its own new array from AvailableReferenceFields, so no ListItem object is
        /// shared between lists; a shared item would carry the same selected state into every list
        /// that holds it.
        /// </summary>
        private void InitReferenceLists()
        {
            foreach (DropDownList list in new DropDownList[] { shipmentPONumberReferenceDropDown, DropDownList1, DropDownList2, DropDownList3, DropDownList4, DropDownList5, DropDownList6 })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                FormHelper.SetListSelectionByValue(list, String.Empty);
            }
            // Only the shipment PO list gets the extra BolItemReference choice, added after the
            // common fields.
            this.shipmentPONumberReferenceDropDown.Items.Add(new ListItem("BolItemReference", "BolItemReference"));
        }

        public void InitializeBolFormat()
        {
            // Binding a string array makes each item's text and value the same enum name.
            this.BOLFormatList.DataSource = Enum.GetNames(typeof(FxfBOLFormat));
            this.BOLFormatList.DataBind();
        }

        /// <summary>
        /// Returns 18 items: "None" with an empty value, then field paths that name a table and
        /// column. Unlike the reference list built in EndAccountControl, it includes
        /// rstPackages.PackageNumber.
        /// </summary>
        private ListItem[] AvailableReferenceFields()
        {
            return new ListItem[] {
	            new ListItem("None", String.Empty),
	            new ListItem("OrderNumber", "rstOrders.OrderNumber" ),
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
	        };
        }

        /// <summary>
        /// Sends a fixed VersionCapture message for this account and shows the result. Unlike the
        /// End handlers, every failed result, whether or not the service sent messages, shows one
        /// generic text.
        /// </summary>
        protected void SendVersionButton_Click(object sender, EventArgs e)
        {
            bool succeeded = false;
            string message = string.Empty;

            try
            {
                ManagementResponse response = ServiceHelper.ProcessMessage("FDX", Account.AccountName, Account.AccountNumber, Account.SiteName, "Send", "Send Version Capture", "Type=VersionCapture");
                if (response == null)
                {
                    message = "Transaction failed. No response from service.";
                }
                else if (response.Result)
                {
                    message = "Success";
                    succeeded = true;
                }
                else
                {
                    message = "Transaction failed. Unable to process message.";
                }
            }
            catch (Exception ex)
            {
                SimpleLogging _Log = new SimpleLogging();
                _Log.Log(ex);
                message = "Transaction failed. Unable to process message.";
            }
            if (succeeded)
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "Javascript", string.Format("javascript:ShowAccountDetailSuccess(\"#{0}\");", sendVersionButton.ClientID), true);
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "Javascript", string.Format("javascript:ShowAccountDetailFailure(\"#{0}\", \"{1}\");", sendVersionButton.ClientID, message), true);
            }
        }
    }
}

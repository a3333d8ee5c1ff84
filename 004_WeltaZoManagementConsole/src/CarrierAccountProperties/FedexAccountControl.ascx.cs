/*
 * Drives a FedEx carrier-account settings form: it fills the meter-type, server-instance and
 * reference-field lists, copies a stored FdxAccountProperties into the controls, and builds a new
 * one from them in GetAccountProperties. The selected meter type decides which controls are
 * enabled: value 0 (FSMS) enables the server instance and ground reference lists, value 1 (FWS)
 * enables the FWS fields. Two app settings control whether host name and port are shown and how
 * many server instances are offered. A button sends a version-capture message through
 * ServiceHelper and reports the outcome with client script.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web.Security.AntiXss;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class FedexAccountControl : AccountPropertiesUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // List items are built only on the first request; on postbacks they come back from
            // view state. They are filled before LoadAccountProperties so that stored values can
            // be matched to existing items.
            if (!IsPostBack)
            {
                // Load FedEx Specific Lists
                MeterTypeList.DataSource = Enum.GetNames(typeof(FdxMeterType));
                MeterTypeList.DataBind();

                InitReferenceLists();

                InitServiceInstanceNumberDropDown();
            }

            if (AccountProperties != null && AccountProperties.Item != null)
            {
                // Values are pushed into the controls on every request that has an Item, postbacks
                // included.
                var fedexAccountProperties = AccountProperties.Item as FdxAccountProperties;
                LoadAccountProperties(fedexAccountProperties);
            }

            // The result banner appears only when both transId and transMsg are in the request.
            // The decoded message is HTML-encoded before FormHelper formats it for the label.
            if (!string.IsNullOrEmpty(Request["transId"]) && !string.IsNullOrEmpty(Request["transMsg"]))
            {
                TransactionResult.Visible = true;
                TransactionResult.Text = FormHelper.FormatMessage(AntiXssEncoder.HtmlEncode(DecodeTransactionMessage(Request["transMsg"]), false));
            }

            // Runs after loading so the enabled state reflects the meter type just selected.
            SetVisibility();
        }

        /// <summary>
        /// Reads every control whatever the meter type, so fields disabled for the current type are
        /// still copied as they stand. MeterTypeList.Text is the selected value, which is an enum
        /// name because the list was bound to Enum.GetNames, so Enum.Parse turns it back into
        /// FdxMeterType.
        /// </summary>
        public override object GetAccountProperties()
        {
            var fedexAccountProperties = new FdxAccountProperties
            {
                MeterType = (FdxMeterType)Enum.Parse(typeof(FdxMeterType), MeterTypeList.Text),
                MeterNumber = meterNumberTextBox.Text,
                ServerHostName = serverHostNameTextBox.Text,
                ServerPort = serverPortTextBox.Text,
                ServerVersion = serverInstanceNumberDropDown.SelectedValue,
                GroundSReferencePO = shipmentPONumberReferenceDropDown.SelectedValue,
                GroundSReferenceIN = DropDownList1.SelectedValue,
                GroundSReferenceCR = DropDownList2.SelectedValue,
                GroundSReferenceSI = DropDownList3.SelectedValue,
                GroundPReferencePO = DropDownList4.SelectedValue,
                GroundPReferenceIN = DropDownList5.SelectedValue,
                GroundPReferenceCR = DropDownList6.SelectedValue,
                GroundMultiweightRef = DropDownList7.SelectedValue,
                GroundSReferenceDT = fsmsDepartmentReference.SelectedValue,
                FwsReferenceCR = DropDownListFwsReferenceCR.SelectedValue,
                FwsReferenceDT = DropDownListFwsReferenceDT.SelectedValue,
                FwsReferenceIN = DropDownListFwsReferenceIN.SelectedValue,
                FwsReferencePO = DropDownListFwsReferencePO.SelectedValue,
                FwsReferenceSI = DropDownListFwsReferenceSI.SelectedValue,
                FwsAccountNumber = fwsAccountNumberTextBox.Text,
                FwsHubID = fwsHubIdTextBox.Text,
                FwsUserKey = fwsUserKeyTextBox.Text,
                FwsUserPwd = fwsUserPwdTextBox.Text,
                FwsUserVersion = fwsUserVersionTextBox.Text,
                FwsMeterVersion = fwsMeterVersionTextBox.Text
            };

            return fedexAccountProperties;
        }

        /// <summary>
        /// Each reference list gets its stored value, and null becomes the empty string so that it
        /// selects the "None" item, whose value is empty.
        /// </summary>
        private void LoadAccountProperties(FdxAccountProperties fedexAccountProperties)
        {
            FormHelper.SetListSelection(MeterTypeList, fedexAccountProperties.MeterType);
            meterNumberTextBox.Text = fedexAccountProperties.MeterNumber;
            serverHostNameTextBox.Text = fedexAccountProperties.ServerHostName;
            serverPortTextBox.Text = fedexAccountProperties.ServerPort;
            // The server instance goes through FormHelper instead of a direct SelectedValue
            // assignment.
            FormHelper.SetListSelectionByValue(serverInstanceNumberDropDown, fedexAccountProperties.ServerVersion ?? string.Empty);
            shipmentPONumberReferenceDropDown.SelectedValue = fedexAccountProperties.GroundSReferencePO ?? string.Empty;
            DropDownList1.SelectedValue = fedexAccountProperties.GroundSReferenceIN ?? string.Empty;
            DropDownList2.SelectedValue = fedexAccountProperties.GroundSReferenceCR ?? string.Empty;
            DropDownList3.SelectedValue = fedexAccountProperties.GroundSReferenceSI ?? string.Empty;
            DropDownList4.SelectedValue = fedexAccountProperties.GroundPReferencePO ?? string.Empty;
            DropDownList5.SelectedValue = fedexAccountProperties.GroundPReferenceIN ?? string.Empty;
            DropDownList6.SelectedValue = fedexAccountProperties.GroundPReferenceCR ?? string.Empty;
            DropDownList7.SelectedValue = fedexAccountProperties.GroundMultiweightRef ?? string.Empty;
            fsmsDepartmentReference.SelectedValue = fedexAccountProperties.GroundSReferenceDT ?? string.Empty;
            DropDownListFwsReferenceCR.SelectedValue = fedexAccountProperties.FwsReferenceCR ?? string.Empty;
            DropDownListFwsReferenceDT.SelectedValue = fedexAccountProperties.FwsReferenceDT ?? string.Empty;
            DropDownListFwsReferenceIN.SelectedValue = fedexAccountProperties.FwsReferenceIN ?? string.Empty;
            DropDownListFwsReferencePO.SelectedValue = fedexAccountProperties.FwsReferencePO ?? string.Empty;
            DropDownListFwsReferenceSI.SelectedValue = fedexAccountProperties.FwsReferenceSI ?? string.Empty;
            fwsAccountNumberTextBox.Text = fedexAccountProperties.FwsAccountNumber;
            fwsHubIdTextBox.Text = fedexAccountProperties.FwsHubID;
            fwsUserKeyTextBox.Text = fedexAccountProperties.FwsUserKey;
            fwsUserPwdTextBox.Text = fedexAccountProperties.FwsUserPwd;
            fwsUserVersionTextBox.Text = fedexAccountProperties.FwsUserVersion;
            fwsMeterVersionTextBox.Text = fedexAccountProperties.FwsMeterVersion;
        }

        /// <summary>
        /// Reads the FsmsShowServerHostNameAndPort app setting. If it is missing or not parseable
        /// as a boolean, the fields stay visible. Example: "False" hides them, while "no" falls
        /// back to true.
        /// </summary>
        protected static bool ShowFsmsServerHostNameAndPort
        {
            get
            {
                var configValue = ConfigurationManager.AppSettings["FsmsShowServerHostNameAndPort"];
                bool isValidBoolValue;
                if (configValue != null && bool.TryParse(configValue, out isValidBoolValue))
                {
                    return isValidBoolValue;
                }

                return true;
            }
        }

        /// <summary>
        /// Reads the FsmsServerInstanceNumberCount app setting and defaults to 3 when it is missing
        /// or not an integer. Zero or a negative number leaves the instance list empty.
        /// </summary>
        protected int FsmsServerInstanceNumberCount
        {
            get
            {
                var configValue = ConfigurationManager.AppSettings["FsmsServerInstanceNumberCount"];
                int intValue;
                if (configValue != null && int.TryParse(configValue, out intValue))
                {
                    return intValue;
                }

                return 3;
            }
        }

        /// <summary>
        /// Fills the list with two-digit labels from 1 up to the configured count, which the loop
        /// condition rereads on each pass. Example: a count of 3 gives "01", "02", "03", and 12
        /// gives "01" to "12". A count of 100 gives "100", because "00" only pads to a minimum of
        /// two digits.
        /// </summary>
        private void InitServiceInstanceNumberDropDown()
        {
            serverInstanceNumberDropDown.Items.Clear();

            for (int i = 1; i <= FsmsServerInstanceNumberCount; i++)
            {
                serverInstanceNumberDropDown.Items.Add(i.ToString("00"));
            }
        }

        /// <summary>
        /// Gives all 14 reference lists the same option set and selects the empty-valued "None"
        /// item in each one.
        /// </summary>
        private void InitReferenceLists()
        {
            foreach (var ddl in new[] { shipmentPONumberReferenceDropDown, DropDownList1, DropDownList2, DropDownList3, DropDownList4, DropDownList5, DropDownList6, DropDownList7, fsmsDepartmentReference, DropDownListFwsReferenceCR, DropDownListFwsReferenceDT, DropDownListFwsReferenceIN, DropDownListFwsReferencePO, DropDownListFwsReferenceSI })
            {
                ddl.Items.Clear();
                // Every list gets a freshly built array. ListItem carries its own Selected flag,
                // so sharing one set of instances would tie one list's selection to another's.
                ddl.Items.AddRange(AvailableReferenceFields());
                FormHelper.SetListSelectionByValue(ddl, string.Empty);
            }
        }

        /// <summary>
        /// Each item shows a column name and stores a "table.column" string as its value. That
        /// stored value is what ends up in the reference properties.
        /// </summary>
        private ListItem[] AvailableReferenceFields()
        {
            var list = new List<ListItem>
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
                new ListItem("Shipper", "rstPackages.Shipper"),
            };

            // Sorts by display text. "None" is inserted only after the sort, so it always stays
            // first.
            list.Sort((x, y) => x.Text.CompareTo(y.Text));
            list.Insert(0, new ListItem("None", string.Empty));
            return list.ToArray();
        }

        /// <summary>
        /// Sends a "Send Version Capture" message for this account with the payload
        /// "Type=VersionCapture". It then reports one of three outcomes to the browser.
        /// </summary>
        protected void sendVersionButton_Click(object sender, EventArgs e)
        {
            var success = false;
            var transactionMessage = string.Empty;
            try
            {
                var response = ServiceHelper.ProcessMessage("FDX", Account.AccountName, Account.AccountNumber, Account.SiteName, "Send", "Send Version Capture", "Type=VersionCapture");
                // A null response and a false Result get different messages. An exception is
                // logged and shown with the same text as a false Result.
                if (response == null)
                {
                    transactionMessage = "Transaction failed. No response from service.";
                }
                else if (response.Result)
                {
                    transactionMessage = "Success";
                    success = true;
                }
                else
                {
                    transactionMessage = "Transaction failed. Unable to process message.";
                }
            }
            catch (Exception ex)
            {
                var simpleLogging = new SimpleLogging();
                simpleLogging.Log(ex);
                transactionMessage = "Transaction failed. Unable to process message.";
            }

            // Both branches register their script under the same type and key. The selected
            // button's client ID, with a "#" prefix, is passed to the client function.
            if (success)
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "Javascript", string.Format("javascript:ShowAccountDetailSuccess(\"#{0}\");", sendVersionButton.ClientID), true);
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "Javascript", string.Format("javascript:ShowAccountDetailFailure(\"#{0}\", \"{1}\");", sendVersionButton.ClientID, transactionMessage), true);
            }
        }

        /// <summary>
        /// Posts back when the meter type changes and reapplies the enable rules for the new
        /// selection.
        /// </summary>
        protected void MeterTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetVisibility();
        }

        /// <summary>
        /// Host name and port are always disabled and only shown or hidden here. The other controls
        /// are switched as two groups by meter type. A meter type other than 0 or 1 leaves those
        /// groups as they were.
        /// </summary>
        protected void SetVisibility()
        {
            serverHostNameTextBox.Enabled = false;
            serverPortTextBox.Enabled = false;

            if (!ShowFsmsServerHostNameAndPort)
            {
                serverHostNameTextBox.Visible = false;
                serverPortTextBox.Visible = false;
            }

            // With no selected item, the type counts as 0, which is the FSMS case. Otherwise the
            // selected item's text is parsed as the enum name and cast to its numeric value.
            var fdxMeterType = MeterTypeList.SelectedItem == null ? 0 : (int)(FdxMeterType)Enum.Parse(typeof(FdxMeterType), MeterTypeList.SelectedItem.Text);

            //FSMS
            if (fdxMeterType == 0)
            {
                serverInstanceNumberDropDown.Enabled = true;
                shipmentPONumberReferenceDropDown.Enabled = true;
                DropDownList1.Enabled = true;
                DropDownList2.Enabled = true;
                DropDownList3.Enabled = true;
                DropDownList4.Enabled = true;
                DropDownList5.Enabled = true;
                DropDownList6.Enabled = true;
                DropDownList7.Enabled = true;
                fsmsDepartmentReference.Enabled = true;
                fwsAccountNumberTextBox.Enabled = false;
                fwsHubIdTextBox.Enabled = false;
                fwsUserKeyTextBox.Enabled = false;
                fwsUserPwdTextBox.Enabled = false;
                fwsUserVersionTextBox.Enabled = false;
                fwsMeterVersionTextBox.Enabled = false;
                DropDownListFwsReferenceCR.Enabled = false;
                DropDownListFwsReferenceDT.Enabled = false;
                DropDownListFwsReferenceIN.Enabled = false;
                DropDownListFwsReferencePO.Enabled = false;
                DropDownListFwsReferenceSI.Enabled = false;
            }

            //FWS
            if (fdxMeterType == 1)
            {
                serverInstanceNumberDropDown.Enabled = false;
                shipmentPONumberReferenceDropDown.Enabled = false;
                DropDownList1.Enabled = false;
                DropDownList2.Enabled = false;
                DropDownList3.Enabled = false;
                DropDownList4.Enabled = false;
                DropDownList5.Enabled = false;
                DropDownList6.Enabled = false;
                DropDownList7.Enabled = false;
                fsmsDepartmentReference.Enabled = false;
                fwsAccountNumberTextBox.Enabled = true;
                fwsHubIdTextBox.Enabled = true;
                fwsUserKeyTextBox.Enabled = true;
                fwsUserPwdTextBox.Enabled = true;
                fwsUserVersionTextBox.Enabled = true;
                fwsMeterVersionTextBox.Enabled = true;
                DropDownListFwsReferenceCR.Enabled = true;
                DropDownListFwsReferenceDT.Enabled = true;
                DropDownListFwsReferenceIN.Enabled = true;
                DropDownListFwsReferencePO.Enabled = true;
                DropDownListFwsReferenceSI.Enabled = true;
            }

            // The go-live registration link is inert for FSMS (0). For any other meter type, it
            // points to the registration page with the site name and account number URL-encoded
            // into the query string.
            if (fdxMeterType == 0)
            {
                GoLiveRegisterLink.NavigateUrl = "javascript:void(0);";
                GoLiveRegisterLink.CssClass = "golivelink_nolink";
            }
            else
            {
                GoLiveRegisterLink.NavigateUrl = string.Format("~/GoLive/FdxAccountRegistration.aspx?Carrier=FDX&SiteName={0}&AccountNumber={1}", AntiXssEncoder.UrlEncode(Account.SiteName), AntiXssEncoder.UrlEncode(Account.AccountNumber));
                GoLiveRegisterLink.CssClass = "golivelink";
            }
        }
    }
}

/*
 * Edits Amazon MWS settings that are stored as PropertyName/PropertyValue rows in the
 * AMZ_MWS_PROPERTY table. On the first request the drop-down lists are filled, and then
 * BindConfigurations reads every row into the matching control, so each list must hold its options
 * before a stored value is selected. The service-code list depends on the chosen carrier and is
 * rebuilt whenever the carrier changes. Save_Click writes every field back with one stored
 * procedure call per property, then stores a reset marker for the site and shows a client-side
 * success notice. The page also reports whether the two key connection strings are set.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using Connections = WeltaZo.Plugins.Connections;

namespace WeltaZo.Web.Extensions.Amazon.MWS 
{
    public class AmazonMWSConfigurations : System.Web.UI.UserControl
    {
        /// <summary>
        /// Each key has a check label, an X label and a text label, and BindConfigurations makes
        /// exactly one of the first two visible.
        /// </summary>
        protected System.Web.UI.WebControls.Label AwsKeyStatusCheck;
        protected System.Web.UI.WebControls.Label AwsKeyStatusX;
        protected System.Web.UI.WebControls.Label AwsKeyStatus;
        protected System.Web.UI.WebControls.Label SecretKeyStatusCheck;
        protected System.Web.UI.WebControls.Label SecretKeyStatusX;
        protected System.Web.UI.WebControls.Label SecretKeyStatus;
        protected System.Web.UI.WebControls.TextBox ServiceUrl;
        protected System.Web.UI.WebControls.TextBox SellerId;
        protected System.Web.UI.WebControls.TextBox DeveloperAccountNumber;
        protected System.Web.UI.WebControls.TextBox AppName;
        protected System.Web.UI.WebControls.TextBox AppVersion;
        protected System.Web.UI.WebControls.TextBox EmailAddress;
        protected System.Web.UI.WebControls.DropDownList AmazonOrderIdReferenceField;
        protected System.Web.UI.WebControls.DropDownList CarrierAbbreviation;
        protected System.Web.UI.WebControls.DropDownList AutomationServiceCode;
        protected System.Web.UI.WebControls.DropDownList GroupReferenceField;
        protected System.Web.UI.WebControls.TextBox AutomationLogDate;
        protected System.Web.UI.WebControls.DropDownList AutomationLogTime;
        protected System.Web.UI.WebControls.DropDownList AutomationLogDuration;
        protected System.Web.UI.WebControls.Button Save;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps the user's edits across postbacks. The order
            // matters: the carrier list must exist before BindServices reads its selection, and
            // all lists must be filled before BindConfigurations selects stored values.
            if(!Page.IsPostBack) {
                BindAmazonOrderIdReferenceOptions();
                BindCarriers();
                BindServices();
                BindGroupReferenceOptions();
                BindAutomationTimes();
                BindAutomationDurations();
                BindConfigurations();
            }
        }

        private void BindCarriers() {
            // Reads the comma-separated AmzMwsCarriers app setting. "UPS,,FEDEX" gives two
            // carriers because empty entries are dropped, and a missing setting leaves only the
            // placeholder.
            string amzMwsCarriers = ConfigurationManager.AppSettings["AmzMwsCarriers"];                        
            if (amzMwsCarriers == null) {
                CarrierAbbreviation.DataSource = new string[] { };
            }
            else {
                CarrierAbbreviation.DataSource = amzMwsCarriers.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }            
            CarrierAbbreviation.DataBind();
            // The placeholder is inserted after DataBind, which would otherwise replace it, and
            // selecting index 0 makes it the default.
            CarrierAbbreviation.Items.Insert(0, "-- Select --");
            CarrierAbbreviation.SelectedIndex = 0;            
        }

        private void BindAmazonOrderIdReferenceOptions()
        {
            // The placeholder is part of the bound data, so it can be selected like any of the
            // field names.
            var data = new string[] {
                "-- Select --",
                "OrderNumber",
                "InternalShipmentNumber",
                "ReferenceP1",
                "ReferenceP2",
                "ReferenceP3",
                "ReferenceP4",
                "ReferenceP5",
                "ReferenceP6",
                "ReferenceP7",
                "ReferenceP8",
                "ReferenceS1",
                "ReferenceS2",
                "ReferenceS3",
                "ReferenceS4"
            };
            AmazonOrderIdReferenceField.DataSource = data;
            AmazonOrderIdReferenceField.DataBind();
        }

        private void BindGroupReferenceOptions()
        {
            // Lists the same reference fields as the order id list, without OrderNumber and
            // InternalShipmentNumber.
            string[] data = new string[] {
                "-- Select --",
                "ReferenceP1",
                "ReferenceP2",
                "ReferenceP3",
                "ReferenceP4",
                "ReferenceP5",
                "ReferenceP6",
                "ReferenceP7",
                "ReferenceP8",
                "ReferenceS1",
                "ReferenceS2",
                "ReferenceS3",
                "ReferenceS4"
            };
            GroupReferenceField.DataSource = data;
            GroupReferenceField.DataBind();
        }

        private void BindAutomationTimes()
        {
            var timeValues = new System.Collections.Generic.List<string>();
            // Forty-eight half-hour steps cover one day. For example, i = 0 gives "00:00"; i = 3
            // gives 90 minutes, which TimeSpan normalises to "01:30"; and i = 47 gives "23:30".
            for (var i = 0; i < 48; i++) {
                timeValues.Add(new System.TimeSpan(0, i * 30, 0).ToString(@"hh\:mm"));
            }
            AutomationLogTime.DataSource = timeValues;
            AutomationLogTime.DataBind();
        }

        private void BindAutomationDurations()
        {
            // The values are strings, so stored PropertyValue text can be matched directly through
            // SelectedValue.
            string[] data = new string[] { "15", "30", "60", "120", "240" };
            AutomationLogDuration.DataSource = data;
            AutomationLogDuration.DataBind();
        }

        private void BindServices() {
            // A missing session value becomes an empty site name rather than null.
            string siteName = Session["SiteName"] as string ?? string.Empty;            
            // Uses whichever carrier is selected now. During the first Page_Load call that is
            // still the placeholder, and BindConfigurations calls this again once the stored
            // carrier has been selected.
            string carrierAbbreviation = CarrierAbbreviation.SelectedValue;
            Core.DataServices dataServices = new Core.DataServices();
            DataSet services = dataServices.ListSiteServiceCodesBySiteCarrier(siteName, carrierAbbreviation);
            // A null result, a missing table collection or zero tables all fall back to an empty
            // list, which leaves only the placeholder.
            if (services == null || services.Tables == null || services.Tables.Count == 0) {
                AutomationServiceCode.DataSource = new string[] { };
            }
            else {                 
                // Only the first table is used, and each row's SiteServiceCode column becomes one
                // option's text and value.
                AutomationServiceCode.DataSource = services.Tables[0].Select().Select(x => x["SiteServiceCode"].ToString());
            }
            AutomationServiceCode.DataBind();
            AutomationServiceCode.Items.Insert(0, "-- Select --");
            AutomationServiceCode.SelectedIndex = 0;
        }

        private void BindConfigurations()
        {                  
            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(@"select * from AMZ_MWS_PROPERTY", connection)) {
                    using (OleDbDataReader reader = command.ExecuteReader()) {
                        // The service code is held until the loop ends, because its options depend
                        // on the carrier, and the carrier row may come in any order.
                        string serviceCode = string.Empty;
                        while (reader.Read()) {
                            // Unknown property names match no case and are ignored, and if a name
                            // repeats, the last row read wins. Each continue moves the while loop
                            // on to the next row.
                            switch (reader["PropertyName"].ToString()) {                                
                                case "SellerId":
                                    SellerId.Text = reader["PropertyValue"].ToString();
                                    continue;

                                case "DeveloperAccountNumber":
                                    DeveloperAccountNumber.Text = reader["PropertyValue"].ToString();
                                    continue;

                                case "AppName":
                                    AppName.Text = reader["PropertyValue"].ToString();
                                    continue;

                                case "AppVersion":
                                    AppVersion.Text = reader["PropertyValue"].ToString();
                                    continue;

                                case "ServiceURL":
                                    ServiceUrl.Text = reader["PropertyValue"].ToString();
                                    continue;

                                case "EmailAddress":
                                    EmailAddress.Text = reader["PropertyValue"].ToString();
                                    continue;

                                case "CarrierAbbreviation":
                                    CarrierAbbreviation.SelectedValue = reader["PropertyValue"].ToString();                                    
                                    continue;                                   

                                case "AutomationServiceCode":                                                                                                            
                                    serviceCode = reader["PropertyValue"].ToString();                                    
                                    continue;

                                case "GroupReferenceField":
                                    GroupReferenceField.SelectedValue = reader["PropertyValue"].ToString();
                                    continue;

                                case "AmazonOrderIdReferenceField":
                                    AmazonOrderIdReferenceField.SelectedValue = reader["PropertyValue"].ToString();
                                    continue;

                                case "AutomationLogDate":
                                    AutomationLogDate.Text = reader["PropertyValue"].ToString();
                                    continue;

                                case "AutomationLogTime":
                                    AutomationLogTime.SelectedValue = reader["PropertyValue"].ToString();                                    
                                    continue;

                                case "AutomationLogDuration":
                                    AutomationLogDuration.SelectedValue = reader["PropertyValue"].ToString();
                                    continue;
                            }
                        }                                                
                        // Fields that are still empty after the read get defaults, so they are
                        // filled even when the table has no row, or an empty value, for them.
                        if (string.IsNullOrEmpty(ServiceUrl.Text)) {
                            ServiceUrl.Text = "https://mws.amazonservices.com";
                        }
                        if (string.IsNullOrEmpty(AppName.Text)) {
                            AppName.Text = "PELRETO";
                        }
                        if (string.IsNullOrEmpty(AppVersion.Text)) {
                            AppVersion.Text = "5";
                        }
                        // Rebuilds the service list for the stored carrier before selecting the
                        // saved code. Selecting first would search the list that was bound for the
                        // placeholder carrier.
                        BindServices();
                        AutomationServiceCode.SelectedValue = serviceCode;                        
                    }
                }
            }
            
            // Checks only whether the named connection string returns a non-empty value; its
            // content is never shown.
            if (string.IsNullOrEmpty(Connections.NamedConnection("AMZ.MWS.AWSACCESSKEY"))) {
                AwsKeyStatusCheck.Visible = false;
                AwsKeyStatusX.Visible = true;
                AwsKeyStatus.Text = string.Format("Connectionstring {0} has not been configured", "AMZ.MWS.AWSACCESSKEY");
            }
            else {
                AwsKeyStatusCheck.Visible = true;
                AwsKeyStatusX.Visible = false;
                AwsKeyStatus.Text = string.Format("Connectionstring {0} configured", "AMZ.MWS.AWSACCESSKEY");
            }            
            if (string.IsNullOrEmpty(Connections.NamedConnection("AMZ.MWS.SECRETKEY"))) {                
                SecretKeyStatusCheck.Visible = false;
                SecretKeyStatusX.Visible = true;
                SecretKeyStatus.Text = string.Format("Connectionstring {0} has not been configured", "AMZ.MWS.SECRETKEY");
            }
            else {                
                SecretKeyStatusCheck.Visible = true;
                SecretKeyStatusX.Visible = false;
                SecretKeyStatus.Text = string.Format("Connectionstring {0} configured", "AMZ.MWS.SECRETKEY");
            }           
        }

        /// <summary>
        /// Null, DBNull and text that does not parse as a date leave both controls unchanged.
        /// Otherwise the date part goes to the text box and the time text to the time list.
        /// </summary>
        protected void SetAutomationLogDateTime(object value)
        {
            DateTime automation;
            if (value != System.DBNull.Value && value != null && DateTime.TryParse(value.ToString(), out automation)) {
                AutomationLogDate.Text = automation.Date.ToShortDateString();
                AutomationLogTime.SelectedValue = automation.ToShortTimeString();                
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            // Maps thirteen property names to the current control values. For the service list,
            // ListControl.Text returns the selected value.
            var updates = new System.Collections.Generic.Dictionary<string, string>
            {
                { "SellerId", SellerId.Text },
                { "DeveloperAccountNumber", DeveloperAccountNumber.Text },
                { "CarrierAbbreviation", CarrierAbbreviation.SelectedValue },
                { "AppName", AppName.Text },
                { "AppVersion", AppVersion.Text },
                { "ServiceURL", ServiceUrl.Text },
                { "AutomationServiceCode", AutomationServiceCode.Text },
                { "EmailAddress", EmailAddress.Text },
                { "GroupReferenceField", GroupReferenceField.SelectedValue },
                { "AmazonOrderIdReferenceField", AmazonOrderIdReferenceField.SelectedValue },
                { "AutomationLogDate", AutomationLogDate.Text },
                { "AutomationLogTime", AutomationLogTime.SelectedValue },
                { "AutomationLogDuration", AutomationLogDuration.SelectedValue }
            };
                     
            // One open connection serves every update and there is no transaction. An exception
            // therefore stops the loop with the earlier properties already written, and it also
            // skips the reset signal and the message.
            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
                connection.Open();
                foreach (var item in updates) {
                    // The stored procedure takes one name/value pair per call, so each save makes
                    // 13 calls.
                    using (OleDbCommand command = new OleDbCommand(@"pelreto_AmzMwsUpdateProperty", connection)) {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@PropertyName", item.Key);
                        command.Parameters.AddWithValue("@PropertyValue", item.Value);
                        command.ExecuteNonQuery();
                    }
                }
                SignalConfigReset();
            }
            
            ShowMessage();            
        }

        private void SignalConfigReset()
        {
            // Stores a drop-down list value record with the id amz.mws.config.reset for the
            // session's site, through the shipments plugin.
            var dropDownListValue = new WeltaZo.Plugins.dsBaseClass.dsBaseClass() {
                SiteName = this.Session["SiteName"] as string ?? string.Empty,
                DropDownListId = "amz.mws.config.reset"
            };
            WeltaZo.Web.Components.AppHelper.ShipmentsPlugin.SetDropDownListValues(dropDownListValue);
        }

        protected void ShowMessage()
        {
            // Calls the client function ConnectionSuccess once the DOM is ready. The key
            // NotifySuccess keeps the block from being registered twice on one page.
            string script = "$(document).ready(function() {ConnectionSuccess();})";
            Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), "NotifySuccess", script, true);
        }

        protected void CarrierAbbreviation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinding resets the service selection to the placeholder, because the old code may
            // not exist for the new carrier.
            BindServices();
        }
    }
}

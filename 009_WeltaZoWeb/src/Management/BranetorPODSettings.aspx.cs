/*
 * Shows and saves the Branetor POD settings page. On first load it fills the reference, carrier
 * and account drop-down lists, then reads the stored settings through
 * BranetorPODSettingsHelper.GetSettings and copies them into the controls, turning the carrier and
 * account arrays into comma-joined text. On save, the posted hidden-field values replace the text
 * boxes, ValidateForm checks the required fields, and SaveSetting upserts the enabled flag,
 * carriers, accounts, reference and resend flag into rstBranetorSettings. The project ID, URL,
 * token and log flag are only displayed here and are not part of what SaveSetting writes.
 */
using WeltaZo.Web.Core;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WeltaZo.Plugins;
using WeltaZo.Web.Features.BranetorPOD;

namespace WeltaZo.Web.Management
{
    public partial class BranetorPODSettings : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding runs only on the first request. On postbacks the lists and field values come
            // back from view state, so binding again would add the drop-down items a second time
            // and overwrite what the user entered.
            if (!Page.IsPostBack)
            {
                var setting = BranetorPODSettingsHelper.GetSettings();     
                //manually data bind the dropdownlists
                BindDropDownLists();
                // This has to come after BindDropDownLists, because ddlReference.SelectedValue can
                // only select an item that already exists in the list.
                BindFieldValues(setting);
            }
        }

        /// <summary>
        /// Copies a settings object into the form controls. Each hidden field gets the same text as
        /// its visible box, because btnSave_Click reads the hidden fields rather than the boxes.
        /// </summary>
        private void BindFieldValues(BranetorPODSettingsHelper.BranetorPODSetting settings)
        {
            chkEnabled.Checked = settings.Enabled;
            txtIncludedCarriers.Text = SelectIncludedCarriersText(settings.IncludedCarriers); 
            txtIncludedCarriersHiddenField.Value = txtIncludedCarriers.Text;
            txtExcludedAccounts.Text = SelectExcludedAccountsText(settings.ExcludedAccounts); 
            txtExcludedAccountsHiddenField.Value = txtExcludedAccounts.Text; 
            ddlReference.SelectedValue = settings.Reference ?? "";
            chkEnableResend.Checked = settings.EnableResend;
            // When IsValid is false, the connection values are not shown: the project ID box holds
            // an italic notice, and the URL and token are blanked. The notice makes the project ID
            // box non-empty, so on save ValidateForm passes that check and stops at the empty
            // token instead.
            if (settings.IsValid) { 
                txtProjectID.Text = settings.ProjectID ?? "";
                txtUrl.Text = settings.BranetorUrl ?? "";
                txtToken.Text = settings.Token ?? "";
            }
            else { 
                txtProjectID.Text = "Missing POD upload connection string";
                txtProjectID.Style.Add("font-style", "italic"); 
                txtUrl.Text = ""; 
                txtToken.Text = "";
            }
            chkLogEnabled.Checked = settings.LogEnabled;
        }

        /// <summary>
        /// Fills the three lists. Each reference choice comes from a fixed set of names and is used
        /// as both text and value; carriers and accounts are read from the database on each first
        /// load.
        /// </summary>
        private void BindDropDownLists()
        { 
            var referenceChoices = new [] { "OrderNumber", "FromReference", "InternalShipmentNumber", "ProductCode", "ReferenceS1", "ReferenceS2", "ReferenceS3", "ReferenceS4", "ShipmentNumber", "ShipToCustomer", "ShipToReference", "ReferenceP1", "ReferenceP2" };
            ddlReference.Items.AddRange(referenceChoices.Select(value => new ListItem(value)).ToArray());
            ddlCarriers.Items.AddRange(GetCompanyCarriers().ToArray());
            ddlAccounts.Items.AddRange(GetAccounts().ToArray());
        }

        /// <summary>
        /// Null, an empty array and a single "All" entry (any case) all display as "All"; anything
        /// else is shown comma-joined, e.g. {"DALSALOR","FDX"} gives "DALSALOR,FDX".
        /// </summary>
        private string SelectIncludedCarriersText(string[] dbValue)
        {
            if (dbValue == null)
            {
                return "All";
            }
            else
            {
                if (dbValue.Length == 0)
                {
                    return "All";
                }
                else
                {
                    if ((dbValue.Length == 1) && dbValue[0].Equals("All", StringComparison.OrdinalIgnoreCase)== true)
                    {
                        return "All";
                    }
                    else
                    {
                        return string.Join(",", dbValue);
                    }
                }
            }
        } 

        /// <summary>
        /// Works like SelectIncludedCarriersText but uses "None" as the empty marker. Null, an
        /// empty array or a single "None" in any case all display as "None", and {"12345","67890"}
        /// gives "12345,67890".
        /// </summary>
        private string SelectExcludedAccountsText(string[] dbValue)
        { 
            if (dbValue == null)
            {
                return "None";
            }
            else
            {
                if (dbValue.Length == 0)
                {
                    return "None";
                }
                else
                {
                    if ((dbValue.Length== 1) && dbValue[0].Equals("None", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        return "None";
                    }
                    else
                    {
                        return string.Join(",", dbValue);
                    }
                }
            }
        } 

        /// <summary>
        /// Reads the abbreviations of carriers that are active for the company, ordered by carrier
        /// ID, into list items whose text and value are both the abbreviation. Each call opens its
        /// own connection and closes it when the using block ends.
        /// </summary>
        private List<ListItem> GetCompanyCarriers()
        {
            string query = @"
                           SELECT C.CarrierAbbreviation
                            FROM rstCompanyCarriers CC
                            JOIN rstCarriers C ON CC.Carrier_ID = C.CarrierID
                            WHERE CC.Active = 1
                            ORDER BY C.CarrierID
                            ";

            var carrierList = new List<ListItem>();

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    { 
                        carrierList.Add(new ListItem(
                            reader["CarrierAbbreviation"].ToString(),
                            reader["CarrierAbbreviation"].ToString()));
                    }
                }
            }

            return carrierList;
        }
        /// <summary>
        /// Lists active site accounts whose carrier is also active for the company, ordered by
        /// carrier and then by account number.
        /// </summary>
        private List<ListItem> GetAccounts()
        {
            // The text shows carrier and account, e.g. "DALSALOR - 12345", while only the account
            // number is the value and gets saved.
            string query = @"
                SELECT SA.AccountNumber, C.CarrierAbbreviation + ' - ' + SA.AccountNumber TextField
                FROM rstSiteAccounts SA
                JOIN rstSiteCarriers SC ON SA.SiteCarrier_ID = SC.SiteCarrierID
                JOIN rstCarriers C ON SC.Carrier_ID = C.CarrierID
                JOIN rstCompanyCarriers CC ON C.CarrierID = CC.Carrier_ID
                WHERE SA.Active = 1 AND CC.Active = 1
                ORDER BY C.CarrierID,SA.AccountNumber
                ";

            var accountList = new List<ListItem>();

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        accountList.Add(new ListItem(
                            reader["TextField"].ToString(),
                            reader["AccountNumber"].ToString()));
                    }
                }
            }

            return accountList;
        }


        /// <summary>
        /// Writes the settings as one upsert batch. If rstBranetorSettings has any row, the UPDATE
        /// runs with no WHERE clause, so it applies to every existing row; otherwise one row is
        /// inserted. Returns true when the executed statement affected at least one row.
        /// </summary>
        private bool SaveSetting(BranetorPODSettingsHelper.BranetorPODSetting setting)
        {
            string query = @"
                            IF EXISTS (SELECT 1 FROM rstBranetorSettings)
                            BEGIN
                                UPDATE rstBranetorSettings
                                SET 
                                    Enabled = ?,
                                    IncludedCarriers = ?,
                                    ExcludedAccounts = ?,
                                    Reference = ?,
                                    EnableResend = ?
                            END
                            ELSE
                            BEGIN
                                INSERT INTO rstBranetorSettings
                                (
                                    Enabled,
                                    IncludedCarriers,
                                    ExcludedAccounts,
                                    Reference,
                                    EnableResend
                                )
                                VALUES
                                (
                                    ?,
                                    ?,
                                    ?,
                                    ?,
                                    ?
                                )
                            END
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                // OleDb matches ? placeholders by position, not by name. The batch text holds ten
                // of them across both branches, so all five values are added twice, in the order
                // they appear, even though only one branch runs.
                using (var cmd = new OleDbCommand(query, conn))
                {
                    // Update
                    cmd.Parameters.AddWithValue("@Enabled", setting.Enabled ? 1 : 0);
                    // Arrays are stored as comma-joined text, so {"DALSALOR","FDX"} is saved as
                    // "DALSALOR,FDX", which SelectIncludedCarriersText shows again on the next
                    // load.
                    cmd.Parameters.AddWithValue("@IncludedCarriers", string.Join(",",setting.IncludedCarriers));
                    cmd.Parameters.AddWithValue("@ExcludedAccounts", string.Join(",", setting.ExcludedAccounts));
                    cmd.Parameters.AddWithValue("@Reference", setting.Reference);
                    cmd.Parameters.AddWithValue("@EnableResend", setting.EnableResend ? 1 : 0);

                    // Insert
                    cmd.Parameters.AddWithValue("@Enabled", setting.Enabled ? 1 : 0);
                    cmd.Parameters.AddWithValue("@IncludedCarriers", string.Join(",", setting.IncludedCarriers));
                    cmd.Parameters.AddWithValue("@ExcludedAccounts", string.Join(",", setting.ExcludedAccounts));
                    cmd.Parameters.AddWithValue("@Reference", setting.Reference);
                    cmd.Parameters.AddWithValue("@EnableResend", setting.EnableResend ? 1 : 0);

                    return cmd.ExecuteNonQuery() > 0;
                }
            }
        }

        /// <summary>
        /// Checks the required fields in order and stops at the first empty one, registering one
        /// error notification script. Every notification on the page uses the key
        /// "onkesanotification", and each request registers only one, so the error and success
        /// messages never compete for the key.
        /// </summary>
        private bool ValidateForm()
        {
            if (string.IsNullOrEmpty(txtIncludedCarriers.Text)) {
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "onkesanotification", "$.dsNotification('error', 'Included Carriers is required.',5);", true);
                return false;
            }
            if (string.IsNullOrEmpty(txtExcludedAccounts.Text))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "onkesanotification", "$.dsNotification('error', 'Excluded Accounts is required.',5);", true);
                return false;
            }
            if(string.IsNullOrEmpty(ddlReference.SelectedValue))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "onkesanotification", "$.dsNotification('error', 'Reference is required.',5);", true);
                return false;
            }
            // These two boxes are filled by BindFieldValues from the loaded settings, so their
            // messages point to the connection string rather than to user input.
            if (string.IsNullOrEmpty(txtProjectID.Text))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "onkesanotification", "$.dsNotification('error', 'ProjectID is required. Check Branetor.Pod Connection string is existing and valid.',5);", true);
                return false;
            }
            if (string.IsNullOrEmpty(txtToken.Text))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "onkesanotification", "$.dsNotification('error', 'Token is required. Check Branetor.Pod Connection string is existing and valid.',5);", true);
                return false;
            }
            return true;
        }
        protected void btnSave_Click(object sender, EventArgs e)
        { 
            // The hidden fields hold the posted carrier and account lists. Copying them into the
            // text boxes first means that validation and the Split calls below read the posted
            // values.
            txtExcludedAccounts.Text = txtExcludedAccountsHiddenField.Value;
            txtIncludedCarriers.Text = txtIncludedCarriersHiddenField.Value; 
            bool valid = ValidateForm();
            if (!valid) return;

            // Split(',') reverses the comma-joined display: "All" becomes {"All"}, which loads
            // back as "All", and "DALSALOR,FDX" becomes two entries. Empty text cannot reach this
            // point because ValidateForm rejects it.
            var setting = new BranetorPODSettingsHelper.BranetorPODSetting()
            {
                Enabled = chkEnabled.Checked,
                IncludedCarriers = txtIncludedCarriers.Text.Split(','),
                ExcludedAccounts = txtExcludedAccounts.Text.Split(','),
                Reference = ddlReference.SelectedValue,
                EnableResend = chkEnableResend.Checked,
            };

            SaveSetting(setting);
            // The success notice follows any save that completes without an exception, whatever
            // SaveSetting returns.
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "onkesanotification", "$.dsNotification('success', 'Saved.',5);", true);
        }
    }
}

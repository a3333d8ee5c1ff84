/*
 * Runs a management-console page for one carrier account, picked by the AccountNumber and SiteName
 * request parameters. The page shows the account's shipper number, test-mode flag, commission
 * status and three sequence ranges, and lets an operator change them. Every request reloads the
 * account and re-reads the sequence values. A first load also clears the staged task table in
 * session, fills the property drop-down from a CSV config file and binds the refresh-history
 * grids. Property edits are staged in a session DataTable by AddTaskButton_Click and written row
 * by row by UpdatePropertiesButton_Click, which then asks the service to refresh the account. The
 * other buttons send typed messages through ServiceHelper.ProcessMessage and report a null or
 * unsuccessful response through their own CustomValidator.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Database;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.DatabaseHelpers;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
	/// <summary>
	/// Code-behind for the account support page; the constructor hands TabNames.Accounts to
	/// BasePage.
	/// </summary>
	public class DalsalorPropertiesSupport : BasePage
	{
        public DalsalorPropertiesSupport()
            : base(TabNames.Accounts)
        {
        }

		/// <summary>
		/// Reloaded through ServiceHelper.GetAccount by Page_Load on every request and again by the
		/// Rebind methods. Page_Load runs before any control event handler, so click handlers see
		/// the current request's account. It stays null when the request carries no AccountNumber.
		/// </summary>
		private Account account;
		/// <summary>
		/// The account's properties after an as-cast, which yields null for any other item type.
		/// ShipperNumber and DalsalorPropertiesBag are read from it by validation, saving and the
		/// display methods.
		/// </summary>
		private DalsalorAccountProperties accountProperties;
        /// <summary>
        /// Cache behind SupportProperties. A new page object serves each request, so the config
        /// file is read at most once per request that touches the property.
        /// </summary>
        private DalsalorSupportProperty[] supportProperties;

        /// <summary>
        /// Row limit for both refresh-history queries, used when RefreshHistoryRows has no selected
        /// value.
        /// </summary>
        private const int MAX_SEQUENCE_HISTORY = 25;

		/// <summary>
		/// Controls the code reads and writes, in groups: account labels, test mode, commission
		/// status, printer notice, property tasks, and the SurePost, Umi and Cn22 sequences. Most
		/// groups pair labels with a command button and a CustomValidator that carries that group's
		/// error text.
		/// </summary>
		protected Label SiteName;
		protected Label AccountName;
		protected Label AccountNumber;
		protected Label ShipperNumber;
		protected LinkButton AccountButton;
        protected Label SurePostTestModeEnabled;
        protected Button SetSurePostTestModeCmd;
        protected CustomValidator TestModeValidator;
        protected DropDownList CommissionStatusList;
        protected Button SetCommissionStatusCmd;
        protected CustomValidator CommissionStatusValidator;
        protected TextBox thermalPrinterModel;
        protected Button NotifyThermalPrinterCmd;
        protected CustomValidator NotifyPrinterValidator;
        protected DropDownList PropertyName;
        protected TextBox PropertyValue;
        protected Button AddTaskButton;
        protected CustomValidator PropertyValidator;
        protected GridView PropertyTasksGrid;
        protected Button UpdatePropertiesButton;
        protected Label SurePostSequenceStart;
        protected Label SurePostSequenceEnd;
        protected Label SurePostSequenceCurrent;
        protected CustomValidator TransactionResult;
        protected Button SurePostRefreshButton;
        protected GridView SurePostRefreshHistoryGrid;
        protected Label UmiSequenceStart;
        protected Label UmiSequenceEnd;
        protected Label UmiSequenceCurrent;
        protected CustomValidator TransactionResultUmi;
        protected Button UmiSequenceRefreshButton;
        protected GridView UmiRefreshHistoryGrid;
        /// <summary>
        /// Its selected value is parsed with int.Parse as the row limit for both history grids.
        /// </summary>
        protected DropDownList RefreshHistoryRows;
        protected Label Cn22SequenceStart;
        protected Label Cn22SequenceEnd;
        protected Label Cn22SequenceCurrent;
        protected CustomValidator TransactionResultCn22;
        protected Button Button1;
        protected CustomValidator TransactionResultDas;
        protected Button Button2;

		protected void Page_Load(object sender, EventArgs e)
		{
			// Turns off response caching, so each view shows freshly read sequence values and
			// status labels.
			Response.Cache.SetCacheability(HttpCacheability.NoCache);

			if (!Page.IsPostBack)
			{
				// Drops any property tasks staged in session on an earlier visit, so a fresh load
				// starts with an empty task grid.
				Session.Remove("WeltaZo.ManagementConsole.DalsalorSupportGridSource");

				// Runs only on the first load; on postbacks the drop-down keeps its items through
				// view state, so the config file is not re-read for it.
				InitPropertyNames();
                // History grids are bound here only on the first load. Later they are rebound by
                // the refresh handlers and by the row-count change handler.
                BindSurePostRefreshHistoryGrid();
                BindUmiRefreshHistoryGrid();
            }

			// SiteName is read without its own check, so it must accompany AccountNumber. Without
			// AccountNumber the account fields stay null and only the task grid is bound.
			if (Request.Params["AccountNumber"] != null)
			{
				var accountNumber = Request.Params["AccountNumber"].ToString();
				// Later handlers send AccountNumber.Text and SiteName.Text back to the service and
				// into redirects, so they use the formatted label values, not the raw parameters.
				AccountNumber.Text = FormHelper.FormatMessage(accountNumber);

				var siteName = Request.Params["SiteName"].ToString();
				SiteName.Text = FormHelper.FormatMessage(siteName);

				account = ServiceHelper.GetAccount(accountNumber, siteName);
				AccountName.Text = FormHelper.FormatMessage(account.AccountName);

				accountProperties = account.AccountProperties.Item as DalsalorAccountProperties;
				// This label must be set before SetUmiSequenceFields runs, because the Umi
				// current-sequence query takes its shipper number from this label's text.
				ShipperNumber.Text = FormHelper.FormatMessage(accountProperties.ShipperNumber);

                // Runs on postbacks too, so the label shows the stored flag before
                // ToggleSurePostTestModeCmd_Click reads it.
                SetSurePostTestMode(accountProperties.DalsalorPropertiesBag);

                SetSurePostSequenceFields(accountProperties.ShipperNumber);

                SetUmiSequenceFields(accountProperties.DalsalorPropertiesBag);

                SetCn22SequenceFields(accountProperties.DalsalorPropertiesBag);

                // Sets the stored commission status only on the first load, so an operator's
                // drop-down choice survives the postback that submits it.
                if (!Page.IsPostBack)
                {
                    SetCommissionStatus(accountProperties);
                }
            }

            // Clears property error text that view state carried from the previous request, before
            // a handler may set a new message.
            this.PropertyValidator.Text = String.Empty;

			// Rebinds the task grid from session on every request, before any click handler adds
			// to or clears the staged rows.
			BindGrid();
		}

        /// <summary>
        /// Maps the stored status to the drop-down, comparing without regard to case. "Master" or
        /// "M" selects A and locks the list and button. "Child" or "A" selects A, and "Pending" or
        /// "P" selects P. Null properties, an empty status or any other text select R. The list
        /// must hold A, P and R items, because setting SelectedValue to a value it lacks throws.
        /// </summary>
        private void SetCommissionStatus(DalsalorAccountProperties properties)
        {
            if (properties != null && !String.IsNullOrEmpty(properties.CommissionStatus))
            {
                if (properties.CommissionStatus.Equals("Master", StringComparison.OrdinalIgnoreCase) || properties.CommissionStatus.Equals("M", StringComparison.OrdinalIgnoreCase))
                {
                    CommissionStatusList.SelectedValue = "A";
                    // With the list disabled, SetCommissionStatusCmd_Click returns at once, so a
                    // master account's status cannot be overridden from this page.
                    CommissionStatusList.Enabled = false;
                    SetCommissionStatusCmd.Enabled = false;
                    return;
                }

                if (properties.CommissionStatus.Equals("Child", StringComparison.OrdinalIgnoreCase) || properties.CommissionStatus.Equals("A", StringComparison.OrdinalIgnoreCase))
                {
                    CommissionStatusList.SelectedValue = "A";
                    return;
                }

                if (properties.CommissionStatus.Equals("Pending", StringComparison.OrdinalIgnoreCase) || properties.CommissionStatus.Equals("P", StringComparison.OrdinalIgnoreCase))
                {
                    CommissionStatusList.SelectedValue = "P";
                    return;
                }
            }

            CommissionStatusList.SelectedValue = "R";
        }

        /// <summary>
        /// Reloads the account after a service message so the SurePost labels show what was stored,
        /// rather than the copy Page_Load read earlier. Unlike Page_Load it needs both request
        /// parameters and quietly does nothing if either is missing.
        /// </summary>
        private void RebindSurePostSequenceFields()
        {
            if (Request.Params["AccountNumber"] != null && Request.Params["SiteName"] != null)
            {
                var accountNumber = Request.Params["AccountNumber"].ToString();
                var siteName = Request.Params["SiteName"].ToString();

                account = ServiceHelper.GetAccount(accountNumber, siteName);
                accountProperties = account.AccountProperties.Item as DalsalorAccountProperties;
                SetSurePostSequenceFields(accountProperties.ShipperNumber);
            }
        }

        /// <summary>
        /// Same reload as the SurePost version, but refreshes only the Cn22 labels from the
        /// reloaded property bag.
        /// </summary>
        private void RebindCn22SequenceFields()
        {
            if (Request.Params["AccountNumber"] != null && Request.Params["SiteName"] != null)
            {
                var accountNumber = Request.Params["AccountNumber"].ToString();
                var siteName = Request.Params["SiteName"].ToString();

                account = ServiceHelper.GetAccount(accountNumber, siteName);
                accountProperties = account.AccountProperties.Item as DalsalorAccountProperties;
                SetCn22SequenceFields(accountProperties.DalsalorPropertiesBag);
            }
        }

        /// <summary>
        /// Same reload, refreshing only the Umi labels. Their current value still keys on the
        /// ShipperNumber label text kept from Page_Load.
        /// </summary>
        private void RebindUmiSequenceFields()
        {
            if (Request.Params["AccountNumber"] != null && Request.Params["SiteName"] != null)
            {
                var accountNumber = Request.Params["AccountNumber"].ToString();
                var siteName = Request.Params["SiteName"].ToString();

                account = ServiceHelper.GetAccount(accountNumber, siteName);
                accountProperties = account.AccountProperties.Item as DalsalorAccountProperties;

                SetUmiSequenceFields(accountProperties.DalsalorPropertiesBag);
            }
        }

        /// <summary>
        /// Takes its data from the accountProperties field's bag, not from the argument. The result
        /// lands in the label, and the button caption is derived from that label.
        /// </summary>
        private void SetSurePostTestMode(DalsalorBagProperty[] properties)
        {
            // When the bag is null the method returns here: the label shows N/A and the button
            // keeps its previous caption.
            this.SurePostTestModeEnabled.Text = "N/A";

            if (this.accountProperties.DalsalorPropertiesBag == null)
                return;

            // Takes the first bag entry named lwsTestMode, ignoring case.
            var property = this.accountProperties.DalsalorPropertiesBag.FirstOrDefault(x => String.Compare(x.DalsalorPropertyName, "lwsTestMode", ignoreCase: true) == 0);

            if (property != null)
            {
                // Shows True only when the value equals the fixed string "070" ignoring case. Any
                // other value, including an empty one, shows False, as does a missing entry.
                this.SurePostTestModeEnabled.Text = String.Compare(property.DalsalorPropertyValue, "070", ignoreCase: true) == 0 ? Boolean.TrueString : Boolean.FalseString;
            }
            else
            {
                this.SurePostTestModeEnabled.Text = Boolean.FalseString;
            }

            // The caption follows the label: when the label reads True the button offers to
            // disable the mode.
            this.SetSurePostTestModeCmd.Text = String.Compare(this.SurePostTestModeEnabled.Text, Boolean.TrueString, ignoreCase: true) == 0 ? "Disable" : "Enabled";
        }

        /// <summary>
        /// Reads the SurePost range and current value for one shipper in a single query. The query
        /// unions the shipper's lws-prefixed mailbox properties with its SurePostCurrentSeqNum
        /// sequence row, and the switch keeps only the three names it knows. If a name came back on
        /// two rows, the last one read wins.
        /// </summary>
        private void SetSurePostSequenceFields(string shipperNumber)
        {
            int? seqStart = null;
            int? seqEnd = null;
            int? currSeq = null;
            using (var connection = new System.Data.SqlClient.SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                connection.Open();
                // NOLOCK reads without taking shared locks, so the values can include uncommitted
                // changes. UNION also drops duplicate name/value rows.
                using (var command = new System.Data.SqlClient.SqlCommand("select PROP_NAME, PROP_VALUE from DALSALOR_MAILBOX_SHIPPER (nolock) where PROP_NAME like 'lws%' AND SHIPPER_NUM = @shipperNumber " +
                                                                            "union " +
                                                                           "select 'SurePostCurrentSeqNum' as PROP_NAME, SEQ_VALUE as PROP_VALUE from DALSALOR_SEQUENCE_SHIPPER (nolock) where SEQ_NAME = 'SurePostCurrentSeqNum' AND SHIPPER_NUM = @shipperNumber", connection))
                {
                    // The same named parameter fills both placeholders, one in each half of the
                    // union.
                    command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@shipperNumber", SqlDbType.VarChar) { Value = shipperNumber });
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            switch (reader["PROP_NAME"].ToString())
                            {
                                case "lwsEndSeqNum":
                                    seqEnd = FormHelper.GetOptionalNumber(reader["PROP_VALUE"]);
                                    break;
                                case "lwsStartSeqNum":
                                    seqStart = FormHelper.GetOptionalNumber(reader["PROP_VALUE"]);
                                    break;
                                case "SurePostCurrentSeqNum":
                                    currSeq = FormHelper.GetOptionalNumber(reader["PROP_VALUE"]);
                                    break;
                            }

                        }
                    }
                }
            }

            // Start and end show N/A when their rows are missing or give no number.
            this.SurePostSequenceStart.Text = seqStart == null ? "N/A" : FormHelper.FormatMessage(seqStart.ToString());
            this.SurePostSequenceEnd.Text = seqEnd == null ? "N/A" : FormHelper.FormatMessage(seqEnd.ToString());

            // Current is shown only when all three values are known. An out-of-range current is
            // replaced by the start. Example with start 1000 and end 1999: current 1500 shows
            // 1500, while current 2000 or 999 shows 1000.
            if (currSeq != null && seqStart != null && seqEnd != null)
            {
                if (currSeq >= seqStart && currSeq <= seqEnd)
                {
                    SurePostSequenceCurrent.Text = FormHelper.FormatMessage(currSeq.Value.ToString());
                }
                else
                {
                    this.SurePostSequenceCurrent.Text = FormHelper.FormatMessage(seqStart.Value.ToString());
                }
            }
            else
            {
                this.SurePostSequenceCurrent.Text = "N/A";
            }
        }

        /// <summary>
        /// Start and end come from the bag entries startSeqNum and endSeqNum, first match ignoring
        /// case; missing or empty values leave N/A. Current comes from the shipper sequence table
        /// and is shown as read, with no range check like the SurePost one.
        /// </summary>
        private void SetUmiSequenceFields(DalsalorBagProperty[] properties)
        {
            this.UmiSequenceStart.Text = "N/A";
            this.UmiSequenceEnd.Text = "N/A";
            this.UmiSequenceCurrent.Text = "N/A";

            if (properties != null)
            {
                var seqStart = properties.FirstOrDefault(x => String.Compare(x.DalsalorPropertyName, "startSeqNum", ignoreCase: true) == 0);

                if (seqStart != null && !String.IsNullOrEmpty(seqStart.DalsalorPropertyValue))
                {
                    this.UmiSequenceStart.Text = FormHelper.FormatMessage(seqStart.DalsalorPropertyValue);
                }
                var seqEnd = properties.FirstOrDefault(x => String.Compare(x.DalsalorPropertyName, "endSeqNum", ignoreCase: true) == 0);

                if (seqEnd != null && !String.IsNullOrEmpty(seqEnd.DalsalorPropertyValue))
                {
                    this.UmiSequenceEnd.Text = FormHelper.FormatMessage(seqEnd.DalsalorPropertyValue);
                }
            }

            using (var conn = new System.Data.OleDb.OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                // OleDb binds parameters by position to each ?, so the name given in AddWithValue
                // is ignored and only the order counts.
                var sqlCmd = @"SELECT SEQ_VALUE FROM DALSALOR_SEQUENCE_SHIPPER (nolock) WHERE SEQ_NAME = 'CurrentSeqNum' AND SHIPPER_NUM = ?";
                using (var cmd = new System.Data.OleDb.OleDbCommand(sqlCmd, conn))
                {
                    // Uses the trimmed ShipperNumber label text, so the label must already be set
                    // when this runs.
                    cmd.Parameters.AddWithValue("@shipperNumber", ShipperNumber.Text.Trim());
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Only the first row is used; no row or an empty value leaves the label at
                        // N/A.
                        if (reader.Read())
                        {
                            var val = reader["SEQ_VALUE"].ToString();
                            if (!String.IsNullOrEmpty(val))
                            {
                                this.UmiSequenceCurrent.Text = FormHelper.FormatMessage(val);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Start and end come from the cn22StartSeqNum and cn22EndSeqNum bag entries. The current
        /// value comes from a system-wide sequence row with no shipper filter, so every account
        /// shows the same Cn22 current value.
        /// </summary>
        private void SetCn22SequenceFields(DalsalorBagProperty[] properties)
        {
            this.Cn22SequenceStart.Text = "N/A";
            this.Cn22SequenceEnd.Text = "N/A";
            this.Cn22SequenceCurrent.Text = "N/A";

            if (properties != null)
            {
                var seqStart = properties.FirstOrDefault(x => String.Compare(x.DalsalorPropertyName, "cn22StartSeqNum", ignoreCase: true) == 0);

                if (seqStart != null && !String.IsNullOrEmpty(seqStart.DalsalorPropertyValue))
                {
                    this.Cn22SequenceStart.Text = FormHelper.FormatMessage(seqStart.DalsalorPropertyValue);
                }
                var seqEnd = properties.FirstOrDefault(x => String.Compare(x.DalsalorPropertyName, "cn22EndSeqNum", ignoreCase: true) == 0);

                if (seqEnd != null && !String.IsNullOrEmpty(seqEnd.DalsalorPropertyValue))
                {
                    this.Cn22SequenceEnd.Text = FormHelper.FormatMessage(seqEnd.DalsalorPropertyValue);
                }
            }

            using (var conn = new System.Data.OleDb.OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                var sqlCmd = @"SELECT SEQ_VALUE FROM DALSALOR_SEQUENCE_SYSTEM (nolock) WHERE SEQ_NAME = 'UMICN22CurrentSeqNum'";
                using (var cmd = new System.Data.OleDb.OleDbCommand(sqlCmd, conn))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Only the first row is used; no row or an empty value leaves N/A.
                        if (reader.Read())
                        {
                            var val = reader["SEQ_VALUE"].ToString();
                            if (!String.IsNullOrEmpty(val))
                            {
                                this.Cn22SequenceCurrent.Text = FormHelper.FormatMessage(val);
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// A missing session table gives the grid a null source, so it binds with no rows.
		/// </summary>
		private void BindGrid()
		{
			var grid = Session["WeltaZo.ManagementConsole.DalsalorSupportGridSource"] as System.Data.DataTable;
			PropertyTasksGrid.DataSource = grid;
			PropertyTasksGrid.DataBind();
		}

		/// <summary>
		/// Reading SupportProperties here triggers the config file load. Each item's text and value
		/// are both the property name, and PropertyIsValid matches on that value.
		/// </summary>
		private void InitPropertyNames()
		{
			PropertyName.DataSource = this.SupportProperties;
			PropertyName.DataTextField = "PropertyName";
			PropertyName.DataValueField = "PropertyName";
			PropertyName.DataBind();
		}

        /// <summary>
        /// Reads the state from the label rather than the database. Page_Load resets the label from
        /// the reloaded account before any click handler calls this.
        /// </summary>
        protected Boolean IsSurePostTestModeEnabled()
        {
            return String.Compare(SurePostTestModeEnabled.Text, Boolean.TrueString, ignoreCase: true) == 0;
        }

        /// <summary>
        /// Sends the opposite of the shown state. Example: the label reads True, so enabled is
        /// false and the message is "Type=Override&amp;SurePostTestMode=False", since Boolean
        /// formats as True or False. A null or unsuccessful response sets TestModeValidator; an
        /// exception is only logged, with no message on the page.
        /// </summary>
        protected void ToggleSurePostTestModeCmd_Click(object sender, EventArgs e)
        {
            var enabled = !IsSurePostTestModeEnabled();

            var message = String.Format("Type=Override&SurePostTestMode={0}", enabled);

            try
            {
                var response = ServiceHelper.ProcessMessage("DALSALOR", AccountName.Text, AccountNumber.Text, SiteName.Text, "Override", "SurePostTestMode", message);
                if (response == null)
                {
                    this.TestModeValidator.Text = @" Transaction failed. No response from service.";
                    this.TestModeValidator.IsValid = false;
                    return;
                }

                if (!response.Result)
                {
                    this.TestModeValidator.Text = @" Transaction failed. Unable to process message.";
                    this.TestModeValidator.IsValid = false;
                    return;
                }

                // Updates the label and caption locally without reloading the account. The next
                // request's Page_Load re-reads the stored value anyway.
                this.SurePostTestModeEnabled.Text = enabled ? "True" : "False";
                this.SetSurePostTestModeCmd.Text = enabled ? "Disable" : "Enable";
            }
            catch (Exception exception)
            {
                var logger = new SimpleLogging();
                logger.Log(exception);
            }
        }

        /// <summary>
        /// Read from appSettings on every access. A missing key or a value Boolean.TryParse rejects
        /// gives false.
        /// </summary>
        protected static Boolean ShowNotifyPrinter
        {
            get
            {
                var result = ConfigurationManager.AppSettings["DalsalorPropertiesSupportShowNotifyPrinter"];
                if (result != null && Boolean.TryParse(result, out var value))
                    return value;
                return false;
            }
        }

        /// <summary>
        /// A successful response shows a client-side success message, and an unsuccessful or null
        /// response shows nothing. Only an exception writes to TransactionResult, the validator the
        /// SurePost refresh also uses.
        /// </summary>
        protected void NotifyThermalPrinterCmd_Click(object sender, EventArgs e)
        {
            try
            {
                // URL-encodes the model text so characters such as & or = in it can't split the
                // key=value message. For example "A&B" is sent as "A%26B", and a null text is sent
                // as empty.
                var value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(thermalPrinterModel.Text ?? String.Empty);
                var response = ServiceHelper.ProcessMessage("DALSALOR", AccountName.Text, AccountNumber.Text, SiteName.Text, "Send", "Notify Thermal Printer", $"Type=NotifyPrinter&ThermalPrinter={value}");
                if (response != null && response.Result)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:DisplayNotifyPrinterSuccess(); ", true);
                }
            }
            catch (Exception exception)
            {
                var logger = new SimpleLogging();
                logger.Log(exception);
                this.TransactionResult.Text = @" Transaction failed. Unable to process message.";
                this.TransactionResult.IsValid = false;
                return;
            }
        }

        /// <summary>
        /// Both guards return without a message. The first applies to master accounts, where
        /// SetCommissionStatus disabled the list; the second to an empty selection.
        /// </summary>
        protected void SetCommissionStatusCmd_Click(object sender, EventArgs e)
        {
            if (!CommissionStatusList.Enabled)
                return;

            if (String.IsNullOrEmpty(this.CommissionStatusList.SelectedValue))
                return;

            // The selected code, A, P or R, is sent as CommissionStatusCode; exceptions are only
            // logged.
            var message = String.Format("Type=Override&CommissionStatusCode={0}", this.CommissionStatusList.SelectedValue);

            try
            {
                var response = ServiceHelper.ProcessMessage("DALSALOR", AccountName.Text, AccountNumber.Text, SiteName.Text, "Override", "CommissionStatus", message);
                if (response == null)
                {
                    this.CommissionStatusValidator.Text = @" Transaction failed. No response from service.";
                    this.CommissionStatusValidator.IsValid = false;
                    return;
                }

                if (!response.Result)
                {
                    this.CommissionStatusValidator.Text = @" Transaction failed. Unable to process message.";
                    this.CommissionStatusValidator.IsValid = false;
                    return;
                }

                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:DisplayCommissionStatusSuccess(); ", true);
            }
            catch (Exception exception)
            {
                var logger = new SimpleLogging();
                logger.Log(exception);
            }
        }

        /// <summary>
        /// Loads the editable property definitions on first access from
        /// CarrierAccountProperties\DalsalorSupportProperties.config under the application base
        /// directory. A missing file throws from the StreamReader. Only rows with exactly three
        /// fields are kept: name, type and length. A row such as "someName,D,8" becomes name
        /// someName, type D, length 8, and a row whose length is not an integer is skipped.
        /// </summary>
        private DalsalorSupportProperty[] SupportProperties
        {
            get
            {
                if (this.supportProperties == null)
                {
                    var list = new List<DalsalorSupportProperty>();
                    var configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"CarrierAccountProperties\DalsalorSupportProperties.config");
                    using (var reader = new StreamReader(configPath))
                    {
                        var csvReader = new CsvReader(reader, 1);
                        while (!csvReader.EndOfStream)
                        {
                            var row = csvReader.GetNextRow();
                            if (row.Length == 3)
                            {
                                var length = this.ToPropertyLength(row[2]);
                                if(length.HasValue)
                                {
                                    list.Add( new DalsalorSupportProperty { PropertyName = row[0], PropertyType = row[1], PropertyLength = length.Value });
                                }
                            }
                        }
                    }
                    // An empty list still caches an empty array, which is non-null, so the file is
                    // not read again in this request.
                    this.supportProperties = list.ToArray();
                }

                return this.supportProperties;
            }
        } 

        /// <summary>
        /// "12" gives 12; null, "" or "abc" give null, and that drops the config row.
        /// Int32.TryParse also accepts signs, so "-1" gives -1.
        /// </summary>
        private int? ToPropertyLength(string value)
        {
            if (!String.IsNullOrEmpty(value) && Int32.TryParse(value, out var length))
            {
                return length;
            }
            return null;
        }

		/// <summary>
		/// Stages one validated name/value pair. The session table holds two string columns, and
		/// each property name appears at most once: adding a name already staged replaces its value
		/// instead of adding a row.
		/// </summary>
		protected void AddTaskButton_Click(object sender, EventArgs e)
		{
			if (!PropertyIsValid())
				return;
			
			var gridSource = Session["WeltaZo.ManagementConsole.DalsalorSupportGridSource"] as System.Data.DataTable;
			
			// A new table is created on the first add in this session, or after a save or a fresh
			// page load removed the old one.
			if (gridSource == null)
			{
				gridSource = new System.Data.DataTable();
				gridSource.Columns.Add("PropertyName", typeof(String));
				gridSource.Columns.Add("PropertyValue", typeof(String));
			}

			var existingRows = gridSource.Select(String.Format("PropertyName = '{0}'", PropertyName.SelectedValue));
			if (existingRows != null && existingRows.Count() > 0)
			{
				// The trimmed value is stored, matching the trimmed value PropertyIsValid checked.
				existingRows[0]["PropertyValue"] = PropertyValue.Text.Trim();
			}
			else
			{
                gridSource.Rows.Add(new object[] { PropertyName.SelectedValue, PropertyValue.Text.Trim() });
            }

            // Marks the rows unchanged; only the row contents matter here, since saving reads
            // every row regardless of state.
            gridSource.AcceptChanges();
			PropertyTasksGrid.DataSource = gridSource;
			PropertyTasksGrid.DataBind();
			
			// Storing back is needed when the table was newly created; for an existing table this
			// writes the same object again.
			Session["WeltaZo.ManagementConsole.DalsalorSupportGridSource"] = gridSource;
		}

        /// <summary>
        /// Checks run in order, and the first failure sets the validator's text and IsValid to
        /// false. The result is the validator's IsValid, which only this method and its helpers set
        /// false during the click. Book values, mailer IDs and sequence numbers have their own
        /// rules; any other name is checked against its config entry.
        /// </summary>
        private Boolean PropertyIsValid()
        {
            // Shipper number is checked first because both GetPropertyValue and the save use it.
            if (String.IsNullOrEmpty(this.accountProperties.ShipperNumber))
            {
                this.PropertyValidator.Text = "ShipperNumber is required";
                this.PropertyValidator.IsValid = false;
            }
            else if (String.IsNullOrEmpty(this.PropertyName.SelectedValue))
            {
                this.PropertyValidator.Text = "PropertyName is required";
                this.PropertyValidator.IsValid = false;
            }
            else if (String.IsNullOrEmpty(this.PropertyValue.Text))
            {
                this.PropertyValidator.Text = "PropertyValue is required";
                this.PropertyValidator.IsValid = false;
            }
            else
            {
                var value = this.PropertyValue.Text.Trim();

                // Book and mailer names match without regard to case, but the sequence name
                // helpers below use exact-case switches.
                if (String.Compare(this.PropertyName.SelectedValue, "book1", ignoreCase: true) == 0)
                {
                    ValidateBook1(value);
                }
                else if (String.Compare(this.PropertyName.SelectedValue, "book2", ignoreCase: true) == 0)
                {
                    ValidateBook2(value);
                }
                else if (String.Compare(this.PropertyName.SelectedValue, "lwsMailerID", ignoreCase: true) == 0 ||
                         String.Compare(this.PropertyName.SelectedValue, "mirMailerID", ignoreCase: true) == 0)
                {
                    // Mailer IDs must start with 9 and contain only digits, with no length limit:
                    // "912345" passes, "812345" and "9123a" fail.
                    if (!value.StartsWith("9"))
                    {
                        this.PropertyValidator.Text = "PropertyValue must start with 9";
                        this.PropertyValidator.IsValid = false;
                    }
                    else
                    {
                        var result = ValidateDigit(value);
                        if (!result.Item1)
                        {
                            this.PropertyValidator.Text = FormHelper.FormatMessage(result.Item2);
                            this.PropertyValidator.IsValid = false;
                        }
                    }
                }
                else if (IsSequenceProperty(this.PropertyName.SelectedValue))
                {
                    // Sequence values must be exactly eight characters, for example 00001000;
                    // "00000000" is then rejected as all zeroes.
                    if (value.Length != 8)
                    {
                        this.PropertyValidator.Text = "PropertyValue must 8 digits";
                        this.PropertyValidator.IsValid = false;
                    }
                    else if (value.All(x => x == '0'))
                    {
                        this.PropertyValidator.Text = "PropertyValue cannot be all zeroes";
                        this.PropertyValidator.IsValid = false;
                    }
                    else if (IsStartSequenceProperty(this.PropertyName.SelectedValue))
                    {
                        // All nines is rejected for a start value, which leaves no room above it
                        // for an end value; the method returns at once.
                        if (value.All(x => x == '9'))
                        {
                            this.PropertyValidator.Text = "Start sequence property cannot be all nines";
                            this.PropertyValidator.IsValid = false;
                            return this.PropertyValidator.IsValid;
                        }

                        // The partner end value is looked up staged-first, so a pending end change
                        // in the grid is compared rather than the stored one.
                        var endSequence = GetEndSequence(this.PropertyName.SelectedValue);
                        if (!String.IsNullOrEmpty(endSequence))
                        {
                            var end = GetPropertyValue(endSequence);
                            // Start must be strictly below end: start 00005000 against end
                            // 00004000 or 00005000 is rejected, while 00003000 passes. When
                            // neither grid nor database has an end value, GetPropertyValue returns
                            // null and Convert.ToInt32 turns that into 0. Every start then fails,
                            // so the end must be set or staged first.
                            if ((UInt32)Convert.ToUInt32(value) >= Convert.ToInt32(end))
                            {
                                this.PropertyValidator.Text = FormHelper.FormatMessage($"Start sequence property must be less than end sequence {end}. Please lower the value or adjust {endSequence} first.");
                                this.PropertyValidator.IsValid = false;
                            }
                        }
                    }
                    else if (IsEndSequenceProperty(this.PropertyName.SelectedValue))
                    {
                        var startSequence = GetStartSequence(this.PropertyName.SelectedValue);
                        if (!String.IsNullOrEmpty(startSequence))
                        {
                            var start = GetPropertyValue(startSequence);
                            // End must be strictly above start: end 00004000 against start
                            // 00004000 is rejected. A missing start converts to 0, so any end that
                            // passed the zero check is accepted.
                            if ((UInt32)Convert.ToUInt32(value) <= Convert.ToInt32(start))
                            {
                                this.PropertyValidator.Text = FormHelper.FormatMessage($"End sequence property must be greater than start sequence {start}. Please increase the value or adjust {startSequence} first.");
                                this.PropertyValidator.IsValid = false;
                            }
                        }
                    }
                }
                else
                {
                    // Looks up the config entry for the selected name, ignoring case; the
                    // drop-down's names come from that same config list.
                    var supportProperty = this.SupportProperties.FirstOrDefault(x => String.Compare(x.PropertyName, this.PropertyName.SelectedValue, ignoreCase: true) == 0);
                    var result = ValidateProperty(supportProperty, value);

                    if (!result.Item1)
                    {
                        // Sets IsValid from the result's flag, which is false on this path, and
                        // shows its message.
                        this.PropertyValidator.IsValid = result.Item1;
                        this.PropertyValidator.Text = FormHelper.FormatMessage(result.Item2);
                    }
                }

            }

            return this.PropertyValidator.IsValid;
        }

        /// <summary>
        /// Pairs each of the five start names with its end name, by exact case. An unknown name
        /// returns empty, which makes PropertyIsValid skip the comparison.
        /// </summary>
        private string GetEndSequence(string startSequenceProperty)
        {
            switch (startSequenceProperty)
            {
                case "lwsStartSeqNum": return "lwsEndSeqNum";
                case "mirMmiStartSeqNum": return "mirMmiEndSeqNum";
                case "mirStartSeqNum": return "mirEndSeqNum";
                case "mmiStartSeqNum": return "mmiEndSeqNum";
                case "startSeqNum": return "endSeqNum";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// The reverse pairing, from each end name to its start name, with the same empty result
        /// for unknown names.
        /// </summary>
        private string GetStartSequence(string startSequenceProperty)
        {
            switch (startSequenceProperty)
            {
                case "lwsEndSeqNum": return "lwsStartSeqNum";
                case "mirMmiEndSeqNum": return "mirMmiStartSeqNum";
                case "mirEndSeqNum": return "mirStartSeqNum";
                case "mmiEndSeqNum": return "mmiStartSeqNum";
                case "endSeqNum": return "startSeqNum";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Accepts exactly the five start names and five end names listed in the two helpers below,
        /// by exact case.
        /// </summary>
        Boolean IsSequenceProperty(string propertyName)
        {
            switch (propertyName)
            {
                case "endSeqNum":
                case "lwsEndSeqNum":
                case "mirEndSeqNum":
                case "mmiEndSeqNum":
                case "lwsStartSeqNum":
                case "mirStartSeqNum":
                case "mmiStartSeqNum":
                case "mirMmiEndSeqNum":
                case "mirMmiStartSeqNum":
                case "startSeqNum":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Together with IsEndSequenceProperty this covers every name IsSequenceProperty accepts,
        /// so one of the two inner branches always runs.
        /// </summary>
        Boolean IsStartSequenceProperty(string propertyName)
        {
            switch (propertyName)
            {
                case "lwsStartSeqNum":
                case "mirMmiStartSeqNum":
                case "mirStartSeqNum":
                case "mmiStartSeqNum":
                case "startSeqNum":
                    return true;
            }

            return false;
        }

        Boolean IsEndSequenceProperty(string propertyName)
        {
            switch (propertyName)
            {
                case "endSeqNum":
                case "lwsEndSeqNum":
                case "mirMmiEndSeqNum":
                case "mirEndSeqNum":
                case "mmiEndSeqNum":
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Book1 must be at most seven characters, all digits, and differ from book2. Book2 is
        /// taken staged-first, then from the database. The comparison is on strings, so with book2
        /// stored as "1234", entering "1234" fails but "01234" passes; a missing book2 (null) never
        /// matches.
        /// </summary>
        private void ValidateBook1(string propertyValue)
        {
            if (propertyValue.Length > 7)
            {
                this.PropertyValidator.Text = "PropertyValue cannot exceed 7 characters";
                this.PropertyValidator.IsValid = false;
                return;
            }

            var result = ValidateDigit(propertyValue);
            if (!result.Item1)
            {
                this.PropertyValidator.Text = FormHelper.FormatMessage(result.Item2);
                this.PropertyValidator.IsValid = false;
                return;
            }

            var book2 = this.GetPropertyValue("book2");
            if (String.Compare(book2, propertyValue, ignoreCase: true) == 0)
            {
                this.PropertyValidator.Text = "The value for book1 cannot be the same as book2";
                this.PropertyValidator.IsValid = false;
                return;                
            }
        }

        /// <summary>
        /// The mirror of ValidateBook1 for book2, with the same seven-character and digit rules and
        /// comparing against book1.
        /// </summary>
        void ValidateBook2(string propertyValue)
        {
            if (propertyValue.Length > 7)
            {
                this.PropertyValidator.Text = "PropertyValue cannot exceed 7 characters";
                this.PropertyValidator.IsValid = false;
                return;
            }

            var result = ValidateDigit(propertyValue);
            if (!result.Item1)
            {
                this.PropertyValidator.Text = FormHelper.FormatMessage(result.Item2);
                this.PropertyValidator.IsValid = false;
            }

            var book1 = this.GetPropertyValue("book1");
            if (String.Compare(book1, propertyValue, ignoreCase: true) == 0)
            {
                this.PropertyValidator.Text = "The value for book2 cannot be the same as book1";
                this.PropertyValidator.IsValid = false;
            }
        }

        /// <summary>
        /// Returns the staged value from the session grid when there is one, else the stored
        /// mailbox property for this shipper, else null. A pending change therefore takes
        /// precedence over the database during validation.
        /// </summary>
        private string GetPropertyValue(string propertyName)
        {
            var gridSource = Session["WeltaZo.ManagementConsole.DalsalorSupportGridSource"] as System.Data.DataTable;
            if (gridSource != null)
            {
                var existingRows = gridSource.Select(String.Format("PropertyName = '{0}'", propertyName));
                if (existingRows != null && existingRows.Length > 0)
                {
                    return existingRows[0]["PropertyValue"].ToString();
                }
            }

            var sql = @"SELECT PROP_VALUE FROM DALSALOR_MAILBOX_SHIPPER WHERE SHIPPER_NUM = ? AND PROP_NAME = ?";
            using (var connection = new System.Data.OleDb.OleDbConnection(DataSources.WeltaZo))
            {
                connection.Open();
                using (var command = new System.Data.OleDb.OleDbCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@SHIPPER_NUM", this.accountProperties.ShipperNumber);
                    command.Parameters.AddWithValue("@PROP_NAME", propertyName);
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return reader["PROP_VALUE"].ToString();
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns whether the value is usable and, if not, the message to show. Char.IsDigit
        /// accepts any Unicode decimal digit, not only 0 to 9. Example: "12a" gives false with
        /// "PropertyValue must be a number".
        /// </summary>
        private Tuple<Boolean, string> ValidateDigit(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return new Tuple<bool, string>(false, "PropertyValue is required");
            }
            else if(value.Any(x => !Char.IsDigit(x)))
            {
                return new Tuple<bool, string>(false, "PropertyValue must be a number");
            }

            return new Tuple<bool, String>(true, null);
        }

        /// <summary>
        /// Type D needs only digits and exactly the configured length; type T needs at most that
        /// length. Any other type needs only a non-empty value. Example with length 5: type D
        /// rejects "1234", and type T rejects "abcdef" but accepts "abc".
        /// </summary>
        private Tuple<Boolean, string> ValidateProperty(DalsalorSupportProperty supportProperty, String value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return new Tuple<bool, string>(false, "PropertyValue is required");
            }

            if (String.Compare(supportProperty.PropertyType, "D", ignoreCase: true) == 0)
            {
                var result = ValidateDigit(value);
                if (!result.Item1)
                    return result;
                
                if(value.Length != supportProperty.PropertyLength)
                {
                    return new Tuple<bool, string>(false, $"PropertyValue must be {supportProperty.PropertyLength} characters");  
                }
            }

            if(String.Compare(supportProperty.PropertyType, "T", ignoreCase: true) == 0)
            {
                if(value.Length > supportProperty.PropertyLength)
                {
                    return new Tuple<bool, string>(false, $"PropertyValue cannot exceed {supportProperty.PropertyLength} characters");  
                }
            }

            return new Tuple<bool, string>(true, null);
        }

        /// <summary>
        /// Does nothing when no rows are staged. Each staged row becomes one stored-procedure call
        /// on a single connection, in the grid's row order.
        /// </summary>
        protected void UpdatePropertiesButton_Click(object sender, EventArgs e)
        {
            var gridSource = Session["WeltaZo.ManagementConsole.DalsalorSupportGridSource"] as DataTable;
            if (gridSource != null && gridSource.Rows.Count > 0)
            {
                try
                {
                    using (var conn = new System.Data.OleDb.OleDbConnection(DataSources.WeltaZo))
                    {
                        conn.Open();
                        var rows = gridSource.Select();
                        foreach (var row in rows)
                        {
                            using (var cmd = new System.Data.OleDb.OleDbCommand("pelreto_SetDalsalorMailboxShipperProperty", conn))
                            {
                                // Stored-procedure parameters are also bound by position under
                                // OleDb, so shipper number, name and value must stay in this
                                // order.
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.Parameters.AddWithValue("@shipperNumber", this.accountProperties.ShipperNumber);
                                cmd.Parameters.AddWithValue("@propName", row["PropertyName"].ToString());
                                cmd.Parameters.AddWithValue("@propValue", row["PropertyValue"].ToString());

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }

                    // The success script is registered only after every row was written without an
                    // exception.
                    ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:DisplayPropertiesUpdateSuccess(); ", true);
                }
                catch (Exception ex)
                {
                    // On a write failure the session table is kept and the method returns before
                    // the account refresh, so pressing the button again sends every staged row
                    // again.
                    var logger = new SimpleLogging();
                    logger.Log(ex);
                    this.PropertyValidator.Text = "Failed to set properties.";
                    return;
                }

                // Staged rows are cleared only after all writes succeeded; BindGrid then binds an
                // empty grid.
                Session.Remove("WeltaZo.ManagementConsole.DalsalorSupportGridSource");
                BindGrid();

                try
                {
                    // Tells the service to reload the account, then reloads the SurePost and Umi
                    // labels. The Cn22 labels and the test-mode flag keep the values Page_Load
                    // read. The response is not checked, and only an exception shows the refresh
                    // failure.
                    ServiceHelper.ProcessMessage("DALSALOR", account.AccountName, account.AccountNumber, account.SiteName, "RefreshAccount", "", "DalsalorPropertiesSupport");

                    RebindSurePostSequenceFields();
                    RebindUmiSequenceFields();
                }
                catch (Exception ex)
                {
                    var logger = new SimpleLogging();
                    logger.Log(ex);
                    this.PropertyValidator.Text = "Failed to refresh the account.";
                    return;
                }
            }
        }

        /// <summary>
        /// Fetches the SurePost history with the current row limit and binds it; called on first
        /// load, after a SurePost refresh and when the row limit changes.
        /// </summary>
        protected void BindSurePostRefreshHistoryGrid()
        {
            this.SurePostRefreshHistoryGrid.DataSource = GetSurePostRefreshHistoryData();
            this.SurePostRefreshHistoryGrid.DataBind();
        }

        /// <summary>
        /// Same as the SurePost binding, for the Umi history grid.
        /// </summary>
        protected void BindUmiRefreshHistoryGrid()
        {
            this.UmiRefreshHistoryGrid.DataSource = GetUmiRefreshHistoryData();
            this.UmiRefreshHistoryGrid.DataBind();
        }

        /// <summary>
        /// An empty selection falls back to MAX_SEQUENCE_HISTORY; otherwise the value is parsed, so
        /// "50" asks for 50 rows.
        /// </summary>
        protected DataTable GetSurePostRefreshHistoryData()
        {
            if (!String.IsNullOrEmpty(RefreshHistoryRows.SelectedValue))
            {
                var max = int.Parse(RefreshHistoryRows.SelectedValue);
                return this.GetSurePostRefreshHistoryData(max);
            }
            else
            {
                return this.GetSurePostRefreshHistoryData(MAX_SEQUENCE_HISTORY);
            }
        }

        /// <summary>
        /// Returns the newest SequenceRefresh admin-history entries for the request's account
        /// number, at most max rows.
        /// </summary>
        protected DataTable GetSurePostRefreshHistoryData(int max)
        {
            var siteName = Request.Params["SiteName"].ToString();
            var accountNumber = Request.Params["AccountNumber"].ToString();

            // Rows are numbered newest first, joined to the site account through ObjectID and
            // filtered by account number, then kept from 1 to max. Style 120 formats the date as
            // yyyy-mm-dd hh:mi:ss. Activated is shown as Requested and Changed as Complete, and
            // other event types pass through.
            var sql = @"select 
	convert(varchar,v.[DateTime],120) as Modified,
	v.ObjectType, 
	v.ObjectName, 
	case v.EventType when 'Activated' then 'Requested' when 'Changed' then 'Complete' else v.EventType end as EventType, 
	v.ObjectID as Ref1, 
	v.UserName as Ref2, 
	v.SiteName as Ref3
from 
(
	select 
		ROW_NUMBER() OVER(ORDER BY t1.[DateTime] desc) AS RowNum,
		t1.[DateTime],
		ObjectType,
		ObjectName,
		EventType,
		ObjectID,
		UserName,
		SiteName
	from 
		rstAdminHistory t1
		inner join rstSiteAccounts t2 on 
			t1.ObjectID = t2.SiteAccountID and 
			t1.ObjectName = 'SequenceRefresh' and 
			t2.AccountNumber = ?
) v
where 
	v.RowNum between 1 and ?
;
";

            using (var connection = new System.Data.OleDb.OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();
                using (var command = new System.Data.OleDb.OleDbCommand(sql, connection))
                {
                    // The account number fills the first ? and the row limit the second, matching
                    // their order in the SQL.
                    command.Parameters.AddWithValue("@accountNumber", accountNumber);
                    command.Parameters.AddWithValue("@maxRows", max);
                    var data = new DataTable();
                    using (var adapter = new System.Data.OleDb.OleDbDataAdapter(command))
                    {
                        adapter.Fill(data);
                    }
                    return data;
                }
            }
        }

        /// <summary>
        /// Same fallback rule as the SurePost version, for the Umi history.
        /// </summary>
        protected DataTable GetUmiRefreshHistoryData()
        {
            if (!String.IsNullOrEmpty(RefreshHistoryRows.SelectedValue))
            {
                var max = int.Parse(RefreshHistoryRows.SelectedValue);
                return this.GetUmiRefreshHistoryData(max);
            }
            else
            {
                return this.GetUmiRefreshHistoryData(MAX_SEQUENCE_HISTORY);
            }
        }

        /// <summary>
        /// Same query shape as the SurePost history, but for MiSequenceRefresh entries, with the
        /// same parameter order.
        /// </summary>
        protected DataTable GetUmiRefreshHistoryData(int max)
        {
            var siteName = Request.Params["SiteName"].ToString();
            var accountNumber = Request.Params["AccountNumber"].ToString();

            var sql = @"select 
	convert(varchar,v.[DateTime],120) as Modified,
	v.ObjectType, 
	v.ObjectName, 
	case v.EventType when 'Activated' then 'Requested' when 'Changed' then 'Complete' else v.EventType end as EventType, 
	v.ObjectID as Ref1, 
	v.UserName as Ref2, 
	v.SiteName as Ref3
from 
(
	select 
		ROW_NUMBER() OVER(ORDER BY t1.[DateTime] desc) AS RowNum,
		t1.[DateTime],
		ObjectType,
		ObjectName,
		EventType,
		ObjectID,
		UserName,
		SiteName
	from 
		rstAdminHistory t1
		inner join rstSiteAccounts t2 on 
			t1.ObjectID = t2.SiteAccountID and 
			t1.ObjectName = 'MiSequenceRefresh' and 
			t2.AccountNumber = ?
) v
where 
	v.RowNum between 1 and ?
;";

            using (var connection = new System.Data.OleDb.OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();
                using (var command = new System.Data.OleDb.OleDbCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@accountNumber", accountNumber);
                    command.Parameters.AddWithValue("@maxRows", max);
                    var data = new DataTable();
                    using (var adapter = new System.Data.OleDb.OleDbDataAdapter(command))
                    {
                        adapter.Fill(data);
                    }
                    return data;
                }
            }
        }

        /// <summary>
        /// Goes back to the account detail view with the label values in the query string;
        /// Response.Redirect ends the current response.
        /// </summary>
        protected void AccountButton_Click(object sender, EventArgs e)
        {
            this.Response.Redirect($"~/Views/AccountDetailView.aspx?AccountNumber={this.AccountNumber.Text}&SiteName={this.SiteName.Text}");
        }

        /// <summary>
        /// Asks the service for a SurePost sequence refresh. On success it shows a client message,
        /// rebinds the history grid and reloads the SurePost labels. A null response, a false
        /// Result or an exception each put their message on TransactionResult.
        /// </summary>
        protected void SurePostRefreshButton_Click(object sender, EventArgs e)
        {
            try
            {
                var response = ServiceHelper.ProcessMessage("DALSALOR", AccountName.Text, AccountNumber.Text, SiteName.Text, "Send", "Send Sequence refresh", "Type=SurePostSequenceRefresh");
                if (response == null)
                {
                    this.TransactionResult.Text = @" Transaction failed. No response from service.";
                    this.TransactionResult.IsValid = false;
                    return;
                }

                if (!response.Result)
                {
                    this.TransactionResult.Text = @" Transaction failed. Unable to process message.";
                    this.TransactionResult.IsValid = false;
                    return;
                }

                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:DisplaySurePostSequenceSuccess(); ", true);
                BindSurePostRefreshHistoryGrid();
                this.RebindSurePostSequenceFields();
            }
            catch (Exception exception)
            {
                var logger = new SimpleLogging();
                logger.Log(exception);
                this.TransactionResult.Text = @" Transaction failed. Unable to process message.";
                this.TransactionResult.IsValid = false;
            }
        }

        /// <summary>
        /// Same flow as the SurePost refresh for the Umi sequence, with errors on
        /// TransactionResultUmi and the Umi grid and labels refreshed.
        /// </summary>
        protected void UmiRefreshButton_Click(object sender, EventArgs e)
        {
            try
            {
                var response = ServiceHelper.ProcessMessage("DALSALOR", AccountName.Text, AccountNumber.Text, SiteName.Text, "Send", "Send Sequence refresh", "Type=UmiSequenceRefresh");
                if (response == null)
                {
                    this.TransactionResultUmi.Text = @" Transaction failed. No response from service.";
                    this.TransactionResultUmi.IsValid = false;
                    return;
                }

                if (!response.Result)
                {
                    this.TransactionResultUmi.Text = @" Transaction failed. Unable to process message.";
                    this.TransactionResultUmi.IsValid = false;
                    return;
                }

                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:DisplayUmiSequenceSuccess(); ", true);
                BindUmiRefreshHistoryGrid();
                this.RebindUmiSequenceFields();
            }
            catch (Exception exception)
            {
                var logger = new SimpleLogging();
                logger.Log(exception);
                this.TransactionResultUmi.Text = @" Transaction failed. Unable to process message.";
                this.TransactionResultUmi.IsValid = false;
            }
        }

        /// <summary>
        /// Same flow for the Cn22 sequence, with errors on TransactionResultCn22. Cn22 has no
        /// history grid, so only its labels are reloaded.
        /// </summary>
        protected void Cn22RefreshButton_Click(object sender, EventArgs e)
        {
            try
            {
                var response = ServiceHelper.ProcessMessage("DALSALOR", AccountName.Text, AccountNumber.Text, SiteName.Text, "Send", "Send Sequence refresh", "Type=Cn22SequenceRefresh");
                if (response == null)
                {
                    this.TransactionResultCn22.Text = @" Transaction failed. No response from service.";
                    this.TransactionResultCn22.IsValid = false;
                    return;
                }

                if (!response.Result)
                {
                    this.TransactionResultCn22.Text = @" Transaction failed. Unable to process message.";
                    this.TransactionResultCn22.IsValid = false;
                    return;
                }

                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:DisplayCn22SequenceSuccess(); ", true);
                this.RebindCn22SequenceFields();
            }
            catch (Exception exception)
            {
                var logger = new SimpleLogging();
                logger.Log(exception);
                this.TransactionResultCn22.Text = @" Transaction failed. Unable to process message.";
                this.TransactionResultCn22.IsValid = false;
            }
        }

        /// <summary>
        /// Sends ReloadDasIndex to the service, with errors on TransactionResultDas. On success it
        /// shows its client message and reloads the Cn22 labels.
        /// </summary>
        protected void DalsalorDasIndexRefreshButton_Click(object sender, EventArgs e)
        {
            try
            {
                var response = ServiceHelper.ProcessMessage("DALSALOR", AccountName.Text, AccountNumber.Text, SiteName.Text, "Send", "Send DAS Index rebuild", "Type=ReloadDasIndex");
                if (response == null)
                {
                    this.TransactionResultDas.Text = @" Transaction failed. No response from service.";
                    this.TransactionResultDas.IsValid = false;
                    return;
                }

                if (!response.Result)
                {
                    this.TransactionResultDas.Text = @" Transaction failed. Unable to process message.";
                    this.TransactionResultDas.IsValid = false;
                    return;
                }

                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:DisplayDalsalorDasIndexSuccess(); ", true);
                this.RebindCn22SequenceFields();
            }
            catch (Exception exception)
            {
                var logger = new SimpleLogging();
                logger.Log(exception);
                this.TransactionResultDas.Text = @" Transaction failed. Unable to process message.";
                this.TransactionResultDas.IsValid = false;
            }
        }

        /// <summary>
        /// Rebinds both history grids with the newly selected row limit; the staged task grid and
        /// the labels are unaffected.
        /// </summary>
        protected void RefreshHistoryRows_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindSurePostRefreshHistoryGrid();
            this.BindUmiRefreshHistoryGrid();
        }
    }
}

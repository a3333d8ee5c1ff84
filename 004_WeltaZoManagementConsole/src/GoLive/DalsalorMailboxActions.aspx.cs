/*
 * Shows the carrier mailbox system properties and offers commands against the master carrier
 * account. SystemVersionInfo holds six property values and returns "N/A" for any that is null or
 * empty. Each load reads every property with its own query over one shared connection and then
 * fills the text boxes. The reset and send commands go through ServiceHelper for the first account
 * whose status is Master and reload the properties afterwards. The export commands redirect to
 * handlers.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.ManagementConsole.Components;
using System;
using System.Data.OleDb;
using System.Linq;
using System.Web;

namespace WeltaZo.ManagementConsole.GoLive
{
	public class SystemVersionInfo
	{
		private const string NOT_AVAILABLE = "N/A";

		private string mailboxIdField;
		public string MailboxId{
			get
			{
				// Every getter substitutes N/A, so an empty stored value and a missing row look
				// the same to callers. The setters store the raw value.
				if (string.IsNullOrEmpty(this.mailboxIdField))
					return NOT_AVAILABLE;
				return this.mailboxIdField;
			}
			set{
				this.mailboxIdField = value;
			}
		}

		private string mailboxPwdField;
		public string MailboxPwd{
			get
			{
				if (string.IsNullOrEmpty(this.mailboxPwdField))
					return NOT_AVAILABLE;
				return this.mailboxPwdField;
			}
			set{
				this.mailboxPwdField = value;
			}
		}

		private string systemVendorField;
		public string SystemVendor{
			get
			{
				if (string.IsNullOrEmpty(this.systemVendorField))
					return NOT_AVAILABLE;
				return this.systemVendorField;
			}
			set{
				this.systemVendorField = value;
			}
		}

		private string systemModelField;
		public string SystemModel{
			get
			{
				if (string.IsNullOrEmpty(this.systemModelField))
					return NOT_AVAILABLE;
				return this.systemModelField;
			}
			set{
				this.systemModelField = value;
			}
		}

		private string shippingSoftwareVersionField;
		public string ShippingSoftwareVersion{
			get
			{
				if (string.IsNullOrEmpty(this.shippingSoftwareVersionField))
					return NOT_AVAILABLE;
				return this.shippingSoftwareVersionField;
			}
			set{
				this.shippingSoftwareVersionField = value;
			}
		}

		private string commSoftwareVersionField;
		public string CommSoftwareVersion{
			get
			{
				if (string.IsNullOrEmpty(this.commSoftwareVersionField))
					return NOT_AVAILABLE;
				return this.commSoftwareVersionField;
			}
			set{
				this.commSoftwareVersionField = value;
			}
		}
	}

	public partial class DalsalorMailboxActions : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e){
			// Page_Load also runs on postbacks, so a command handler's later SetupMailboxInfo call
			// reads the table a second time in the same request.
			Response.Cache.SetCacheability(HttpCacheability.NoCache);
			this.SetupMailboxInfo();
			this.SetTermsAndConditionsLink();
		}
		
		protected void SetTermsAndConditionsLink()
		{
			this.termsDocLink.NavigateUrl = "https://www.dalsalor.com/us/en/help-center/legal-terms-conditions/tariff.page";
			this.termsDocLink.Enabled = true;
		}

		protected void SetupMailboxInfo()
		{
			var mailboxInfo = QuerySystemVersionInfo();
			this.MailboxID.Text = mailboxInfo.MailboxId;
			this.MailboxPassword.Text = mailboxInfo.MailboxPwd;
			this.systemVendor.Text = mailboxInfo.SystemVendor;
			this.systemModel.Text = mailboxInfo.SystemModel;
			this.shippingSoftwareVersion.Text = mailboxInfo.ShippingSoftwareVersion;
			this.commSoftwareVersion.Text = mailboxInfo.CommSoftwareVersion;
		}

		protected SystemVersionInfo QuerySystemVersionInfo()
		{
			var info = new SystemVersionInfo();
			// Each query takes one PROP_VALUE for a property name. With no matching row
			// ExecuteScalar gives null, shown as N/A. With duplicate names, top 1 without ORDER BY
			// takes whichever row the database returns first.
			using (var cn = new OleDbConnection(DataSources.WeltaZo))
			{
				cn.Open();
				using (var cmd = new OleDbCommand("select top 1 PROP_VALUE from DALSALOR_MAILBOX_SYSTEM where PROP_NAME = 'mailboxID'", cn))
				{
					info.MailboxId = ScalarResultStringValue(cmd.ExecuteScalar());
				}
				using (var cmd = new OleDbCommand("select top 1 PROP_VALUE from DALSALOR_MAILBOX_SYSTEM where PROP_NAME = 'mailboxPassword'", cn))
				{
					info.MailboxPwd = ScalarResultStringValue(cmd.ExecuteScalar());
                }
                using (var cmd = new OleDbCommand("select top 1 PROP_VALUE from DALSALOR_MAILBOX_SYSTEM where PROP_NAME = 'systemVendor'", cn))
                {
                    info.SystemVendor = ScalarResultStringValue(cmd.ExecuteScalar());
                }
                using (var cmd = new OleDbCommand("select top 1 PROP_VALUE from DALSALOR_MAILBOX_SYSTEM where PROP_NAME = 'systemModel'", cn))
                {
                    info.SystemModel = ScalarResultStringValue(cmd.ExecuteScalar());
                }
                using (var cmd = new OleDbCommand("select top 1 PROP_VALUE from DALSALOR_MAILBOX_SYSTEM where PROP_NAME = 'shippingSoftwareVersion'", cn))
                {
                    info.ShippingSoftwareVersion = ScalarResultStringValue(cmd.ExecuteScalar());
                }
                using (var cmd = new OleDbCommand("select top 1 PROP_VALUE from DALSALOR_MAILBOX_SYSTEM where PROP_NAME = 'commSoftwareVersion'", cn))
				{
					info.CommSoftwareVersion = ScalarResultStringValue(cmd.ExecuteScalar());
				}
			}
			return info;
		}

		/// <summary>
		/// Maps both DBNull (a NULL column) and null (no row) to null, so SystemVersionInfo
		/// displays N/A for either.
		/// </summary>
		protected string ScalarResultStringValue(object value)
		{
			if (value == DBNull.Value)
				return null;
			if (value == null)
				return null;
			return value.ToString();
		}

		protected void resetCommissionCommand_Click(object sender, EventArgs e)
		{
			// Takes the first account whose status is Master. If there is none, the click does
			// nothing and shows no message.
			var masterAccount = ServiceHelper.GetCarrierAccounts("DALSALOR").FirstOrDefault(a => ( (a.AccountProperties.Item as DalsalorAccountProperties).CommissionStatus == "Master"));
			if (masterAccount != null)
			{
				try
				{
					ServiceHelper.ResetAccount("DALSALOR", masterAccount.AccountName, masterAccount.AccountNumber, masterAccount.SiteName);
					// The properties are reloaded after the reset so the form shows the table's
					// current values. The script then calls the client function
					// DisplayCommissionSuccess.
					this.SetupMailboxInfo();
					ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:DisplayCommissionSuccess(); ", true);
				}
				catch (Exception ex)
				{
					// The full exception is logged, and the user sees a fixed message.
					var logger = new Integration.Resources.Logging.SimpleLogging();
					logger.Log(ex);
					this.TransactionResult.Text = "Transaction failed. Unable to process message.";
				}
			}
		}

		protected void sendVersionCommand_Click(object sender, EventArgs e)
		{
			var masterAccount = ServiceHelper.GetCarrierAccounts("DALSALOR").FirstOrDefault(a => ( (a.AccountProperties.Item as DalsalorAccountProperties).CommissionStatus == "Master"));
			if (masterAccount != null)
			{
				try
				{
					// Sends a SoftwareUpgrade-type message for the master account. A null response
					// and a false Result give different messages, and the properties are reloaded
					// whenever no exception is thrown.
					var response = ServiceHelper.ProcessMessage("DALSALOR", masterAccount.AccountName, masterAccount.AccountNumber, masterAccount.SiteName, "Send", "Send Software Version", "Type=SoftwareUpgrade");
					if (response == null) {
						this.TransactionResult.Text = "Transaction failed. No response from service.";
					} 
                    else if (response.Result == false)
                    {
                        this.TransactionResult.Text = "Transaction failed. Unable to process message.";
                    }
                    else
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:DisplaySendVersionSuccess(); ", true);
                        
                    }
					this.SetupMailboxInfo();
                    
                }
                catch (Exception ex)
				{
					var logger = new Integration.Resources.Logging.SimpleLogging();
					logger.Log(ex);
					this.TransactionResult.Text = "Transaction failed. Unable to process message.";
				}
			}
		}

		protected void exportVersionCommand_Click(object sender, EventArgs e)
		{
			// Response.Redirect ends the response here, and the export itself is produced by the
			// handler.
			Response.Redirect("~/GoLive/DalsalorVersionExport.ashx");
		}

		protected void exportLwsSeqCommand_Click(object sender, EventArgs e)
		{
			Response.Redirect("~/GoLive/DalsalorLwsSeqNumExport.ashx");
		}
	}
}

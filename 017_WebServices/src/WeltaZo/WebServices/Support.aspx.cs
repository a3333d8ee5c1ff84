/*
 * Shows the product name and code, lets an operator view and change appSettings in the
 * application's web.config, and stamps a reset marker file. On the first request Page_Load copies
 * each setting into its dropdown. Each button handler URL-encodes its dropdown's value and skips
 * it if it equals the current setting ignoring case or fails that handler's type check; otherwise
 * it writes the value back to web.config. Every handler swallows all exceptions, so a failure
 * shows no message and changes nothing visible.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

using WeltaZo.Integration;
using WeltaZo.Integration.Resources;
using Helpers = WeltaZo.ManagementConsole.Components.FormHelper;

namespace WeltaZo.WebServices
{
	public partial class Support : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			try
			{
				// Page_Load runs before click handlers, so loading only on the first request keeps
				// the operator's choice in view state for the handler to read; reloading on
				// postback would overwrite it with the saved setting.
				if (!this.Page.IsPostBack)
				{
					string productName = WeltaZoConfig.GetProductName();
					string productCode = WeltaZoConfig.GetProductCode(productName);

					this.ProductName.Text = productName;
					this.ProductVersion.Text = productCode;

					// Setting SelectedValue to a value that matches no item throws. Because one
					// try covers every assignment, the first such setting leaves that dropdown and
					// all later ones at their markup defaults.
					this.ddlFwsKeyVersion.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["FwsKeyVersion"];

					this.ddlFsmsLabelRetryAttempts.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["FsmsLabelRetryAttempts"];
					this.ddlFsmsLabelRetryAttemptUnit.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["FsmsLabelRetryAttemptUnit"];

					this.ddlDalsalorCommonZonesEnabled.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["DalsalorCommonZonesEnabled"];
					this.ddlDalsalorCommonZonesMaxSites.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["DalsalorCommonZonesMaxSites"];

					this.ddlDalsalorFmdLoadMode.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["DalsalorFmdLoadMode"];

					this.ddlDalsalorPssLoadMode.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["DalsalorPssLoadMode"];
					this.ddlDalsalorPssLoadUseTruncate.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["DalsalorPssLoadUseTruncate"];

					this.ddlLsoSequenceMode.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["LsoSequenceMode"];

					// The isolation level dropdowns use the keys SaveShipResultsPackage and
					// SaveShipResultsShipment, and their click handlers write to those same keys.
					this.ddlPackageIsolationLevel.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["SaveShipResultsPackage"];
					this.ddlShipmentIsolationLevel.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["SaveShipResultsShipment"];

					this.ddlSvcPntMgrDefaultConnectionLimit.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["SvcPntMgrDefaultConnectionLimit"];

					this.ddlPwtTimeTakenLogThreshold.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["PwtTimeTakenLogThreshold"];
					this.ddlFwsTimeTakenLogThreshold.SelectedValue = System.Configuration.ConfigurationManager.AppSettings["FwsTimeTakenLogThreshold"];
				}
			}
			catch
			{
				// no op.
			}
		}

		/// <summary>
		/// Writes the current local time to bin\reset.dep under the application's base directory,
		/// replacing what the file held, then appends the same stamp to Log\reset.dep.log.
		/// </summary>
		protected void ResetDataCache_Click(object sender, EventArgs e)
		{
			try
			{
				// The format produces 8 date digits, a space and 12 time characters, 21 characters
				// in all. Log entries are appended with no separator, so each 21-character block
				// in the log is one reset.
				string text = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
				// If this write fails, the catch also skips the log step, so the log records only
				// stamps that reached reset.dep.
				File.WriteAllText(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin\\reset.dep"))).FullName, text);

				FileInfo logInfo = new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\reset.dep.log")));
				// AppendAllText creates a missing file but not a missing folder, so the Log
				// directory is created first.
				if (!logInfo.Directory.Exists)
				{
					Directory.CreateDirectory(logInfo.Directory.FullName);
				}
				File.AppendAllText(logInfo.FullName, text);
			}
			catch
			{
				// no op.
			}
		}

		/// <summary>
		/// Saves only when the value differs from the current one ignoring case and parses as a
		/// Boolean, so replacing "true" with "True" writes nothing.
		/// </summary>
		protected void DalsalorCommonZonesEnabled_Click(object sender, EventArgs e)
		{
			try
			{
				// AntiXssEncoder.UrlEncode leaves letters, digits and - . _ ~ as they are, so
				// plain values are stored exactly as the dropdown item; other characters are
				// stored percent-encoded, for example a space as %20.
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlDalsalorCommonZonesEnabled.SelectedValue);
				// A key absent from appSettings reads as null, which compares unequal to any
				// value. The write then indexes a missing setting, gets null and throws into the
				// silent catch, so only keys already defined in web.config can be changed.
				if ((string.Compare(System.Configuration.ConfigurationManager.AppSettings["DalsalorCommonZonesEnabled"], value, true) != 0)
					&& (Boolean.TryParse(value, out bool bool_value)))
				{
					// OpenWebConfiguration("~") opens the application's root web.config for
					// editing, separate from the read-only AppSettings view used in the
					// comparison.
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["DalsalorCommonZonesEnabled"].Value = value;
					// Minimal mode writes only the changed properties. Saving web.config makes
					// ASP.NET restart the application, and after that AppSettings and Page_Load
					// show the new value.
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		/// <summary>
		/// Same flow, but the value must parse as an Int32: "10" is saved, while "10.5" or an empty
		/// value is not.
		/// </summary>
		protected void DalsalorCommonZonesMaxSites_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlDalsalorCommonZonesMaxSites.SelectedValue);
				if ((string.Compare(System.Configuration.ConfigurationManager.AppSettings["DalsalorCommonZonesMaxSites"], value, true) != 0)
					&& (Int32.TryParse(value, out int number_value)))
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["DalsalorCommonZonesMaxSites"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		/// <summary>
		/// No type check is made here; any value that differs from the current one, ignoring case,
		/// is written.
		/// </summary>
		protected void DalsalorFmdLoadMode_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlDalsalorFmdLoadMode.SelectedValue);
				if (string.Compare(System.Configuration.ConfigurationManager.AppSettings["DalsalorFmdLoadMode"], value, true) != 0)
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["DalsalorFmdLoadMode"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		protected void DalsalorPssLoadMode_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlDalsalorPssLoadMode.SelectedValue);
				if (string.Compare(System.Configuration.ConfigurationManager.AppSettings["DalsalorPssLoadMode"], value, true) != 0)
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["DalsalorPssLoadMode"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		/// <summary>
		/// Unlike the common zones flag, nothing is parsed; only the case-insensitive change test
		/// guards the write.
		/// </summary>
		protected void DalsalorPssLoadUseTruncate_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlDalsalorPssLoadUseTruncate.SelectedValue);
				if (string.Compare(System.Configuration.ConfigurationManager.AppSettings["DalsalorPssLoadUseTruncate"], value, true) != 0)
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["DalsalorPssLoadUseTruncate"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		/// <summary>
		/// Saved with the change test only, with no format check.
		/// </summary>
		protected void SetFwsKeyVersion_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlFwsKeyVersion.SelectedValue);
				if (string.Compare(System.Configuration.ConfigurationManager.AppSettings["FwsKeyVersion"], value, true) != 0)
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["FwsKeyVersion"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		/// <summary>
		/// Requires an Int32; a negative value such as -1 passes both the encoding unchanged and
		/// the parse, and is saved.
		/// </summary>
		protected void SetFsmsLabelRetryAttempts_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlFsmsLabelRetryAttempts.SelectedValue);
				if ((string.Compare(System.Configuration.ConfigurationManager.AppSettings["FsmsLabelRetryAttempts"], value, true) != 0)
					&& (Int32.TryParse(value, out int number_value)))
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["FsmsLabelRetryAttempts"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		/// <summary>
		/// Requires a Double, so a fractional value such as 0.5 is accepted. Parsing uses the
		/// current culture, but the text saved is the encoded dropdown value, not the parsed
		/// number.
		/// </summary>
		protected void SetFsmsLabelRetryAttemptUnit_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlFsmsLabelRetryAttemptUnit.SelectedValue);
				if ((string.Compare(System.Configuration.ConfigurationManager.AppSettings["FsmsLabelRetryAttemptUnit"], value, true) != 0)
					&& (Double.TryParse(value, out double number_value)))
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["FsmsLabelRetryAttemptUnit"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		protected void SetLsoSequenceMode_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlLsoSequenceMode.SelectedValue);
				if (string.Compare(System.Configuration.ConfigurationManager.AppSettings["LsoSequenceMode"], value, true) != 0)
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["LsoSequenceMode"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		protected void SetSaveShipResultsPackage_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlPackageIsolationLevel.SelectedValue);
				// Enum.IsDefined with a string matches System.Data.IsolationLevel member names
				// exactly and case-sensitively, so ReadCommitted passes while readcommitted or a
				// numeric string does not.
				if (Enum.IsDefined(typeof(IsolationLevel), value)
					&& (string.Compare(System.Configuration.ConfigurationManager.AppSettings["SaveShipResultsPackage"], value, true) != 0))
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["SaveShipResultsPackage"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		/// <summary>
		/// The shipment counterpart, with the same IsolationLevel name check, saved under
		/// SaveShipResultsShipment.
		/// </summary>
		protected void SetSaveShipResultsShipment_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlShipmentIsolationLevel.SelectedValue);
				if (Enum.IsDefined(typeof(IsolationLevel), value)
					&& (string.Compare(System.Configuration.ConfigurationManager.AppSettings["SaveShipResultsShipment"], value, true) != 0))
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["SaveShipResultsShipment"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		protected void SetSvcPntMgrDefaultConnectionLimit_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlSvcPntMgrDefaultConnectionLimit.SelectedValue);
				// Accepts any value for which Helpers.GetOptionalNumber returns non-null, or MAX
				// in any letter case, such as max. Any other value ends the handler without a
				// write.
				if ((Helpers.GetOptionalNumber(value) != null)
					|| (string.Compare(value, "MAX", true) == 0))
				{
					if (string.Compare(System.Configuration.ConfigurationManager.AppSettings["SvcPntMgrDefaultConnectionLimit"], value, true) != 0)
					{
						System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

						config.AppSettings.Settings["SvcPntMgrDefaultConnectionLimit"].Value = value;
						config.Save(ConfigurationSaveMode.Minimal);
					}
				}
			}
			catch
			{
				// no op.
			}
		}

		/// <summary>
		/// Only values that Helpers.GetOptionalNumber accepts are saved; unlike the connection
		/// limit, MAX is not allowed here.
		/// </summary>
		protected void SetFwsTimeTakenLogThreshold_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlFwsTimeTakenLogThreshold.SelectedValue);
				if ((Helpers.GetOptionalNumber(value) != null)
					&& (string.Compare(System.Configuration.ConfigurationManager.AppSettings["FwsTimeTakenLogThreshold"], value, true) != 0))
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["FwsTimeTakenLogThreshold"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}

		/// <summary>
		/// Same rule as the Fws threshold, applied to the PwtTimeTakenLogThreshold key.
		/// </summary>
		protected void SetPwtTimeTakenLogThreshold_Click(object sender, EventArgs e)
		{
			try
			{
				string value = System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.ddlPwtTimeTakenLogThreshold.SelectedValue);
				if ((Helpers.GetOptionalNumber(value) != null)
					&& (string.Compare(System.Configuration.ConfigurationManager.AppSettings["PwtTimeTakenLogThreshold"], value, true) != 0))
				{
					System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

					config.AppSettings.Settings["PwtTimeTakenLogThreshold"].Value = value;
					config.Save(ConfigurationSaveMode.Minimal);
				}
			}
			catch
			{
				// no op.
			}
		}
	}
}

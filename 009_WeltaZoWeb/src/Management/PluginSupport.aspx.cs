/*
 * Shows the installed plugins grouped by type and imports new plugin files. On first load the page
 * fills the type dropdown and builds the plugin list as raw HTML in the pluginList element, one
 * block per type that has plugins. Each plugin row carries an export link to PluginSupportHandler.
 * The import button checks the uploaded bytes against the chosen type through PluginFinder, adds
 * the file and writes a row to PLUGIN_CHANGE_LOG. It then rebuilds the list and reports the result
 * by registering a client script call.
 */
namespace WeltaZo.Web.Management
{
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Linq;
    using System.Web.Helpers;
    using System.Web.UI;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Plugins;
    using WeltaZo.Web.Components;
    using WeltaZo.Web.Support;
    using WeltaZo.Web.Support.FeatureDetail;
    using AntiXss = System.Web.Security.AntiXss;

    public partial class PluginSupport : PluginSupportBasePage
    {
        #region Methods: Protected
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both steps run only on the first request; after that, the list is rebuilt only by a
            // successful import.
            if (!this.Page.IsPostBack)
            {
                this.InitPluginTypeOptions();
                this.InitializePluginsList();
            }
        }
        #endregion

        #region Methods: Private
        private void InitPluginTypeOptions()
        {
            // The import reads SelectedItem.Text and passes it to PluginFinder as the plugin type,
            // so these texts are the type names it receives. Apart from the placeholder, they
            // match the group labels given to SetPlugins.
            string[] options = new string[]
            {
                "-- Select --", "Shipments", "Report", "Close", "Label", "Shipment History",
                "Shipment Recorder", "Daily Pickup", "Package Contents", "Special Service",
                "Login", "External Rate"
            };
            this.PluginTypeOption.DataSource = options;
            this.PluginTypeOption.DataBind();
        }

        private void InitializePluginsList()
        {
            // SetPlugins only appends, so the list is cleared first; without this, a rebuild after
            // an import would show every plugin twice.
            this.pluginList.InnerHtml = string.Empty;
            List<PluginMetaData> files = PluginInspector.GetAllPlugins<IShipmentsPlugin2>();

            // The newer shipments interface takes precedence. The older one is searched only when
            // the newer search returns null or nothing.
            if (files == null || files.Count == 0)
            {
                files = PluginInspector.GetAllPlugins<IShipmentsPlugin>();
            }

            List<PluginMetaData> closeFiles = PluginInspector.GetAllPlugins<IClosePlugin>();
            List<PluginMetaData> labelFiles = PluginInspector.GetAllPlugins<ILabelPlugin>();
            List<PluginMetaData> loginFiles = PluginInspector.GetAllPlugins<ILoginPlugin>();
            List<PluginMetaData> specialServiceFiles = PluginInspector.GetAllPlugins<ISpecialServicePlugin>();
            List<PluginMetaData> reportFiles = PluginInspector.GetAllPlugins<IReportPlugin>();
            List<PluginMetaData> shipmentRecorderFiles = PluginInspector.GetAllPlugins<IShipmentRecorderPlugin>();
            List<PluginMetaData> shipmentHistoryFiles = PluginInspector.GetAllPlugins<IShipmentHistoryPlugin>();
            List<PluginMetaData> dailyPickupFiles = PluginInspector.GetAllPlugins<IDailyPickupPlugin>();
            List<PluginMetaData> packageContentsFiles = PluginInspector.GetAllPlugins<IPackageContentsPlugin>();
            List<PluginMetaData> externalRateFiles = PluginInspector.GetAllPlugins<IExternalRatePlugin>();

            var pluginCount = 0;

            // The order of these calls sets the order of the groups on the page, which differs
            // from the dropdown order. Each call returns its row count, so a total of 0 means
            // nothing was listed.
            pluginCount += this.SetPlugins("Report", reportFiles);
            pluginCount += this.SetPlugins("Shipment History", shipmentHistoryFiles);
            pluginCount += this.SetPlugins("Shipment Recorder", shipmentRecorderFiles);
            pluginCount += this.SetPlugins("Shipments", files);
            pluginCount += this.SetPlugins("Close", closeFiles);
            pluginCount += this.SetPlugins("Label", labelFiles);
            pluginCount += this.SetPlugins("Login", loginFiles);
            pluginCount += this.SetPlugins("Special Service", specialServiceFiles);
            pluginCount += this.SetPlugins("Daily Pickup", dailyPickupFiles);
            pluginCount += this.SetPlugins("Package Contents", packageContentsFiles);
            pluginCount += this.SetPlugins("External Rate", externalRateFiles);

            // If plugin count is 0, there are no plugins.
            if (pluginCount == 0)
            {
                this.pluginList.InnerHtml += "<label>No plugins available.</label>";
            }
        }

        /// <summary>
        /// Appends one group to pluginList and returns its plugin count. The first row opens the
        /// two-column-list wrapper and holds the type label in its left column. Later rows carry
        /// only the right column, and one closing div follows the loop. Example: two report plugins
        /// give an opening wrapper, two rows, one closing div and a return of 2. An empty list
        /// appends nothing and returns 0.
        /// </summary>
        private int SetPlugins(string pluginName, List<PluginMetaData> plugins)
        {
            bool firstRow = true;

            foreach (var plugin in plugins)
            {
                // The link carries a salted hash of the file name rather than the name, so each
                // render gives a different value. PluginSupportHandler finds the file by verifying
                // this hash against each plugin file name.
                string hash = Crypto.HashPassword(plugin.Name);
                string exportUrl = "..\\Management\\PluginSupportHandler.aspx?RequestType=Export&File=" + AntiXss.AntiXssEncoder.UrlEncode(hash);
                this.pluginList.InnerHtml +=
                    firstRow ?
                    $@"<div class=""two-column-list""><div class=""two-column-list__row""><div class=""two-column-list__left-column"">{AntiXss.AntiXssEncoder.HtmlEncode(pluginName, false)}</div><div class=""two-column-list__right-column""><div class=""two-column-list__right-column__title"">{this.FormatPluginName(plugin)}</div><div><span>{AntiXss.AntiXssEncoder.HtmlEncode(plugin.Version, false)}</span><span class=""two-column-list__seperator""></span><span>{AntiXss.AntiXssEncoder.HtmlEncode(plugin.Modified.ToString("M/dd/yyyy"), false)}</span><div class='ExportLinkContainer'><a href='{exportUrl}' title='Export Plugin'><span class='fas fa-download'></span></a></div></div></div></div>" :
                    $@"<div class=""two-column-list__row""><div class=""two-column-list__right-column""><div class=""two-column-list__right-column__title"">{this.FormatPluginName(plugin)}</div><div><span>{AntiXss.AntiXssEncoder.HtmlEncode(plugin.Version, false)}</span><span class=""two-column-list__seperator""></span><span>{AntiXss.AntiXssEncoder.HtmlEncode(plugin.Modified.ToString("M/dd/yyyy"), false)}</span><div class='ExportLinkContainer'><a href='{exportUrl}' title='Export Plugin'><span class='fas fa-download'></span></a></div></div></div></div>";

                firstRow = false;
            }

            // Only a group that emitted rows opened a wrapper, so only such a group closes one.
            if (plugins.Count > 0)
            {
                this.pluginList.InnerHtml += "</div>";
            }

            return plugins.Count;
        }

        /// <summary>
        /// Returns encoded HTML: the first non-blank of OriginalFileName, ProductName and Name.
        /// When that differs from Name, the file name without its extension follows in parentheses.
        /// Example: blank OriginalFileName, ProductName "Rate Tool" and Name "rates.dll" give "Rate
        /// Tool&lt;br /&gt;(rates)".
        /// </summary>
        protected string FormatPluginName(PluginMetaData metaData)
        {
            var primaryName = this.SelectFirst(metaData.OriginalFileName, metaData.ProductName, metaData.Name);
            if (metaData.Name.Equals(primaryName, StringComparison.OrdinalIgnoreCase))
            {
                return AntiXss.AntiXssEncoder.HtmlEncode(primaryName, false);
            }

            return AntiXss.AntiXssEncoder.HtmlEncode(primaryName, false) + "<br />(" + AntiXss.AntiXssEncoder.HtmlEncode(System.IO.Path.GetFileNameWithoutExtension(metaData.Name), false) + ")";
        }

        /// <summary>
        /// Returns the first value that is not null, empty or whitespace. Returns an empty string
        /// when every value is blank or no values were passed.
        /// </summary>
        protected string SelectFirst(params string[] values)
        {
            if (values == null || values.Length == 0)
            {
                return string.Empty;
            }

            return values.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x)) ?? string.Empty;
        }

        protected void RealImportButton_Click(object sender, EventArgs e)
        {
            try
            {
                FeatureNotifier.Notify("pluginSupport");

                var fileName = this.PluginImportControl.FileName;
                var bytes = this.PluginImportControl.FileBytes;
                var pluginType = this.PluginTypeOption.SelectedItem.Text;

                var reason = this.ImportReason.Text.Trim();

                PluginFinder finder = new PluginFinder();
                // A rejected type ends the import before AddNew, so nothing is added or logged;
                // the finally block still clears the reason box.
                if (!finder.IsValidIncomingPluginType(bytes, pluginType))
                {
                    this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "InvalidPluginType", "$(document).ready(function() {InvalidPluginType();});", true);
                    return;
                }

                // AddNew runs before the log insert, so an exception while logging reaches the
                // general handler after the plugin has been added.
                var metaData = finder.AddNew(pluginType, bytes, fileName);
                // Falls back to UNKNOWN when the session holds no user name.
                var userName = this.Session["UserName"] as string ?? "UNKNOWN";

                this.LogPluginImportEvent(pluginType, fileName, userName, reason, metaData.Version, metaData.Modified);
                // Page_Load builds the list only on the first request, so the new plugin appears
                // only through this call.
                this.InitializePluginsList();

                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "ChangeSuccess", "$(document).ready(function() {ChangeSuccessful();});", true);
            }
            catch (InvalidCastException)
            {
                // Ends the import with no client message and no log entry.
                return;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped, logged, and answered with ChangeFailed instead of
                // ChangeSuccessful.
                var log = new TransactionExceptionLogger();
                log.Log(new TransactionException(ex));
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "ChangeFailed", "$(document).ready(function() {ChangeFailed();});", true);
            }
            finally
            {
                // Runs on every outcome, including the early return for an invalid type.
                this.ImportReason.Text = string.Empty;
            }
        }
        #endregion

        #region Methods: Private
        /// <summary>
        /// Inserts one audit row per import. OleDb binds the ? placeholders by position and ignores
        /// parameter names, so the Add calls must stay in column order. ImportDate comes from
        /// getdate() on the database server.
        /// </summary>
        private void LogPluginImportEvent(string pluginType, string fileName, string userName, string reason, string fileVersion, DateTime modifiedDate)
        {
            string query = "insert into PLUGIN_CHANGE_LOG (ImportDate, PluginType, [FileName],UserName,Reason,FileVersion,LastModified) values (getdate(),?,?,?,?,?,?)";
            using (OleDbConnection connection = new OleDbConnection(DataSources.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@PluginType", pluginType);
                    command.Parameters.AddWithValue("@FileName", fileName);
                    command.Parameters.AddWithValue("@UserName", userName);
                    command.Parameters.AddWithValue("@Reason", reason);
                    command.Parameters.AddWithValue("@FileVersion", fileVersion);
                    command.Parameters.Add(new OleDbParameter("@LastModified", System.Data.OleDb.OleDbType.Date) { Value = modifiedDate });
                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}

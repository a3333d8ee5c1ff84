/*
 * Admin page whose button reloads plugins through PluginLoader and reports the outcome to the
 * browser by script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using WeltaZo.Plugins;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Support;

namespace WeltaZo.Web.Management
{
    public partial class PluginReset : PluginSupportBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void ResetPluginsButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The session-state mode reported by AppHelper is passed straight to Reset as its
                // only argument.
                bool usingStateServer = AppHelper.UsingSessionStateServer;

                PluginLoader.Instance.Reset(usingStateServer);

                // Both branches register under the key "ChangeSuccess", and only one runs per
                // click. Once the document is ready, the script calls ChangeSuccessful or
                // ChangeFailed.
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page),
                "ChangeSuccess",
                "$(document).ready(function() {ChangeSuccessful();});",
                true);
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported to the page instead of propagating, so the
                // page still renders.
                new TransactionExceptionLogger().Log(new TransactionException(ex));

                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page),
                    "ChangeSuccess",
                    "$(document).ready(function() {ChangeFailed();});",
                    true);
            }
        }
    }
}

namespace WeltaZo.Web.Management
{
    public partial class PluginReset
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeaderLite DsHeader1;

        protected global::System.Web.UI.WebControls.Button ClearCache;

        protected global::System.Web.UI.WebControls.Button ResetPluginsButton;
    }
}

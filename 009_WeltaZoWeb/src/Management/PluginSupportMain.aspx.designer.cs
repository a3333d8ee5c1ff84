namespace WeltaZo.Web.Management
{
    public partial class PluginSupportMain
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Main;

        protected dsHeader DsHeader1;
    }
}

namespace WeltaZo.Web.Management
{
    public partial class PluginChangeLog
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Main;

        protected dsHeader DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList searchFilter;

        protected global::System.Web.UI.WebControls.GridView PluginChangeGridView;

        protected global::System.Web.UI.WebControls.ObjectDataSource PluginChangeDataSource;

        protected global::System.Web.UI.WebControls.ObjectDataSource SearchFilterDataSource;
    }
}

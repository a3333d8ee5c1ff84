namespace WeltaZo.ManagementConsole.Views
{
    public partial class PackageRateChangeLog
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox SearchFilter;

        protected global::System.Web.UI.WebControls.Button ChangelogRefresh;

        protected global::System.Web.UI.WebControls.GridView PackageRateChangeLogGrid;

        protected global::System.Web.UI.WebControls.ObjectDataSource PackagerateChangeLogDataSource;
    }
}

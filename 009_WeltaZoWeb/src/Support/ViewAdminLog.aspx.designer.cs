namespace WeltaZo.Web.Support
{
    public partial class ViewAdminLog
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Main;

        protected dsHeader DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList searchFilter;

        protected global::System.Web.UI.WebControls.Label AdminLogTitle;

        protected global::System.Web.UI.WebControls.GridView AdminLog;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;

        protected global::System.Web.UI.WebControls.ObjectDataSource SearchFilterDataSource;
    }
}

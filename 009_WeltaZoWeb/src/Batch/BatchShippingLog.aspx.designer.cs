namespace WeltaZo.Web.Batch
{
    public partial class BatchShippingLog
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Main;

        protected dsHeader DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList searchFilter;

        protected global::System.Web.UI.WebControls.Label BatchShippingLogTitle;

        protected global::System.Web.UI.WebControls.GridView BatchShippingLogGrid;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;

        protected global::System.Web.UI.WebControls.ObjectDataSource SearchFilterDataSource;
    }
}

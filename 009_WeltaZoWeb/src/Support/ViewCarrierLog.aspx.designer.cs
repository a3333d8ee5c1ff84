namespace WeltaZo.Web.Support
{
    public partial class ViewCarrierLog
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Main;

        protected dsHeader DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList searchFilter;

        protected global::System.Web.UI.WebControls.Label CarrierLogTitle;

        protected global::System.Web.UI.WebControls.GridView CarrierLog;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;

        protected global::System.Web.UI.WebControls.ObjectDataSource SearchFilterDataSource;
    }
}

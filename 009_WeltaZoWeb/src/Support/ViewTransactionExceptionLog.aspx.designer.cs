namespace WeltaZo.Web.Support
{
    public partial class ViewTransactionExceptionLog
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Main;

        protected dsHeader DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList AvailableSourceList;

        protected global::System.Web.UI.WebControls.GridView AdminLog;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
    }
}

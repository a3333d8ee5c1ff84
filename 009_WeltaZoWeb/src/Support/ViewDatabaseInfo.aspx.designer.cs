namespace WeltaZo.Web.Support
{
    public partial class ViewDatabaseInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Main;

        protected dsHeader DsHeader1;

        protected global::System.Web.UI.WebControls.GridView DbVersionInfo;

        protected global::System.Web.UI.WebControls.GridView DbFileSizeInfo;

        protected global::System.Web.UI.WebControls.GridView DbTableSizeInfo;

        protected global::System.Web.UI.WebControls.GridView DbProcedureInfo;

        protected global::System.Web.UI.WebControls.GridView DbViewInfo;
    }
}

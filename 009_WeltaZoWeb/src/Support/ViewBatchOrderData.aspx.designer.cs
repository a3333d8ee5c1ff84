namespace WeltaZo.Web.Support
{
	public partial class ViewBatchOrderData
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected dsHeaderLite DsHeader1;
		protected global::System.Web.UI.WebControls.GridView BatchActivityGrid;
		protected global::System.Web.UI.WebControls.Button RefeshActivity;
		protected global::System.Web.UI.WebControls.ObjectDataSource BatchActivityDataSource;
	}
}

namespace WeltaZo.Web.Support
{
	public partial class ViewDocumentLog
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm Main;
		protected dsHeader DsHeader1;
		protected global::System.Web.UI.WebControls.GridView ClosingDocLog;
		protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
		protected global::System.Web.UI.WebControls.GridView ShipingDocLog;
		protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource2;
	}
}

namespace WeltaZo.Web.Support
{
	public partial class Viewratelog
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm Main;
		protected dsHeader DsHeader1;
		protected global::System.Web.UI.WebControls.GridView RateLog;
		protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
	}
}

namespace WeltaZo.Web.Support
{
	public partial class ViewRateSummary
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm Main;
		protected dsHeader DsHeader1;
		protected global::System.Web.UI.WebControls.GridView RateSummary;
	}
}

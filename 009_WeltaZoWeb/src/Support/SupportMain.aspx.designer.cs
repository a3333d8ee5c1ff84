namespace WeltaZo.Web.Support
{
	public partial class SupportMain
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm Main;
		protected dsHeader DsHeader1;
	}
}

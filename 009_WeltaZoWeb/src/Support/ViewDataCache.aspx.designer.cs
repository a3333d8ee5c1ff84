namespace WeltaZo.Web.Support
{
	public partial class ViewDataCache
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected dsHeaderLite DsHeader1;
		protected global::System.Web.UI.WebControls.Button ClearCache;
		protected global::System.Web.UI.WebControls.Button ClearCacheCommand;
	}
}

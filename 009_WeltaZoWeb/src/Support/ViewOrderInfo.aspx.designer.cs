namespace WeltaZo.Web.Support
{
	public partial class ViewOrderInfo
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm Main;
		protected dsHeaderLite DsHeader1;
		protected global::System.Web.UI.WebControls.TextBox OrderNumberTextBox;
		protected global::System.Web.UI.WebControls.Button LookpuButton;
		protected global::System.Web.UI.WebControls.GridView OrderInfoResults;
		protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
	}
}

namespace WeltaZo.Web.Management
{
  public partial class Settings
  {
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected dsHeaderLite DsHeader1;

    protected global::System.Web.UI.WebControls.PlaceHolder InputControls;
  }
}

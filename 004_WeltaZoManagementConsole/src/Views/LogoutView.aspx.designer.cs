namespace WeltaZo.ManagementConsole.Views
{
    public partial class LogoutView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

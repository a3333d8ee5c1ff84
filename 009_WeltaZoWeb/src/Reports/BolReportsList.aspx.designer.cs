namespace WeltaZo.Web.Reports
{
    public partial class BolReportsList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

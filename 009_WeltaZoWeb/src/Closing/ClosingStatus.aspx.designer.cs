namespace WeltaZo.Web.Closing
{
    public partial class ClosingStatus
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeaderLite DsHeader1;
    }
}

namespace WeltaZo.Web.ExtendedLabels
{
    public partial class ExtendedLabelPreview
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

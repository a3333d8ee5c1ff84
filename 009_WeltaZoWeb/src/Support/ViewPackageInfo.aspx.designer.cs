namespace WeltaZo.Web.Support
{
    public partial class ViewPackageInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeaderLite DsHeader1;

        protected global::System.Web.UI.WebControls.TextBox TrackingNumber;

        protected global::System.Web.UI.WebControls.Button LookpuButton;

        protected global::System.Web.UI.WebControls.DetailsView PackageDetailsView;
    }
}

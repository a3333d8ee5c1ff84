namespace WeltaZo.ManagementConsole.Support
{
    public partial class PackageLookup
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox TrackingNumber;

        protected global::System.Web.UI.WebControls.Button LookpuButton;

        protected global::System.Web.UI.WebControls.DetailsView PackageDetailsView;

        protected global::System.Web.UI.WebControls.PlaceHolder TrackView;
    }
}

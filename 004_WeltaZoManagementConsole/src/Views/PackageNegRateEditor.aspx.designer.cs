namespace WeltaZo.ManagementConsole.Views
{
    public partial class PackageNegRateEditor
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList SiteName;

        protected global::System.Web.UI.WebControls.DropDownList Carriers;

        protected global::System.Web.UI.WebControls.DropDownList Account;

        protected global::System.Web.UI.WebControls.DropDownList RateType;

        protected global::System.Web.UI.WebControls.TextBox EffectiveDate;

        protected global::System.Web.UI.WebControls.FileUpload RateFile;

        protected global::System.Web.UI.WebControls.Button ImportButton;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PreviewContent;
    }
}

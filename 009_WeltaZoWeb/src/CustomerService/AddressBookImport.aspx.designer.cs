namespace WeltaZo.Web.CustomerService
{
    public partial class AddressBookImport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeaderLite DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList fileTypeList;

        protected global::System.Web.UI.WebControls.DropDownList fileFormatList;

        protected global::System.Web.UI.WebControls.DropDownList importActionList;

        protected global::System.Web.UI.WebControls.FileUpload ImportFile;

        protected global::System.Web.UI.WebControls.Button ImportButton;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PreviewContent;
    }
}

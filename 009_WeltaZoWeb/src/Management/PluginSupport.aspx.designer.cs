namespace WeltaZo.Web.Management
{
    public partial class PluginSupport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeaderLite DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList PluginTypeOption;

        protected global::System.Web.UI.WebControls.FileUpload PluginImportControl;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pluginList;

        protected global::System.Web.UI.WebControls.TextBox ImportReason;

        protected global::System.Web.UI.WebControls.Button RealImportButton;
    }
}

namespace WeltaZo.Web.Management
{
    public partial class PluginSettings
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeader DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList siteList;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator siteListRequired;

        protected global::System.Web.UI.WebControls.DropDownList pluginList;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox propertyName;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator propertyNameRequired;

        protected global::System.Web.UI.WebControls.TextBox propertyValue;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator propertyValueRequired;

        protected global::System.Web.UI.WebControls.Button Add;

        protected global::System.Web.UI.WebControls.CheckBox PluginCheckBox;

        protected global::System.Web.UI.WebControls.DataGrid managementDataGrid;
    }
}

namespace WeltaZo.Web.Management
{
    public partial class GroundLabelSettings
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected dsHeader DsHeader1;
        protected global::System.Web.UI.WebControls.DropDownList siteList;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator siteListRequired;
        protected global::System.Web.UI.WebControls.DropDownList groundServiceList;
        protected global::System.Web.UI.WebControls.DropDownList labelModeList;
        protected global::System.Web.UI.WebControls.Button Add;
        protected global::System.Web.UI.WebControls.DataGrid managementDataGrid;
    }
}

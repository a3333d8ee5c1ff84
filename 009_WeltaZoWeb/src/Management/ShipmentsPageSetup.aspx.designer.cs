namespace WeltaZo.Web.Management
{
    public partial class ShipmentsPageSetup
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptM;

        protected dsHeaderLite DsHeader;

        protected global::System.Web.UI.WebControls.TextBox filter;

        protected global::System.Web.UI.WebControls.Button filterButton;

        protected global::System.Web.UI.WebControls.GridView ShipmentTemplateGrid;

        protected global::System.Web.UI.WebControls.ObjectDataSource ShipmentTemplateDataSource;

        protected global::System.Web.UI.WebControls.Panel EditPanel;

        protected global::System.Web.UI.WebControls.TextBox TemplateID;

        protected global::System.Web.UI.WebControls.TextBox TemplateName;

        protected global::System.Web.UI.WebControls.DropDownList Sites;

        protected global::System.Web.UI.WebControls.DropDownList Workstations;

        protected global::System.Web.UI.WebControls.CheckBox LockCarrierFields;

        protected global::System.Web.UI.WebControls.GridView ItemGrid;

        protected global::System.Web.UI.WebControls.DropDownList DSBaseFields;

        protected global::System.Web.UI.WebControls.Button AddItem;

        protected global::System.Web.UI.WebControls.Button Cancel;

        protected global::System.Web.UI.WebControls.Button Save;

        protected global::System.Web.UI.WebControls.Button deleteButton;

        protected global::System.Web.UI.WebControls.Button Delete;
    }
}

namespace WeltaZo.Web.Management
{
    public partial class DocTabSettings
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeaderLite DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList WorkstationsWithLabelPrinters;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator WorkstationsWithLabelPrintersRequired;

        protected global::System.Web.UI.WebControls.DropDownList DocTabSettingsList;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator DocTabSettingsListRequired;

        protected global::System.Web.UI.WebControls.Button Add;

        protected global::System.Web.UI.WebControls.DataGrid managementDataGrid;
    }
}

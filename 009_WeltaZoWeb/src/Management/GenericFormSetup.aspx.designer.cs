namespace WeltaZo.Web.Management
{
    public partial class GenericFormSetup
    {
        protected global::System.Web.UI.WebControls.ListBox lbx_FieldList;

        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected dsHeader DsHeader1;

        protected global::System.Web.UI.WebControls.CustomValidator cvDataField;

        protected global::System.Web.UI.WebControls.DropDownList ddlChooseForm;

        protected global::System.Web.UI.WebControls.TextBox txtFormName;

        protected global::System.Web.UI.WebControls.DropDownList ddlWorkstation;

        protected global::System.Web.UI.WebControls.DropDownList ddlChooseField;

        protected global::System.Web.UI.WebControls.CustomValidator cvChooseField;

        protected global::System.Web.UI.WebControls.TextBox txtUserDefined;

        protected global::System.Web.UI.WebControls.CustomValidator cvUdf;

        protected global::System.Web.UI.WebControls.DropDownList ddlControlType;

        protected global::System.Web.UI.WebControls.TextBox txtFieldLabel;

        protected global::System.Web.UI.WebControls.CheckBox chkLabelIsBold;

        protected global::System.Web.UI.WebControls.Button btnAdd;

        protected global::System.Web.UI.WebControls.DataGrid managementDataGrid;
    }
}

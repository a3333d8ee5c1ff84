namespace WeltaZo.Web.Management
{
    public partial class FormManager
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected dsHeaderLite DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList ddlForms;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlFormsRequired;

        protected global::System.Web.UI.WebControls.TextBox txtViewName;

        protected global::System.Web.UI.WebControls.DropDownList ddlMenuGroup;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlMenuGroupRequired;

        protected global::System.Web.UI.WebControls.CheckBoxList UserGroupList;

        protected global::System.Web.UI.WebControls.Button btnAddForm;

        protected global::System.Web.UI.WebControls.Button btnRemoveForm;
    }
}

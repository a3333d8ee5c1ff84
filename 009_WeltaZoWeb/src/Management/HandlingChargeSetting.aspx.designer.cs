namespace WeltaZo.Web.Management
{
    public partial class HandlingChargeSetting
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected dsHeader DsHeader1;
        protected global::System.Web.UI.WebControls.DropDownList SiteList;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator SiteListRequired;
        protected global::System.Web.UI.WebControls.DropDownList CarrierList;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator CarrierListRequired;
        protected global::System.Web.UI.WebControls.DropDownList CarrierServiceList;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.DropDownList LevelList;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator LevelListRequired;
        protected global::System.Web.UI.WebControls.DropDownList TypeList;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator TypeListRequired;
        protected global::System.Web.UI.WebControls.TextBox AmountText;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator AmountTextRequired;
        protected global::System.Web.UI.WebControls.Button Add;
        protected global::System.Web.UI.WebControls.DataGrid managementDataGrid;
    }
}

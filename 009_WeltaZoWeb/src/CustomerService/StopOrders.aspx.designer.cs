namespace WeltaZo.Web.CustomerService
{
    public partial class StopOrders
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected global::System.Web.UI.WebControls.DropDownList SiteList;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator SiteListRequired;
        protected global::System.Web.UI.WebControls.TextBox StopDate;
        protected global::System.Web.UI.WebControls.CompareValidator StopDateValidator;
        protected global::System.Web.UI.WebControls.DropDownList StopCondition;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator StopConditionValidator;
        protected global::System.Web.UI.WebControls.TextBox StopValue;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator StopValueValidator;
        protected global::System.Web.UI.WebControls.TextBox StopMessage;
        protected global::System.Web.UI.WebControls.Button Add;
        protected global::System.Web.UI.WebControls.DataGrid managementDataGrid;
    }
}

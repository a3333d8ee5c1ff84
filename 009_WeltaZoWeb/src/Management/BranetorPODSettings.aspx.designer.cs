using WeltaZo.Web.Core;

namespace WeltaZo.Web.Management
{
    public partial class BranetorPODSettings
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected global::System.Web.UI.WebControls.CheckBox chkEnabled;
        protected global::System.Web.UI.WebControls.HiddenField txtIncludedCarriersHiddenField;
        protected global::System.Web.UI.WebControls.TextBox txtIncludedCarriers;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnEditIncludedCarriers;
        protected global::System.Web.UI.WebControls.HiddenField txtExcludedAccountsHiddenField;
        protected global::System.Web.UI.WebControls.TextBox txtExcludedAccounts;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnEditExcludedAccounts;
        protected global::System.Web.UI.WebControls.DropDownList ddlReference;
        protected global::System.Web.UI.WebControls.CheckBox chkEnableResend;
        protected global::System.Web.UI.WebControls.TextBox txtProjectID;
        protected global::System.Web.UI.WebControls.TextBox txtUrl;
        protected global::System.Web.UI.WebControls.TextBox txtToken;
        protected global::System.Web.UI.WebControls.CheckBox chkLogEnabled;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.DropDownList ddlCarriers;
        protected global::System.Web.UI.WebControls.DropDownList ddlAccounts;
    }
}

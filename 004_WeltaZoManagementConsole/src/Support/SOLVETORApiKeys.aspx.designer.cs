namespace WeltaZo.ManagementConsole.Support
{
    public partial class SOLVETORApiKeys
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label TitleLabel;

        protected global::System.Web.UI.WebControls.TextBox searchValueTextBox;

        protected global::System.Web.UI.WebControls.Button searchButton;

        protected global::System.Web.UI.WebControls.RadioButtonList UserFilter;

        protected global::System.Web.UI.WebControls.GridView usersGridView;

        protected global::System.Web.UI.WebControls.TextBox newApiKey;

        protected global::System.Web.UI.WebControls.HiddenField hdnApiUserId;

        protected global::System.Web.UI.WebControls.Button changeApiKey;

        protected global::System.Web.UI.WebControls.TextBox txtNewApiUserAppName;

        protected global::System.Web.UI.WebControls.TextBox txtNewApiUserApiKey;

        protected global::System.Web.UI.WebControls.Button btnAddNewApiUser;
    }
}

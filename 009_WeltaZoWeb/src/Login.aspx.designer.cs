namespace WeltaZo.Web
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::System.Web.UI.WebControls.Label LoginError;
        protected global::System.Web.UI.WebControls.Panel LoginPanel;
        protected global::System.Web.UI.WebControls.TextBox username;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Panel StartingPanel;
        protected global::System.Web.UI.WebControls.TextBox password;
        protected global::System.Web.UI.WebControls.CustomValidator PasswordValidator;
        protected global::System.Web.UI.WebControls.Panel ChangePasswordPanel;
        protected global::System.Web.UI.WebControls.TextBox newPwd;
        protected global::System.Web.UI.WebControls.CustomValidator NewPasswordValidator;
        protected global::System.Web.UI.WebControls.TextBox confirmNew;
        protected global::System.Web.UI.WebControls.CustomValidator ConfirmPasswordValidator;
        protected global::System.Web.UI.WebControls.Panel SiteWorkstationPanel;
        protected global::System.Web.UI.WebControls.DropDownList SiteList;
        protected global::System.Web.UI.WebControls.DropDownList WorkstationList;
        protected global::System.Web.UI.WebControls.Button DoLogin;
        protected global::System.Web.UI.WebControls.Button DoSelectSiteWorkstation;
        protected global::System.Web.UI.WebControls.Button ChangePasswordButton;
        protected global::System.Web.UI.WebControls.LinkButton Reset;
        protected global::System.Web.UI.WebControls.Panel ServiceLocationPanel;
        protected global::System.Web.UI.WebControls.TextBox ServiceLocationUrl;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ServiceLocationUrlRequiredField;
        protected global::System.Web.UI.WebControls.Button SetServiceLocation;
    }
}

namespace WeltaZo.Web.Menu
{
    public partial class UserLoginControl
    {
        protected global::System.Web.UI.WebControls.Label Date;
        protected global::System.Web.UI.WebControls.Label SiteName;
        protected global::System.Web.UI.WebControls.Label Timezone;
        protected global::System.Web.UI.WebControls.Label UserName;
        protected global::System.Web.UI.WebControls.Label Workstation;
        protected global::System.Web.UI.WebControls.Label Printer;
        protected global::System.Web.UI.WebControls.Label Scale;
        protected global::System.Web.UI.WebControls.Label Version;
        protected global::System.Web.UI.WebControls.LinkButton changePasswordButton;
        protected global::System.Web.UI.WebControls.Button changePasswordCommand;
    }
}

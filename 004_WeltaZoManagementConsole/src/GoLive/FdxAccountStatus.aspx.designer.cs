namespace WeltaZo.ManagementConsole.GoLive
{
    public partial class FdxAccountStatus
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm accountForm;

        protected global::System.Web.UI.WebControls.Label TitleLabel;

        protected global::System.Web.UI.WebControls.TextBox searchValueTextBox;

        protected global::System.Web.UI.WebControls.Button searchButton;

        protected global::System.Web.UI.WebControls.GridView FdxAccountsView;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
    }
}

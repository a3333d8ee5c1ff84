namespace WeltaZo.ManagementConsole.GoLive
{
    public partial class POSAccountStatus
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm frmPOSAccountStatus;

        protected global::System.Web.UI.WebControls.Label TitleLabel;

        protected global::System.Web.UI.WebControls.Label lblProdStatus;

        protected global::System.Web.UI.WebControls.Button btnAuthorizeProd;

        protected global::System.Web.UI.WebControls.Button btnReAuthorizeProd;

        protected global::System.Web.UI.WebControls.Label lblProdLastAuthRequestAt;

        protected global::System.Web.UI.WebControls.Button btnGetResultsProd;

        protected global::System.Web.UI.WebControls.Label lblProdLastDataFetchAt;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl iconProdCompleteOK;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl iconProdCompleteNot;

        protected global::System.Web.UI.WebControls.Label lblTestStatus;

        protected global::System.Web.UI.WebControls.Button btnAuthorizeTest;

        protected global::System.Web.UI.WebControls.Button btnReAuthorizeTest;

        protected global::System.Web.UI.WebControls.Label lblTestLastAuthRequestAt;

        protected global::System.Web.UI.WebControls.Button btnGetResultsTest;

        protected global::System.Web.UI.WebControls.Label lblTestLastDataFetchAt;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl iconTestCompleteOK;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl iconTestCompleteNot;
    }
}

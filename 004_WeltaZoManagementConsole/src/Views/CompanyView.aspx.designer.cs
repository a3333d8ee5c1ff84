namespace WeltaZo.ManagementConsole.Views
{
    public partial class CompanyView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.Label CompanyTitle;

        protected global::System.Web.UI.WebControls.FormView FormView1;

        protected global::System.Web.UI.WebControls.Label Label8;

        protected global::System.Web.UI.WebControls.Label LicExpr;

        protected global::System.Web.UI.WebControls.Label ProdName;

        protected global::System.Web.UI.WebControls.Label SerialNum;

        protected global::System.Web.UI.WebControls.Label Label5;

        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}

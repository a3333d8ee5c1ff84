namespace WeltaZo.Web
{
    public partial class Logout
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Button LoginButton;
    }
}

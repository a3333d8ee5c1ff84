namespace WeltaZo.ManagementConsole.Support
{
    public partial class OrderLookup
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox OrderNumberTextBox;

        protected global::System.Web.UI.WebControls.Button LookpuButton;

        protected global::System.Web.UI.WebControls.GridView OrderInfoResults;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
    }
}

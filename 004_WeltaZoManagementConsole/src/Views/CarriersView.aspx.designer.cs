namespace WeltaZo.ManagementConsole.Views
{
    public partial class CarriersView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label TitleLabel;

        protected global::System.Web.UI.WebControls.DropDownList searchByDropDown;

        protected global::System.Web.UI.WebControls.TextBox searchValueTextBox;

        protected global::System.Web.UI.WebControls.Button searchButton;

        protected global::System.Web.UI.WebControls.RadioButtonList CarrierFilter;

        protected global::System.Web.UI.WebControls.GridView CarriersGridView;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
    }
}

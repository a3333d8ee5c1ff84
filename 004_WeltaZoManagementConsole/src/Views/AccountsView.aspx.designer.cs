namespace WeltaZo.ManagementConsole.Views
{
    public partial class AccountsView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label TitleLabel;

        protected global::System.Web.UI.WebControls.DropDownList searchByDropDown;

        protected global::System.Web.UI.WebControls.TextBox searchValueTextBox;

        protected global::System.Web.UI.WebControls.Button searchButton;

        protected global::System.Web.UI.WebControls.RadioButtonList AccountFilter;

        protected global::System.Web.UI.WebControls.GridView accountsGridView;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
    }
}

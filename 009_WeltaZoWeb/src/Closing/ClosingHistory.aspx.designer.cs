namespace WeltaZo.Web.Closing
{
    public partial class ClosingHistory
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeaderLite DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList SiteCarriersList;

        protected global::System.Web.UI.WebControls.TextBox beginDateTextBox;

        protected global::System.Web.UI.WebControls.CompareValidator beginDateValidator;

        protected global::System.Web.UI.WebControls.TextBox endDateTextBox;

        protected global::System.Web.UI.WebControls.CompareValidator endDateValidator;

        protected global::System.Web.UI.WebControls.Button searchButton;

        protected global::System.Web.UI.WebControls.Label CloseInfoMsg;

        protected global::System.Web.UI.WebControls.GridView closeSummaryGridView;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;

        protected global::System.Web.UI.WebControls.Label modalText;
    }
}

namespace WeltaZo.ManagementConsole.Views
{
    public partial class DALSALORDimWeight
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.Label DimWeightTitle;
        protected global::System.Web.UI.WebControls.DropDownList carrierList;
        protected global::System.Web.UI.WebControls.Button btnEdit;
        protected global::System.Web.UI.WebControls.GridView gridServices;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtPrimary;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtDimWeightLeft;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtDimWeightMiddle;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtDimWeightRight;
        protected global::System.Web.UI.WebControls.Button btnChangeDimWeight;
    }
}

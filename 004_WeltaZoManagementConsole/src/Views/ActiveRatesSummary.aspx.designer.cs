namespace WeltaZo.ManagementConsole.Views
{
    public partial class ActiveRatesSummary
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.HiddenField hfModalState;

        protected global::System.Web.UI.WebControls.DropDownList ddlCorpNeg;

        protected global::System.Web.UI.WebControls.DropDownList DdlCommRes;

        protected global::System.Web.UI.WebControls.DropDownList DdlSites;

        protected global::System.Web.UI.WebControls.DropDownList DdlCarriers;

        protected global::System.Web.UI.WebControls.DropDownList DdlAccounts;

        protected global::System.Web.UI.WebControls.Button BtnList;

        protected global::System.Web.UI.WebControls.GridView GridActiveRates;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.DropDownList DdlRateDetailService;

        protected global::System.Web.UI.WebControls.GridView GridRateDetails;
    }
}

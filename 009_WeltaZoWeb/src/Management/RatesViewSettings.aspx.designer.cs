namespace WeltaZo.Web.Management
{
    public partial class RatesViewSettings
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected global::System.Web.UI.WebControls.CheckBox ShowServiceDays;
        protected global::System.Web.UI.WebControls.CheckBox ShowZones;
        protected global::System.Web.UI.WebControls.CheckBox ShowFreightClass;
        protected global::System.Web.UI.WebControls.CheckBox ShowPubRate;
        protected global::System.Web.UI.WebControls.CheckBox ShowNegRate;
        protected global::System.Web.UI.WebControls.CheckBox ShowDims;
        protected global::System.Web.UI.WebControls.CheckBox CsrViewPub;
        protected global::System.Web.UI.WebControls.CheckBox CsrViewNeg;
        protected global::System.Web.UI.WebControls.CheckBox StdViewPub;
        protected global::System.Web.UI.WebControls.CheckBox StdViewNeg;
        protected global::System.Web.UI.WebControls.CheckBox PwrViewPub;
        protected global::System.Web.UI.WebControls.CheckBox PwrViewNeg;
        protected global::System.Web.UI.WebControls.CheckBox AdmViewPub;
        protected global::System.Web.UI.WebControls.CheckBox AdmViewNeg;
        protected global::System.Web.UI.WebControls.CheckBox CSRViewPub_TORS;
        protected global::System.Web.UI.WebControls.CheckBox CSRViewNeg_TORS;
        protected global::System.Web.UI.WebControls.CheckBox STDViewPub_TORS;
        protected global::System.Web.UI.WebControls.CheckBox STDViewNeg_TORS;
        protected global::System.Web.UI.WebControls.CheckBox PWRViewPub_TORS;
        protected global::System.Web.UI.WebControls.CheckBox PWRViewNeg_TORS;
        protected global::System.Web.UI.WebControls.CheckBox ADMViewPub_TORS;
        protected global::System.Web.UI.WebControls.CheckBox ADMViewNeg_TORS;
        protected global::System.Web.UI.WebControls.Button Save;
    }
}

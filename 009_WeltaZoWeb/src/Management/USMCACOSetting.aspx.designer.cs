namespace WeltaZo.Web.Management
{
    public partial class USMCACOSetting
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeaderLite DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList siteList;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator siteListRequired;

        protected global::System.Web.UI.WebControls.TextBox AuthorizedName;

        protected global::System.Web.UI.WebControls.TextBox AuthorizedTitle;

        protected global::System.Web.UI.WebControls.DropDownList DescriptionOfGoodsList;

        protected global::System.Web.UI.WebControls.DropDownList OriginCriterionList;

        protected global::System.Web.UI.WebControls.DropDownList CertificationIndicatorList;

        protected global::System.Web.UI.WebControls.DropDownList MethodOfQualificationList;

        protected global::System.Web.UI.WebControls.DropDownList ProducerList;

        protected global::System.Web.UI.WebControls.DropDownList ImporterList;

        protected global::System.Web.UI.WebControls.TextBox BlanketPeriodFrom;

        protected global::System.Web.UI.WebControls.TextBox BlanketPeriodTo;

        protected global::System.Web.UI.WebControls.Button Add;

        protected global::System.Web.UI.WebControls.GridView gridSettings;
    }
}

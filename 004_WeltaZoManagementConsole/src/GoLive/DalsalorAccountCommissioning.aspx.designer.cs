namespace WeltaZo.ManagementConsole.GoLive
{
    public partial class DalsalorAccountCommissioning
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm accountForm;
        protected global::System.Web.UI.WebControls.TextBox SiteName;
        protected global::System.Web.UI.WebControls.TextBox AccountName;
        protected global::System.Web.UI.WebControls.TextBox AccountNumber;
        protected global::System.Web.UI.WebControls.Label CommissionStatus;
        protected global::System.Web.UI.WebControls.Label PendingCommissionExplanation;
        protected global::System.Web.UI.WebControls.Label NoCommissionMessage;
        protected global::System.Web.UI.WebControls.TextBox ShipperNumber;
        protected global::System.Web.UI.WebControls.TextBox CompanyName;
        protected global::System.Web.UI.WebControls.TextBox SiteContact;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox SitePhone;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox AddressLine1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox AddressCity;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.TextBox AddressState;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected global::System.Web.UI.WebControls.TextBox AddressZip;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.TextBox AddressCountry;
        protected global::System.Web.UI.WebControls.Button CommissionButton;
    }
}

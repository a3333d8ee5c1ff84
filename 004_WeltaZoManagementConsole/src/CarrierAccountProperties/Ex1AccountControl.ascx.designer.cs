namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class Ex1AccountControl
    {
        protected global::System.Web.UI.WebControls.Label SwsimStatus;
        protected global::System.Web.UI.WebControls.DropDownList accountTypeDropDown;
        protected global::System.Web.UI.WebControls.HyperLink ExpressOneSignUpLink;
        protected global::System.Web.UI.WebControls.DropDownList PubRatingType;
        protected global::System.Web.UI.WebControls.TextBox UserNameTextBox;
        protected global::System.Web.UI.WebControls.TextBox PasswordTextBox;
        protected global::System.Web.UI.WebControls.TextBox IdentificationTextBox;
        protected global::System.Web.UI.WebControls.Label RegistrationResultMessage;
        protected global::System.Web.UI.WebControls.DropDownList TransactionModeList;
        protected global::System.Web.UI.WebControls.TextBox PostageBalance;
        protected global::System.Web.UI.WebControls.TextBox purchasePostageAmount;
        protected global::System.Web.UI.WebControls.Button purchasePostageCommand;
        protected global::System.Web.UI.WebControls.Label TransactionResult;
        protected global::System.Web.UI.WebControls.DropDownList LabelReferenceList;
    }
}

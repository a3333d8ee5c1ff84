namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class GgiAccountControl
    {
        protected global::System.Web.UI.WebControls.TextBox ggiApiKeyTextBox;
        protected global::System.Web.UI.WebControls.TextBox ggiLoginNameTextBox;
        protected global::System.Web.UI.WebControls.TextBox ggiPasswordTextBox;
        protected global::System.Web.UI.WebControls.DropDownList transactionModeDropDownList;
        protected global::System.Web.UI.WebControls.TextBox ggiBillingAccountNumberTextBox;
        protected global::System.Web.UI.WebControls.TextBox ggiBillingAccountZipCodeTextBox;
        protected global::System.Web.UI.WebControls.TextBox ggiBillTypeTextBox;
        protected global::System.Web.UI.WebControls.DropDownList reference1DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference2DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference3DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference4DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference5DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference6DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference7DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference8DropDownList;
    }
}

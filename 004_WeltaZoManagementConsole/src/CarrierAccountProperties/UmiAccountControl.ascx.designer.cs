namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class UmiAccountControl
    {
        protected global::System.Web.UI.WebControls.TextBox DalsalorReadyAccount;
        protected global::System.Web.UI.WebControls.CustomValidator DalsalorReadyAccountValidator;
        protected global::System.Web.UI.WebControls.TextBox DalsalorReadyCostCenterValue;
        protected global::System.Web.UI.WebControls.DropDownList DalsalorReadyCostCenter;
        protected global::System.Web.UI.WebControls.TextBox MailerAlphaCodeTextBox;
        protected global::System.Web.UI.WebControls.CustomValidator MailerAlphaCodeTextBoxValid;
        protected global::System.Web.UI.WebControls.TextBox labelRefText1TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef1DropDownList;
        protected global::System.Web.UI.WebControls.TextBox labelRefText2TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef2DropDownList;
        protected global::System.Web.UI.WebControls.TextBox labelRefText3TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef3DropDownList;
    }
}

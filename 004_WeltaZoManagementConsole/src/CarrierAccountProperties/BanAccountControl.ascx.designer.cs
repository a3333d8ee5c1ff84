namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class BanAccountControl
    {
        protected global::System.Web.UI.WebControls.TextBox userNameTextBox;
        protected global::System.Web.UI.WebControls.TextBox passwordTextBox;
        protected global::System.Web.UI.WebControls.DropDownList autoSelectModeDropDown;
        protected global::System.Web.UI.WebControls.DropDownList customerPORefFieldDropDownList;
        protected global::System.Web.UI.WebControls.DropDownList invoiceNumberRefFieldDropDownList;
        protected global::System.Web.UI.WebControls.DropDownList billingNumberRefFieldDropDownList;
        protected global::System.Web.UI.WebControls.DropDownList transactionModeDropDown;
        protected global::System.Web.UI.WebControls.CheckBox ProNumberRequired;
        protected global::System.Web.UI.WebControls.TextBox proNumberBeginTextBox;
        protected global::System.Web.UI.WebControls.TextBox proNumberCurrentTextBox;
        protected global::System.Web.UI.WebControls.TextBox proNumberEndTextBox;
        protected global::System.Web.UI.WebControls.TextBox proNumberLengthTextBox;
        protected global::System.Web.UI.WebControls.TextBox prefixTextBox;
        protected global::System.Web.UI.WebControls.TextBox suffixTextBox;
        protected global::System.Web.UI.WebControls.TextBox sequenceTextBox;
        protected global::System.Web.UI.WebControls.DropDownList checkDigitDropDown;
        protected global::System.Web.UI.WebControls.TextBox labelRefText1TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef1DropDownList;
        protected global::System.Web.UI.WebControls.TextBox labelRefText2TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef2DropDownList;
        protected global::System.Web.UI.WebControls.TextBox labelRefText3TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef3DropDownList;
    }
}

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class PdsAccountControl
    {
        protected global::System.Web.UI.WebControls.DropDownList ratingDropDown;
        protected global::System.Web.UI.WebControls.TextBox freightCompanyTextBox;
        protected global::System.Web.UI.WebControls.CustomValidator FreightCompanyRequired;
        protected global::System.Web.UI.WebControls.TextBox freightDiscountTextBox;
        protected global::System.Web.UI.WebControls.CheckBox ProNumberRequired;
        protected global::System.Web.UI.WebControls.TextBox proNumberBeginTextBox;
        protected global::System.Web.UI.WebControls.TextBox proNumberCurrentTextBox;
        protected global::System.Web.UI.WebControls.TextBox proNumberEndTextBox;
        protected global::System.Web.UI.WebControls.TextBox proNumberLengthTextBox;
        protected global::System.Web.UI.WebControls.DropDownList levelDropDown;
        protected global::System.Web.UI.WebControls.TextBox suffixTextBox;
        protected global::System.Web.UI.WebControls.TextBox prefixTextBox;
        protected global::System.Web.UI.WebControls.TextBox sequenceTextBox;
        protected global::System.Web.UI.WebControls.DropDownList checkDigitDropDown;
        protected global::System.Web.UI.WebControls.TextBox ftpUrlTextBox;
        protected global::System.Web.UI.WebControls.TextBox ftpUserNameTextBox;
        protected global::System.Web.UI.WebControls.TextBox ftpPasswordTextBox;
    }
}

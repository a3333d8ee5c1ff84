namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class GenAccountControl
    {
        protected global::System.Web.UI.WebControls.DropDownList ratingDropDown;

        protected global::System.Web.UI.WebControls.DropDownList packageRateWeightBreakDropDown;

        protected global::System.Web.UI.WebControls.DropDownList trackingNumberTypeDropDown;

        protected global::System.Web.UI.WebControls.TextBox freightCompanyTextBox;

        protected global::System.Web.UI.WebControls.CustomValidator FreightCompanyRequired;

        protected global::System.Web.UI.WebControls.TextBox freightDiscountTextBox;

        protected global::System.Web.UI.WebControls.DropDownList trackingNumberFormDropDown;

        protected global::System.Web.UI.WebControls.TextBox trackingNumberPrefixTextBox;

        protected global::System.Web.UI.WebControls.CustomValidator TnPrefixAlphaNumeric6;

        protected global::System.Web.UI.WebControls.CheckBox ProNumberRequired;

        protected global::System.Web.UI.WebControls.TextBox proNumberBeginTextBox;

        protected global::System.Web.UI.WebControls.TextBox proNumberCurrentTextBox;

        protected global::System.Web.UI.WebControls.TextBox proNumberEndTextBox;

        protected global::System.Web.UI.WebControls.TextBox proNumberLengthTextBox;

        protected global::System.Web.UI.WebControls.CheckBox proNumberRollover;

        protected global::System.Web.UI.WebControls.DropDownList levelDropDown;

        protected global::System.Web.UI.WebControls.TextBox suffixTextBox;

        protected global::System.Web.UI.WebControls.TextBox prefixTextBox;

        protected global::System.Web.UI.WebControls.TextBox sequenceTextBox;

        protected global::System.Web.UI.WebControls.DropDownList checkDigitDropDown;

        protected global::System.Web.UI.WebControls.Button resetProNumbers;

        protected global::System.Web.UI.WebControls.Button resetProNumbersCommand;

        protected global::System.Web.UI.WebControls.TextBox meterNumberTextBox;

        protected global::System.Web.UI.WebControls.DropDownList dataFormatDropDown;

        protected global::System.Web.UI.WebControls.DropDownList transmissionTypeDropDown;

        protected global::System.Web.UI.WebControls.TextBox ftpUrlTextBox;

        protected global::System.Web.UI.WebControls.TextBox ftpUserNameTextBox;

        protected global::System.Web.UI.WebControls.TextBox ftpPasswordTextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelTemplateDropDown;

        protected global::System.Web.UI.WebControls.DropDownList qrReferenceDropDown;

        protected global::System.Web.UI.WebControls.TextBox labelRefText1TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef1DropDownList;

        protected global::System.Web.UI.WebControls.TextBox labelRefText2TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef2DropDownList;

        protected global::System.Web.UI.WebControls.TextBox labelRefText3TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef3DropDownList;
    }
}

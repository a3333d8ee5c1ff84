namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class FsdAccountControl
    {
        protected global::System.Web.UI.WebControls.TextBox fsdAccountNumberTextBox;
        protected global::System.Web.UI.WebControls.TextBox fsdUserNameTextBox;
        protected global::System.Web.UI.WebControls.TextBox fsdUserKeyTextBox;
        protected global::System.Web.UI.WebControls.TextBox fsdUserPwdTextBox;
        protected global::System.Web.UI.WebControls.TextBox productDescriptionTextBox;
        protected global::System.Web.UI.WebControls.TextBox promoCodeTextBox;
        protected global::System.Web.UI.WebControls.DropDownList readyTimeDropDownList;
        protected global::System.Web.UI.WebControls.DropDownList businessOpenTimeDropDownList;
        protected global::System.Web.UI.WebControls.DropDownList businessCloseTimeDropDownList;
        protected global::System.Web.UI.WebControls.DropDownList signatureOptionDropDownList;
        protected global::System.Web.UI.WebControls.DropDownList productDescriptionRefDropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference1DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference2DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference3DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference4DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList reference5DropDownList;
        protected global::System.Web.UI.WebControls.TextBox labelRefText1TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef1DropDownList;
        protected global::System.Web.UI.WebControls.TextBox labelRefText2TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef2DropDownList;
        protected global::System.Web.UI.WebControls.TextBox labelRefText3TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef3DropDownList;
    }
}

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class FxfAccountControl
    {
        protected global::System.Web.UI.WebControls.TextBox fwsAccountNumberTextBox;
        protected global::System.Web.UI.WebControls.DropDownList BOLFormatList;
        protected global::System.Web.UI.WebControls.TextBox meterNumberTextBox;
        protected global::System.Web.UI.WebControls.TextBox fwsHubIdTextBox;
        protected global::System.Web.UI.WebControls.TextBox fwsUserKeyTextBox;
        protected global::System.Web.UI.WebControls.TextBox fwsUserPwdTextBox;
        protected global::System.Web.UI.WebControls.Label fwsUserVersionTextBox;
        protected global::System.Web.UI.WebControls.Label fwsMeterVersionTextBox;
        protected global::System.Web.UI.WebControls.HyperLink GoLiveRegisterLink;
        protected global::System.Web.UI.WebControls.Button sendVersionButton;
        protected global::System.Web.UI.WebControls.Button sendVersionCommand;
        protected global::System.Web.UI.WebControls.Label TransactionResult;
        protected global::System.Web.UI.WebControls.DropDownList shipmentPONumberReferenceDropDown;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList6;
        protected global::System.Web.UI.WebControls.TextBox DepartmentRef;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList3;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList4;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList5;
    }
}

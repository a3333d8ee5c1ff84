namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class SdsAccountControl
    {
        protected global::System.Web.UI.WebControls.DropDownList TransactionModeList;

        protected global::System.Web.UI.WebControls.TextBox StoreNumber;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator StoreNumberRequired;

        protected global::System.Web.UI.WebControls.DropDownList AccountTypeList;

        protected global::System.Web.UI.WebControls.TextBox labelRefText1TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef1DropDownList;

        protected global::System.Web.UI.WebControls.TextBox labelRefText2TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef2DropDownList;

        protected global::System.Web.UI.WebControls.TextBox labelRefText3TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef3DropDownList;
    }
}

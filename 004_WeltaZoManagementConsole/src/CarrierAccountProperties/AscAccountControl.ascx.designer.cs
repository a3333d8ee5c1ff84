namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class AscAccountControl
    {
        protected global::System.Web.UI.WebControls.DropDownList TransactionModeList;
        protected global::System.Web.UI.WebControls.TextBox ShipperNumberTextBox;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ShipperNumberRequired;
        protected global::System.Web.UI.WebControls.TextBox ProcessingLocationTextBox;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ProcessingLocationRequired;
        protected global::System.Web.UI.WebControls.TextBox SubaccountNumberTextBox;
        protected global::System.Web.UI.WebControls.DropDownList CustomerRef1DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList CustomerRef2DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList CustomerRef3DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList DispatchNumDropDownList;
    }
}

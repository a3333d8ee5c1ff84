namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class GsoAccountControl
    {
        protected global::System.Web.UI.WebControls.TextBox BillingAccountNumber;
        protected global::System.Web.UI.WebControls.TextBox UserName;
        protected global::System.Web.UI.WebControls.TextBox Password;
        protected global::System.Web.UI.WebControls.DropDownList ShipmentReference;
        protected global::System.Web.UI.WebControls.DropDownList AddnShipperReference1;
        protected global::System.Web.UI.WebControls.DropDownList AddnShipperReference2;
        protected global::System.Web.UI.WebControls.TextBox NotificationMessage;
        protected global::System.Web.UI.WebControls.TextBox labelRefText1TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef1DropDownList;
        protected global::System.Web.UI.WebControls.TextBox labelRefText2TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef2DropDownList;
        protected global::System.Web.UI.WebControls.TextBox labelRefText3TextBox;
        protected global::System.Web.UI.WebControls.DropDownList labelRef3DropDownList;
    }
}

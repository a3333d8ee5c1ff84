namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class PbiAccountControl
    {
        protected global::System.Web.UI.WebControls.DropDownList TransactionModeList;
        protected global::System.Web.UI.WebControls.TextBox ShipperIDTextBox;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ShipperIDRequired;
        protected global::System.Web.UI.WebControls.TextBox ShipperRatePlanTextBox;
        protected global::System.Web.UI.WebControls.TextBox IntegratorCarrierIDTextBox;
        protected global::System.Web.UI.WebControls.TextBox InductionZipCodeTextBox;
        protected global::System.Web.UI.WebControls.DropDownList DomesticAddressValidationList;
        protected global::System.Web.UI.WebControls.TextBox ClientIDTextBox;
        protected global::System.Web.UI.WebControls.TextBox ClientFacilityIDTextBox;
        protected global::System.Web.UI.WebControls.TextBox CarrierFacilityIDTextBox;
        protected global::System.Web.UI.WebControls.TextBox CarrierGatewayFacilityIDTextBox;
        protected global::System.Web.UI.WebControls.DropDownList TransRef1DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList TransRef2DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList TransRef3DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList LabelRef1DropDownList;
        protected global::System.Web.UI.WebControls.DropDownList LabelRef2DropDownList;
    }
}

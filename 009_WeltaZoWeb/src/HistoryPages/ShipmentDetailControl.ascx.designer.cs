namespace WeltaZo.Web.HistoryPages
{
    public partial class ShipmentDetailControl
    {
        protected global::System.Web.UI.WebControls.TextBox txtShipToCompany;
        protected global::System.Web.UI.WebControls.TextBox txtShipToContact;
        protected global::System.Web.UI.WebControls.TextBox txtShipToAddress1;
        protected global::System.Web.UI.WebControls.TextBox txtShipToAddress2;
        protected global::System.Web.UI.WebControls.TextBox txtShipToAddress3;
        protected global::System.Web.UI.WebControls.TextBox txtShipToCity;
        protected global::System.Web.UI.WebControls.TextBox txtShipToState;
        protected global::System.Web.UI.WebControls.TextBox txtShipToZip;
        protected global::System.Web.UI.WebControls.TextBox txtShipToPhone;
        protected global::System.Web.UI.WebControls.TextBox txtShipToEmail;
        protected global::System.Web.UI.WebControls.TextBox txtShipToCountry;
        protected global::System.Web.UI.WebControls.Label TotalFreightPub;
        protected global::System.Web.UI.WebControls.Label TotalFreightNeg;
        protected global::System.Web.UI.WebControls.Label TotalPackageSpecialServicesPub;
        protected global::System.Web.UI.WebControls.Label TotalPackageSpecialServicesNeg;
        protected global::System.Web.UI.WebControls.Label TotalShipmentSpecialServicesPub;
        protected global::System.Web.UI.WebControls.Label TotalShipmentSpecialServicesNeg;
        protected global::System.Web.UI.WebControls.Label TotalPackageHandlingPub;
        protected global::System.Web.UI.WebControls.Label TotalPackageHandlingNeg;
        protected global::System.Web.UI.WebControls.Label TotalShipmentHandlingPub;
        protected global::System.Web.UI.WebControls.Label TotalShipmentHandlingNeg;
        protected global::System.Web.UI.WebControls.Label GrandTotalPub;
        protected global::System.Web.UI.WebControls.Label GrandTotalNeg;
        protected global::System.Web.UI.WebControls.Label TotalActualWeight;
        protected global::System.Web.UI.WebControls.Label TotalShipWeight;
        protected global::System.Web.UI.WebControls.Label DestinationZone;
        protected global::System.Web.UI.WebControls.Label AccountNumber;
        protected global::System.Web.UI.WebControls.Label ServiceSelection;
        protected global::System.Web.UI.WebControls.Label ServiceSelectionName;
        protected global::System.Web.UI.WebControls.Button RecallShipment;
        protected global::System.Web.UI.WebControls.Button ReturnsShipment;
        protected global::System.Web.UI.WebControls.Button HoldReleaseShipment;
        protected global::System.Web.UI.WebControls.Button HoldReleaseShipmentCommand;
        protected global::System.Web.UI.WebControls.Button VoidShipment;
        protected global::System.Web.UI.WebControls.Button VoidShipmentCommand;
        protected global::System.Web.UI.WebControls.DataGrid DataGrid1;
    }
}

namespace WeltaZo.Web.Support
{
    public partial class ViewShipmentData
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeader DsHeader1;

        protected global::System.Web.UI.WebControls.TextBox SiteName;

        protected global::System.Web.UI.WebControls.TextBox OrderNumber;

        protected global::System.Web.UI.WebControls.TextBox ShipmentNumber;

        protected global::System.Web.UI.WebControls.Button GetShipmentData;
    }
}

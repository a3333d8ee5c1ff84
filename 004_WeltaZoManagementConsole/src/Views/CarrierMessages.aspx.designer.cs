namespace WeltaZo.ManagementConsole.Views
{
    public partial class CarrierMessages
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label CarrierMessagesTitle;

        protected global::System.Web.UI.WebControls.DropDownList AvailableCarrierList;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Label NoMessagesFoundLabel;

        protected global::System.Web.UI.WebControls.GridView carrierMessagesGridView;

        protected global::System.Web.UI.WebControls.Label LastChecked;
    }
}

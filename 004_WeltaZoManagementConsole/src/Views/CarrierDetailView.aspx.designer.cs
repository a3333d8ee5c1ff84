namespace WeltaZo.ManagementConsole.Views
{
    public partial class CarrierDetailView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label CarrierDetailTitle;

        protected global::System.Web.UI.WebControls.Label PageError;

        protected global::System.Web.UI.WebControls.DropDownList AppliesToList;

        protected global::System.Web.UI.WebControls.DropDownList AvailableServicesList;

        protected global::System.Web.UI.WebControls.TextBox NewServiceCode;

        protected global::System.Web.UI.WebControls.CustomValidator NewServiceCodeRequired;

        protected global::System.Web.UI.WebControls.TextBox NewServiceDescription;

        protected global::System.Web.UI.WebControls.CustomValidator NewServiceDescriptionRequired;

        protected global::System.Web.UI.WebControls.CheckBox AddToAllSites;

        protected global::System.Web.UI.WebControls.Button AddService;

        protected global::System.Web.UI.WebControls.GridView ServicesGridView;
    }
}

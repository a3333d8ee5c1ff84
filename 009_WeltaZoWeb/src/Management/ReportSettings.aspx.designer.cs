namespace WeltaZo.Web.Management
{
  public partial class ReportSettings
  {
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected dsHeader DsHeader1;

    protected global::System.Web.UI.WebControls.DropDownList SiteNamesList;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator SiteNamesListRequired;

    protected global::System.Web.UI.WebControls.DropDownList SiteCarriersList;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator SiteCarriersListRequired;

    protected global::System.Web.UI.WebControls.DropDownList SiteServicesList;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator SiteServicesListRequired;

    protected global::System.Web.UI.WebControls.DropDownList ReportNamesList;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator ReportNamesListRequired;

    protected global::System.Web.UI.WebControls.Button Add;

    protected global::System.Web.UI.WebControls.DataGrid managementDataGrid;
  }
}

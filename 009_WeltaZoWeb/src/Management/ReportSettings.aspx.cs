/*
 * Maintains report settings that link a site, a carrier service and a report, listed in a grid
 * with delete buttons. The site, carrier and service dropdowns cascade: picking a site fills the
 * carriers, picking a carrier fills the services and the report names, and a level clears the
 * lists below it when its placeholder is picked. Adding and deleting go through
 * ReportSettingsHelper, and the grid is then rebound from it.
 */
namespace WeltaZo.Web.Management
{
  using System;
  using System.Data;
  using System.Linq;
  using System.Web;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using WeltaZo.Web.Components;

  [ViewableForm("Report Settings", "Management/ReportSettings", true)]
  public partial class ReportSettings : BasePage
  {
    protected void Page_Load(Object sender, EventArgs e)
    {
      // Only the sites and the grid are bound at first; the other lists fill as selections are
      // made.
      if (!Page.IsPostBack)
      {
        BindSiteNamesList();
        BindReportSettings();
      }
    }

    protected void Add_Click(Object sender, EventArgs e)
    {
      // SelectedIndex is -1 for an empty list and 0 for the placeholder, so both stop the add.
      if (SiteNamesList.SelectedIndex <= 0)
        return;

      if (SiteCarriersList.SelectedIndex <= 0)
        return;

      if (ReportNamesList.SelectedIndex <= 0)
        return;

      ReportSettingsHelper.AddReportSetting(SiteNamesList.Text, SiteServicesList.Text, ReportNamesList.Text);
      BindReportSettings();
    }

    private void managementDataGrid_DeleteCommand(object source, DataGridCommandEventArgs e)
    {
    }

    protected void BindReportNamesList()
    {
      // Keeps only plugins whose identifier is non-null with a non-zero ReportType; their names
      // are then listed alphabetically behind a placeholder.
      var reportIdentifiers = AppHelper.ReportPlugins.Select(x => x.GetIdentifier()).Where(x => x != null && x.ReportType != 0);

      ReportNamesList.DataSource = reportIdentifiers.Select(x => x.Name).OrderBy(x => x); ;
      ReportNamesList.DataBind();
      ReportNamesList.Items.Insert(0, "-- Select --");
    }

    protected void BindReportSettings()
    {
      managementDataGrid.DataSource = ReportSettingsHelper.GetReportSettings();
      managementDataGrid.DataBind();
    }

    protected void BindSiteNamesList()
    {
      SiteNamesList.DataSource = AppHelper.SiteNames();
      SiteNamesList.DataBind();
      SiteNamesList.Items.Insert(0, "-- Select --");
    }

    protected void SiteNamesList_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Choosing the placeholder clears carriers and services, while the report names list keeps
      // its items.
      if (SiteNamesList.SelectedIndex <= 0)
      {
        SiteCarriersList.Items.Clear();
        SiteServicesList.Items.Clear();
        BindReportSettings();
        return;
      }

      SiteCarriersList.DataSource = AppHelper.SiteCarrierAbbreviations(SiteNamesList.Text);
      SiteCarriersList.DataBind();
      SiteCarriersList.Items.Insert(0, "-- Select --");
      BindReportSettings();
    }

    protected void SiteCarriersList_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (SiteCarriersList.SelectedIndex <= 0)
      {
        SiteServicesList.Items.Clear();
        return;
      }

      // Services depend on both the site text and the carrier text, so SiteNamesList must still
      // hold a real site here.
      SiteServicesList.DataSource = AppHelper.SiteCarrierServiceCodes(SiteNamesList.Text, SiteCarriersList.Text);
      SiteServicesList.DataBind();
      SiteServicesList.Items.Insert(0, "-- Select --");
      BindReportNamesList();
      BindReportSettings();
    }

    protected void managementDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
    {
      if (e.CommandName == "Delete")
      {
        // Cell 0 holds the setting's numeric id; Int32.Parse throws FormatException if the cell
        // text is not an integer.
        ReportSettingsHelper.DeleteReportSetting(Int32.Parse(e.Item.Cells[0].Text));
        BindReportSettings();
      }
    }

    protected void managementDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
      // Header and footer rows are skipped; the tooltip joins the trimmed texts of cells 1 to 4.
      if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
      {
        string site = e.Item.Cells[1].Text.Trim();
        string carrierAbbr = e.Item.Cells[2].Text.Trim();
        string serviceCode = e.Item.Cells[3].Text.Trim();
        string reportName = e.Item.Cells[4].Text.Trim();

        var deleteItem = (e.Item.FindControl("DeleteItem") as Button);
        if (deleteItem != null)
          deleteItem.ToolTip = "Delete setting for " + site + " " + carrierAbbr + " " + serviceCode + " " + reportName;
      }
    }
  }
}

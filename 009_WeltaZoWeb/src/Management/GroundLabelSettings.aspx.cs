/*
 * Maintains per-site ground label settings, each pairing a site name with a service and a mode
 * taken from the FdxGroundLabels enums. The first request fills three drop-downs, each led by a
 * "-- Select --" placeholder, and binds the grid from FdxGroundLabels.All(). Add_Click and the
 * grid's Delete command write through FdxGroundLabels.Set or Remove and then rebind the grid so it
 * shows the stored state. The grid displays enum names, and deletion parses those names back from
 * the cell text, so the grid's column order ties display and deletion together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Management
{
    public partial class GroundLabelSettings : BasePage
    {
        readonly DataServices dataServices = new DataServices();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request lets view state carry the lists' selections across
            // postbacks; rebinding on every request would reset them before Add_Click reads them.
            if (!Page.IsPostBack)
            {
                BindSites();
                BindGroundServices();
                BindLabelModes();
                BindGrid();
            }
            else FeatureNotifier.Notify("groundlabelsettings");
        }

        protected void BindSites()
        {
            var sites = dataServices.ListSites();
            if (sites != null && sites.Tables.Count > 0)
            {
                siteList.DataSource = sites.Tables[0];
                siteList.DataTextField = "SiteName";
                siteList.DataMember = "SiteName";
                siteList.DataBind();
                // Inserted after DataBind so it sits at index 0, which the handlers treat as
                // "nothing chosen". If ListSites returns no table, the list stays empty and gets
                // no placeholder.
                siteList.Items.Insert(0, "-- Select --");
            }
        }

        protected void BindGroundServices()
        {
            groundServiceList.DataSource = Enum.GetNames(typeof(FdxGroundLabels.Services));
            groundServiceList.DataBind();
            groundServiceList.Items.Insert(0, "-- Select --");
        }

        protected void BindLabelModes()
        {
            labelModeList.DataSource = Enum.GetNames(typeof(FdxGroundLabels.Mode));
            labelModeList.DataBind();
            labelModeList.Items.Insert(0, "-- Select --");
        }

        protected void BindGrid()
        {
            // Stored Service and Mode values are turned into enum names for display; a value the
            // enum does not define gives null and an empty cell.
            var labelSettings = FdxGroundLabels.All().Select(x => new
                                                         {
                                                             SiteName=x.SiteName,
                                                             Service=Enum.GetName(typeof(FdxGroundLabels.Services) , x.Service),
                                                             Mode=Enum.GetName(typeof(FdxGroundLabels.Mode), x.Mode)
                                                         });

            managementDataGrid.DataSource = labelSettings;
            managementDataGrid.DataBind();
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            // If any list is left on its placeholder, the click does nothing and shows no message.
            if(siteList.SelectedIndex == 0)  { return; }
            if (labelModeList.SelectedIndex == 0){return;}
            if (groundServiceList.SelectedIndex == 0){return;}

            var siteName = siteList.Items[siteList.SelectedIndex].Text;
            var service = (FdxGroundLabels.Services)Enum.Parse(typeof(FdxGroundLabels.Services), groundServiceList.Items[groundServiceList.SelectedIndex].Text);
            var mode = (FdxGroundLabels.Mode)Enum.Parse(typeof(FdxGroundLabels.Mode), labelModeList.Items[labelModeList.SelectedIndex].Text);

            FdxGroundLabels.Set(siteName , service , mode);
            BindGrid();
        }

        protected void managementDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                // Cells are read by position (0 site, 1 service, 2 mode), matching the projection
                // in BindGrid. Enum.Parse throws if the cell text is not an exact, case-sensitive
                // enum name.
                var siteName = e.Item.Cells[0].Text;
                var service = (FdxGroundLabels.Services)Enum.Parse(typeof(FdxGroundLabels.Services), e.Item.Cells[1].Text);
                var mode = (FdxGroundLabels.Mode) Enum.Parse(typeof (FdxGroundLabels.Mode) , e.Item.Cells[2].Text);
                FdxGroundLabels.Remove(siteName, service, mode);
                BindGrid();
            }
        }

        protected void managementDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and other row types have no data cells or delete button, so only data
            // rows get a tooltip.
            if (e.Item.ItemType != ListItemType.Item &&
                e.Item.ItemType != ListItemType.AlternatingItem)
            {
                return;
            }
            var site = e.Item.Cells[0].Text.Trim();
            var labelMode = e.Item.Cells[1].Text.Trim();

            var button = e.Item.FindControl("DeleteItem") as Button;
            if (button != null)
            {
                button.ToolTip = "Delete setting for " + site + " " + labelMode;
            }
        }

    }
}

/*
 * Lets a user view, add, load for editing and delete mappings between a site's carrier
 * abbreviations and EvsaDex courier codes. The drop-down is filled from the current session site's
 * carrier abbreviations, and the grid is filled from EvsaDexConfigurationsLoader. Both are bound
 * only on the first request, so view state carries them across postbacks. Save_Click and the
 * grid's row commands change the stored mappings through the loader, then rebind the grid so it
 * shows the stored list.
 */
using WeltaZo.Plugins.Extensions;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Extensions
{
    public partial class EvsaDexCarrierMappingsControl : System.Web.UI.UserControl
    {
        DataServices dataServices = new DataServices();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding again on a postback would replace the list items and reset the carrier the
            // user picked before the click handlers read it.
            if (!Page.IsPostBack)
            {
                BindCarriers();
                BindCarrierMappingsGrid();
            }
        }

        protected void BindCarriers()
        {
            // A missing SiteName in session is passed as an empty string rather than null. If the
            // call returns null or no tables, the list keeps whatever items it already had.
            var sites = dataServices.ListCarrierAbbreviationBySite(Session["SiteName"] as string ?? string.Empty);
            if (sites != null && sites.Tables.Count > 0)
            {
                CarrierList.DataSource = sites.Tables[0];
                // No value field is set, so each item's Value falls back to its text, the
                // abbreviation. Save_Click reads that value and the edit command looks items up by
                // it.
                CarrierList.DataTextField = "CarrierAbbreviation";
                CarrierList.DataMember = "CarrierAbbreviation";
                CarrierList.DataBind();
            }
        }

        protected void BindCarrierMappingsGrid()
        {
            BindCarrierMappingsGrid(null);
        }

        protected void BindCarrierMappingsGrid(IEnumerable<CarrierMapping> mapping)
        {
            // Passing null means reload from the loader; if that also yields null, the grid keeps
            // its previous rows.
            if (mapping == null)
            {
                mapping = EvsaDexConfigurationsLoader.GetCarrierMappings();
                if (mapping == null) return;
            }
            
            CarrierMappingsGrid.DataSource = mapping;
            CarrierMappingsGrid.DataBind();
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only courier code leaves silently, before the validators are
            // consulted, so no error is shown.
            if (string.IsNullOrEmpty(Courier.Text.Trim())) return;

            var mapping = new CarrierMapping();
            mapping.WeltaZoCarrierAbbrev = CarrierList.SelectedItem.Value;
            mapping.EvsaDexCourierCode = Courier.Text.Trim();

            if (Page.IsValid)
            {
                try
                {
                    EvsaDexConfigurationsLoader.AddCarrierMapping(mapping);
                    BindCarrierMappingsGrid();
                }
                catch (Exception ex)
                {
                    // Marking the custom validator invalid is how the failure message reaches the
                    // page.
                    CarrierMappingValidator.IsValid = false;
                    CarrierMappingValidator.ErrorMessage = "Unable to Add Carrier Mapping";
                    LogHelper.Log(ex);
                }
            }
        }

        protected void CarrierMappingsGrid_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "EditMapping")
            {
                // The command argument is the WeltaZo carrier abbreviation. The same value
                // is used to find the list item below.
                var courierCode = EvsaDexConfigurationsLoader.FindEvsaDexCourierCode(e.CommandArgument.ToString());
                if (courierCode != null)
                {
                    // If the abbreviation is not in the drop-down, IndexOf returns -1 and the
                    // current selection is left as it was.
                    var index = CarrierList.Items.IndexOf(CarrierList.Items.FindByValue(e.CommandArgument.ToString()));
                    if (index > -1) CarrierList.SelectedIndex = index;
                    Courier.Text = courierCode;
                    BindCarrierMappingsGrid();
                }
            }

            if (e.CommandName == "DeleteMapping")
            {
                var carrierMapping = EvsaDexConfigurationsLoader.FindCarrierMapping(e.CommandArgument.ToString());
                if (carrierMapping == null) return;
                try
                {
                    EvsaDexConfigurationsLoader.RemoveCarrierMapping(carrierMapping);
                    BindCarrierMappingsGrid();
                }
                catch (Exception ex)
                {
                    CarrierMappingValidator.ErrorMessage = ex.Message;
                    CarrierMappingValidator.IsValid = false;
                    LogHelper.Log(ex.InnerException);
                }                
            }
        }
    }
}

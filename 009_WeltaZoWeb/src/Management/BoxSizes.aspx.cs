/*
 * Code-behind for a page that maintains two per-site lists, box sizes and freight units, each with
 * its own site dropdown, add form and DataGrid. On the first request both dropdowns are filled and
 * set to the current site before their grids are bound, because each grid loads data for the text
 * its dropdown holds. Add buttons read the text boxes through the lenient GetDecimalValue helpers,
 * save a new entry and rebind that grid. Delete commands remove a row by the id in its first cell,
 * and changing a dropdown rebinds only its own grid.
 */
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using System;
using System.Linq;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Management
{
    [ViewableForm("Box Sizes", "Management/BoxSizes", true)]
    public partial class BoxSizes : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Initial binding runs only on the first request; on postbacks, rebinding is left to
            // the event handlers below.
            if (!this.Page.IsPostBack)
            {
                // Each dropdown is bound before its grid, because BindBoxSizes and BindUnits read
                // the dropdown's selected text.
                BindSiteNamesList();
                BindBoxSizes();
                BindUnitSiteNamesList();
                BindUnits();
            }
        }

        protected void BindSiteNamesList()
        {
            var siteNames = (from x in AppHelper.SiteNames()
                             orderby x
                             select x);

            SiteNamesList.DataSource = siteNames;
            SiteNamesList.DataBind();

            // Preselects the current site so the first grid load shows that site's entries.
            AppHelper.SetListSelectionByText(SiteNamesList, CurrentSiteName);
        }

        protected void BindBoxSizes()
        {
            ListOfBoxSizes boxSizes = new ListOfBoxSizes(SiteNamesList.Text);
            managementDataGrid.DataSource = boxSizes.GetListOfBoxSizes();
            managementDataGrid.DataBind();
        }

        protected void BindUnitSiteNamesList()
        {
            var siteNames = (from x in AppHelper.SiteNames()
                             orderby x
                             select x);

            UnitSiteNamesList.DataSource = siteNames;
            UnitSiteNamesList.DataBind();

            AppHelper.SetListSelectionByText(UnitSiteNamesList, CurrentSiteName);
        }

        protected void BindUnits()
        {
            DataServices ds = new DataServices();
            freightUnitGrid.DataSource = ds.GetFreightUnits(UnitSiteNamesList.Text);
            freightUnitGrid.DataBind();
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            ListOfBoxSizes boxSizes = new ListOfBoxSizes(SiteNamesList.Text);
            // Blank or unparsable dimensions become 0, while a blank or unparsable weight becomes
            // -1, which FormatWeight later displays as empty.
            BoxSize boxSize = new BoxSize()
            {
                Description = BoxName.Text,
                Length = GetDecimalValue(BoxLength),
                Width = GetDecimalValue(BoxWidth),
                Height = GetDecimalValue(BoxHeight),
                Weight = GetDecimalValue(BoxWeight, -1)
            };
            boxSizes.Add(boxSize);
            BindBoxSizes();
        }

        protected void AddUnit_Click(object sender, EventArgs e)
        {
            // Here a blank or unparsable weight becomes 0, unlike the -1 used by the box form.
            var item = new
            {
                SiteName = UnitSiteNamesList.Text,
                UnitID = UnitName.Text,
                UnitUOM = UnitUOM.Text,
                DimLength = GetDecimalValue(UnitDimLength),
                DimWidth = GetDecimalValue(UnitDimWidth),
                DimHeight = GetDecimalValue(UnitDimHeigth),
                DimUOM = UnitDimUOM.Text,
                Weight = GetDecimalValue(UnitWeight, decimal.Zero),
                WeightUOM = UnitWeightUOM.Text,
                Ref1 = UnitRef1.Text,
                Ref2 = UnitRef2.Text
            };

            DataServices ds = new DataServices();
            ds.AddGetFreightUnit(item.SiteName, item.UnitID, item.UnitUOM, item.DimLength, item.DimWidth, item.DimHeight, item.DimUOM, item.Weight, item.WeightUOM, item.Ref1, item.Ref2);
            BindUnits();
        }

        protected void SiteNamesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindBoxSizes();
        }

        protected void UnitSiteNamesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindUnits();
        }

        private static decimal GetDecimalValue(TextBox ctl)
        {
            return GetDecimalValue(ctl, decimal.Zero);
        }

        private static decimal GetDecimalValue(TextBox ctl, decimal defaultValue)
        {
            // A null control or empty text returns the default directly; whitespace or non-numeric
            // text fails TryParse and also returns the default.
            if (ctl == null || ctl.Text.Length == 0)
                return defaultValue;
            else
                return GetDecimalValue(ctl.Text, defaultValue);
        }
        private static decimal GetDecimalValue(string value, decimal defaultValue)
        {
            decimal decimalValue;
            if (decimal.TryParse(value, out decimalValue))
                return decimalValue;

            return defaultValue;
        }

        /// <summary>
        /// Values at or below -1, and text that does not parse (which becomes -1), display as
        /// empty; e.g. "2.5" shows 2.5, while "-1" and "abc" show nothing.
        /// </summary>
        public static string FormatWeight(string value)
        {
            if (value == null)
                return string.Empty;

            decimal decValue = GetDecimalValue(value.ToString(), -1);
            if (decValue > -1)
                return decValue.ToString();
            else
            {
                return string.Empty;
            }
        }

        protected void managementDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                ListOfBoxSizes boxSizes = new ListOfBoxSizes(SiteNamesList.Text);
                // The first cell must hold the numeric id, because int.Parse throws on any other
                // text.
                boxSizes.Delete(int.Parse(e.Item.Cells[0].Text));
                BindBoxSizes();
            }
        }

        protected void managementDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Only data rows are handled, not header, footer or pager rows; the trimmed text
                // of cell 1 becomes the name shown in the delete button's tooltip.
                string name = e.Item.Cells[1].Text.Trim();

                // add a tool tip to the delete buton (if found)
                Button delete = e.Item.FindControl("DeleteItem") as Button;
                if (delete != null)
                {
                    delete.ToolTip = "Delete box " + name;
                }
            }
        }

        protected void freightUnitGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                DataServices ds = new DataServices();
                ds.DeleteFreightUnit(int.Parse(e.Item.Cells[0].Text));
                BindUnits();
            }
        }

        protected void freightUnitGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string name = e.Item.Cells[1].Text.Trim();

                // add a tool tip to the delete buton (if found)
                Button delete = e.Item.FindControl("DeleteItem") as Button;
                if (delete != null)
                {
                    delete.ToolTip = "Delete Freight Unit " + name;
                }
            }
        }
    }
}

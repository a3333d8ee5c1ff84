/*
 * Manages fuel surcharge rates per carrier. The user picks a carrier from a grouped dropdown, sees
 * its rates in a grid, adds a rate for a charge type and effective date, deletes rates and sorts
 * the grid. The carrier list is rebuilt on every request while keeping the selected index, and the
 * grid is refilled from FuelSurchargeHelper after each change. Sorting keeps the last column and
 * direction in view state, so repeated clicks on one column toggle between ascending and
 * descending.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.DatabaseHelpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.Views
{
    public partial class FuelSurchargeView : BasePage
    {
        public FuelSurchargeView()
            : base(TabNames.Carriers)
        { }

        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks too, before the change handlers, so the carrier items carry
            // their OptionGroup attributes on every response; ListItem attributes are not kept in
            // view state.
            BindAvailableCarriers();
            if (!IsPostBack)
            {
                BindData();
                BindChargeTypes();
            }
        }

        protected void BindAvailableCarriers()
        {
            // The posted selection index is saved, the list is rebuilt with the placeholder at
            // index 0, and the same index is restored. This keeps the user's choice only while the
            // helper returns carriers in the same order.
            int selection = AppliesToList.SelectedIndex;
            AppliesToList.Items.Clear();
            var items = FuelSurchargeHelper.GetCarriers().Select(x => MakeListItem(x.Key, x.Value)).ToArray();
            if (items != null)
            {
                AppliesToList.Items.AddRange(items);
            }
            AppliesToList.Items.Insert(0, new ListItem("-- Select--", string.Empty));
            AppliesToList.SelectedIndex = selection;
        }

        protected void BindChargeTypes()
        {
            // Index 0 is the placeholder, so charge types load only for a real carrier, and the
            // first type is preselected.
            if (AppliesToList.SelectedIndex > 0)
            {
                FuelSurchargeTypeList.DataSource = FuelSurchargeHelper.GetCarrierCategories(AppliesToList.SelectedItem.Value);
                FuelSurchargeTypeList.DataBind();
                FuelSurchargeTypeList.SelectedIndex = 0;
            }

        }

        protected void BindData()
        {
            // Only a real carrier (index above 0) fills the grid; the effective-only checkbox is
            // passed along to narrow the rates.
            if (AppliesToList.SelectedIndex > 0)
            {
                RatesGridView.DataSource = FuelSurchargeHelper.SelectFuelSurcharges(AppliesToList.SelectedItem.Value, ShowEffectiveOnly.Checked);
                RatesGridView.DataBind();
            }
            else
            {
                AddFuelSurchargeFields.Enabled = false; // Hide the add panel as they dont have any options available to add
            }
           
        }

        protected ListItem MakeListItem(string carrierAbbreviation, string group)
        {
            // Text and value are both the abbreviation. The group gets " Carriers" appended unless
            // it already ends with it, so Ground becomes Ground Carriers, and the result is
            // encoded for use as an attribute value.
            return new ListItem(carrierAbbreviation, carrierAbbreviation)
            {
                Attributes = { ["OptionGroup"] = group.EndsWith(" Carriers")  
                    ? System.Web.Security.AntiXss.AntiXssEncoder.XmlAttributeEncode(group)
                    : System.Web.Security.AntiXss.AntiXssEncoder.XmlAttributeEncode(group + " Carriers")
                    }
            };
        }

        protected IEnumerable<FuelSurchargeRate> GetBindingData(IEnumerable<FuelSurchargeRate> rates)
        {
            var list = Filter(rates);
            // Keeps only the selected carrier's rates when one is chosen, then orders by carrier
            // and puts the newest effective date first.
            if (AppliesToList.SelectedIndex > 0)
                return list.Where(x => x.CarrierAbbreviation == AppliesToList.Text && x.EffectiveDate != null)
                    .OrderBy(x => x.CarrierAbbreviation).ThenByDescending(x => x.EffectiveDate.Date);
            else
                return list.Where(x => x.EffectiveDate != null)
                    .OrderBy(x => x.CarrierAbbreviation).ThenByDescending(x => x.EffectiveDate.Date);

        }

        protected IEnumerable<FuelSurchargeRate> Filter(IEnumerable<FuelSurchargeRate> rates)
        {
            // No Filtering for Now
            return rates;
        }

        protected void ShowEffectiveOnly_CheckedChanged(object sender, EventArgs e)
        {
            ProcessChange();
        }

        protected void AppliesToList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProcessChange();
        }

        /// <summary>
        /// Shared by both filter controls: it refreshes the charge types, enables the add panel
        /// only for a real carrier, and reloads the grid with the current checkbox value.
        /// </summary>
        protected void ProcessChange()
        {
            BindChargeTypes();
            AddFuelSurchargeFields.Enabled = AppliesToList.SelectedIndex > 0;
            RatesGridView.DataSource = FuelSurchargeHelper.SelectFuelSurcharges(AppliesToList.SelectedItem.Value,ShowEffectiveOnly.Checked);
            RatesGridView.DataBind();
        }

        protected void AddFuelSurcharge_Click(object sender, EventArgs e)
        {
            // An invalid percent, date or page validation ends the add with no message. The values
            // are parsed only after all three checks pass.
            if (!FormHelper.IsDecimal(FuelSurchargePercent.Text))
            {
                return;
            }

            if (!FormHelper.IsDate(EffectiveDate.Text))
            {
                return;
            }

            if (!Page.IsValid)
            {
                return;
            }

            // For a list control, Text returns the selected value, which here is the carrier
            // abbreviation.
            string carrierAbbreviation = AppliesToList.Text;
            string feeType = FuelSurchargeTypeList.SelectedItem.Value;

            DateTime effectiveDate = DateTime.Parse(EffectiveDate.Text);
            decimal feePercent = decimal.Parse(FuelSurchargePercent.Text);

            FuelSurchargeHelper.EditFuelSurcharges(carrierAbbreviation, feeType, feePercent, effectiveDate);

            BindData();
        }

        protected void RatesGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // Rows are DataRowView because the grid is bound to the DataTable the helper
                // returns; the confirmation names the carrier, category and effective date.
                var dataItem = e.Row.DataItem as DataRowView;

                if (dataItem != null)
                {
                    SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count - 1], 
                        string.Format("fuel surcharge: {0} {1} {2}", 
                            FormHelper.FormatMessage(dataItem["CarrierAbbreviation"].ToString()), 
                            FormHelper.FormatMessage(dataItem["Category"].ToString()),
                        FormHelper.FormatMessage(dataItem["EffectiveDate"].ToString())));
                }
            }
        }

        protected void DeleteFuelSurchargeItem(string carrierAbbreviation, string chargeType, DateTime effectiveDate)
        {
            FuelSurchargeHelper.DeleteFuelSurcharges(carrierAbbreviation, chargeType, effectiveDate);
        }

        protected void RatesGridView_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

            int rowIndex = Convert.ToInt32(e.RowIndex);
            // The row's data keys are read by position as carrier, charge type and effective date,
            // with the date parsed back from its string form; the grid is then refreshed.
            string carrierAbbreviation = RatesGridView.DataKeys[rowIndex].Values[0].ToString();
            string chargeType = RatesGridView.DataKeys[rowIndex].Values[1].ToString();
            DateTime effectiveDate = DateTime.Parse(RatesGridView.DataKeys[rowIndex].Values[2].ToString());
            DeleteFuelSurchargeItem(carrierAbbreviation, chargeType, effectiveDate);
            BindData();

        }

        protected void RatesGridView_Sorting(object sender, GridViewSortEventArgs e)
        {

            DataTable data = null;
            data = FuelSurchargeHelper.SelectFuelSurcharges(AppliesToList.SelectedItem.Value, ShowEffectiveOnly.Checked);
            if (data != null)
            {
                // The sort is applied to the default view of a freshly loaded table; for example,
                // a first click on EffectiveDate sets EffectiveDate ASC.
                data.DefaultView.Sort = e.SortExpression + " " + GetSortDirection(e.SortExpression);

                RatesGridView.DataSource = data;
                RatesGridView.DataBind();
            }
        }

        private string GetSortDirection(string column)
        {

            // By default, set the sort direction to ascending.
            string sortDirection = "ASC";

            // Retrieve the last column that was sorted.
            string sortExpression = ViewState["SortExpression"] as string;

            // Direction becomes DESC only when the same column was last sorted ASC. Sorting
            // EffectiveDate three times gives ASC, DESC, ASC, and switching to another column
            // starts again at ASC.
            if (sortExpression != null)
            {
                // Check if the same column is being sorted.
                // Otherwise, the default value can be returned.
                if (sortExpression == column)
                {
                    string lastDirection = ViewState["SortDirection"] as string;
                    if ((lastDirection != null) && (lastDirection == "ASC"))
                    {
                        sortDirection = "DESC";
                    }
                }
            }

            // Save new values in ViewState.
            ViewState["SortDirection"] = sortDirection;
            ViewState["SortExpression"] = column;

            return sortDirection;

        }

    }
}

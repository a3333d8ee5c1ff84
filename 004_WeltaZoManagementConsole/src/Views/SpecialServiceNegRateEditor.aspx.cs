/*
 * Backs an ASP.NET Web Forms page that lists and edits per-account negotiated fees for carrier
 * special services. Three drop-downs cascade: the carrier decides which accounts and special
 * services are offered, and carrier, special service and account together drive LoadGrid, which
 * binds the rate grid and the add dialog's service grid. The add, save and delete handlers read
 * the checked grid rows, pack them into small XML strings, build an admin-history text and pass
 * both to SpecialServiceHelper. Each handler then calls LoadGrid to redisplay. Account values hold
 * number and name joined by a comma, and each handler splits them apart again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.ManagementConsole.DatabaseHelpers;
using WeltaZo.ManagementConsole.DataObjects;
using WeltaZo.ManagementConsole.DatabaseHelpers;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;


namespace WeltaZo.ManagementConsole.Views
{
    public partial class SpecialServiceNegRateEditor : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; on postbacks the drop-down and grid state comes back
            // from view state, and the change and button handlers reload what they need.
            if (!IsPostBack)
            {
                // Carriers must be bound first, because accounts and special services are both
                // filtered by Carriers.SelectedValue.
                LoadCarriers();
                // Called with null arguments because the handler ignores them; it fills the
                // accounts, special services and grid for the first carrier.
                Carriers_SelectedIndexChanged(null, null);
                LoadSpecialServices();
                LoadAccounts();
                LoadGrid();
            }
        }

        /// <summary>
        /// Rebinds both grids for the current carrier, special service and account, and clears the
        /// add and edit inputs so a finished action leaves no stale values.
        /// </summary>
        protected void LoadGrid()
        {
            var specialServiceName = SpecialServices.SelectedValue;
            var carrierAbbreviation = Carriers.SelectedValue;

            // LoadAccounts builds the value as "number,name", so "123,Main" splits into ["123",
            // "Main"], and index 1 is the text after the comma.
            var split = Account.SelectedValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var accountNumber = string.Empty;
            if (split.Length > 0)
            {
                accountNumber = split[1];
            }

            List<SpecialServiceNegRate> rates = SpecialServiceHelper.GetSpecialServiceNegRates(carrierAbbreviation, specialServiceName, accountNumber).ToList();
            List<SpecialServiceNegRate> filteredRates = new List<SpecialServiceNegRate>();
            // An empty special service keeps every rate for the carrier; otherwise only rows
            // matching both carrier and special service are bound.
            if (string.IsNullOrEmpty(specialServiceName))
            {
                filteredRates = rates.Where(x => x.CarrierAbbreviation.Equals(carrierAbbreviation)).ToList();
            }
            else
            {
                filteredRates = rates.Where(x => x.CarrierAbbreviation.Equals(carrierAbbreviation) && x.SpecialServiceName.Equals(specialServiceName)).ToList();
            }

            SSCorpRates.DataSource = filteredRates;
            SSCorpRates.DataBind();

            // The add dialog lists the carrier services that can take the chosen special service;
            // its checked rows feed btnAddFee_Click.
            var serviceNamesAvailable = SpecialServiceHelper.GetServicesForSpecialService(Carriers.SelectedValue, SpecialServices.SelectedValue);
            gridAddServices.DataSource = serviceNamesAvailable;
            gridAddServices.DataBind();
            lblAddSpecialService.Text = SpecialServices.SelectedValue;
            txtAddEffectiveDate.Text = string.Empty;
            txtAddFee.Text = string.Empty;
            txtEditFee.Text = string.Empty;
        }

        protected void LoadCarriers()
        {
            // The same availability list supplies both carriers and special services, so a carrier
            // appears only if it has at least one special service rate.
            var rates = SpecialServiceHelper.GetSpecialServiceRateAvailability();
            var carriers = rates.Select(x => x.CarrierAbbreviation).Distinct();
            Carriers.DataSource = carriers.OrderBy(x => x);
            Carriers.DataBind();
        }

        protected void LoadSpecialServices()
        {
            var rates = SpecialServiceHelper.GetSpecialServiceRateAvailability();
            var specialService = rates.Where(x => x.CarrierAbbreviation.Equals(Carriers.SelectedValue)).Select(x => x.SpecialServiceName).Distinct();
            SpecialServices.DataSource = specialService.OrderBy(x => x);
            SpecialServices.DataBind();
        }

        protected void LoadAccounts()
        {
            // Cleared first because this runs again on every carrier change, and the items are
            // added by hand rather than bound.
            Account.Items.Clear();

            var accounts = ServiceHelper.GetCarrierAccounts(Carriers.SelectedValue);

            foreach (var account in accounts)
            {
                // Value keeps number and name separated by a comma for the handlers to split; Text
                // is the readable "number - name" form.
                var accountData = account.AccountNumber + "," + account.AccountName;
                var accountText = account.AccountNumber + " - " + account.AccountName;

                var item = new ListItem
                {
                    Text = accountText,
                    Value = accountData
                };

                Account.Items.Add(item);
            }

            // The add fee box is enabled only when the carrier has at least one account; the first
            // account is preselected.
            if (Account.Items.Count > 0)
            {
                Account.SelectedIndex = 0;
                txtAddFee.Enabled = true;
            }
            else
            {
                txtAddFee.Enabled = false;
            }
            Account.DataBind();
        }

        /// <summary>
        /// Builds the XML list of IDs passed to the add call, for example IDs 5 and 7 give
        /// &lt;root&gt;&lt;item cssi="5" /&gt;&lt;item cssi="7" /&gt;&lt;/root&gt;; an empty list
        /// gives &lt;root&gt;&lt;/root&gt;.
        /// </summary>
        protected string FormatIDsAsXmlForProc(List<int> carrierServiceSpecialServiceIDs)
        {
            string result = "<root>";

            foreach (int id in carrierServiceSpecialServiceIDs)
            {
                result += string.Format("<item cssi=\"{0}\" />", id.ToString());
            }

            result += "</root>";
            return result;
        }

        /// <summary>
        /// Produces one item per service name, each repeating the same carrier abbreviation and
        /// special service name in ca, cs and ss attributes.
        /// </summary>
        protected string FormatForAdd(string carrierAbbreviation, List<string> carrierServices, string specialServiceName)
        {
            string result = "<root>";

            foreach (string serviceName in carrierServices)
            {
                result += string.Format("<item ca=\"{0}\" cs=\"{1}\" ss=\"{2}\" />", carrierAbbreviation, serviceName, specialServiceName);
            }

            result += "</root>";
            return result;
        }

        /// <summary>
        /// Each item pairs an ID with its effective date, written with the current culture's
        /// default DateTime text; save and delete both pass this string.
        /// </summary>
        protected string FormatRatesAsXmlForDeletion(List<SpecialServiceNegRate> rates)
        {
            string result = "<root>";

            foreach (SpecialServiceNegRate rate in rates)
            {
                result += string.Format("<item cssi=\"{0}\" e=\"{1}\" />", rate.CarrierServiceSpecialServiceID, rate.EffectiveDate);
            }

            result += "</root>";
            return result;
        }

        /// <summary>
        /// Collects the checked rate rows, taking ID and effective date from the grid's DataKeys,
        /// so the grid's key names must include both fields.
        /// </summary>
        protected List<SpecialServiceNegRate> GetCarrierServiceSpecialServiceRatesFromGrid()
        {
            List<SpecialServiceNegRate> rates = new List<SpecialServiceNegRate>();
            foreach (GridViewRow row in SSCorpRates.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    // The checkbox is expected as the second control of the first cell; rows whose
                    // control there is not a CheckBox are skipped.
                    CheckBox chk = row.Cells[0].Controls[1] as CheckBox;
                    if (chk != null && chk.Checked)
                    {
                        SpecialServiceNegRate rate = new SpecialServiceNegRate();
                        rate.CarrierServiceSpecialServiceID = (int)SSCorpRates.DataKeys[row.RowIndex]["CarrierServiceSpecialServiceID"];
                        rate.EffectiveDate = (DateTime)SSCorpRates.DataKeys[row.RowIndex]["EffectiveDate"];
                        // The service name is read from the third cell's text and is used only to
                        // build the admin-history description.
                        rate.ServiceName = row.Cells[2].Text;
                        rates.Add(rate);
                    }
                }
            }

            return rates;
        }

        protected List<int> GetCarrierServiceSpecialServiceIDsFromAddGrid()
        {
            List<int> ids = new List<int>();
            foreach (GridViewRow row in gridAddServices.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    CheckBox chk = row.Cells[0].Controls[1] as CheckBox;
                    if (chk != null && chk.Checked)
                    {
                        int id = (int)gridAddServices.DataKeys[row.RowIndex]["CarrierServiceSpecialServiceID"];
                        ids.Add(id);
                    }
                }
            }

            return ids;
        }

        /// <summary>
        /// Walks the same rows and checkboxes as GetCarrierServiceSpecialServiceIDsFromAddGrid, so
        /// the two lists line up index by index.
        /// </summary>
        protected List<string> GetServiceNamesFromAddGrid()
        {
            List<string> ids = new List<string>();
            foreach (GridViewRow row in gridAddServices.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    CheckBox chk = row.Cells[0].Controls[1] as CheckBox;
                    if (chk != null && chk.Checked)
                    {
                        string id = row.Cells[1].Text;
                        ids.Add(id);
                    }
                }
            }

            return ids;
        }

        /// <summary>
        /// With exactly one name the text is "CA - Service: Name " with a trailing space; with zero
        /// or several names it says "Multiple".
        /// </summary>
        protected string GetAdminHistoryDescription(string carrierAbbreviation, string specialService, List<string> specialServiceNames)
        {
            if (specialServiceNames.Count == 1)
            {
                return string.Format("{0} - {1}: {2} ", carrierAbbreviation, specialService, specialServiceNames[0]);
            }
            else
            {
                return string.Format("{0} - {1}: Multiple", carrierAbbreviation, specialService);
            }
        }

        /// <summary>
        /// Same format as the other overload, but the single-row case takes the name from the
        /// rate's ServiceName.
        /// </summary>
        protected string GetAdminHistoryDescription(string accountName, string carrierAbbreviation, string specialService, List<SpecialServiceNegRate> negRates)
        {
            if (negRates.Count == 1)
            {
                return string.Format("{0} - {1}: {2}", carrierAbbreviation, specialService, negRates[0].ServiceName);
            }
            else
            {
                return string.Format("{0} - {1}: Multiple", carrierAbbreviation, specialService);
            }
        }
        protected void btnAddFee_Click(object sender, EventArgs e)
        {
            string carrierAbbreviation = Carriers.SelectedValue;
            // The special service comes from the add dialog label, which LoadGrid and
            // SpecialServices_SelectedIndexChanged keep equal to the selected special service.
            string specialServiceName = lblAddSpecialService.Text;

            string[] accounts = Account.SelectedValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Each failed check returns without saving and without reloading the grid, so the
            // dialog inputs keep what was typed.
            if (accounts.Length == 0)
            {
                return;
            }

            string accountNumber = accounts[1];
            string accountName = accounts[0];
            decimal charge;
            DateTime effectiveDate;

            if (!DateTime.TryParse(txtAddEffectiveDate.Text, out effectiveDate))
            {
                return;
            }

            if (!decimal.TryParse(txtAddFee.Text, out charge))
            {
                return;
            }

            // Rounding comes before the range check: 12.345 becomes 12.34 under the default
            // midpoint rounding to even, and 9999.995 becomes 10000.00, which is then rejected.
            charge = Math.Round(charge, 2);

            if (charge < 0 || charge > 9999.99M)
            {
                return;
            }

            // get the selected service names
            List<int> carrierServiceSpecialServiceIDs = GetCarrierServiceSpecialServiceIDsFromAddGrid();
            List<string> serviceNames = GetServiceNamesFromAddGrid();

            string serviceNameXml = FormatIDsAsXmlForProc(carrierServiceSpecialServiceIDs);
            string adminHistoryDescription = GetAdminHistoryDescription(carrierAbbreviation, specialServiceName, serviceNames);

            SpecialServiceHelper.AddSpecialServiceNegRate(charge, effectiveDate, accountNumber, serviceNameXml, adminHistoryDescription, accountName);

            LoadGrid();
        }

        protected void btnSaveFee_Click(object sender, EventArgs e)
        {
            decimal charge;
            // Only the fee is edited; the checked rows keep their own effective dates, which are
            // sent along in the XML to identify them.
            if (!decimal.TryParse(txtEditFee.Text, out charge))
            {
                return;
            }

            charge = Math.Round(charge, 2);

            if (charge < 0 || charge > 9999.99M)
            {
                return;
            }

            var split = Account.SelectedValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length == 0)
            {
                return;
            }
            string accountNumber = split[1];
            string accountName = split[0];

            List<SpecialServiceNegRate> rates = GetCarrierServiceSpecialServiceRatesFromGrid();
            string ratesXml = FormatRatesAsXmlForDeletion(rates);
            string adminHistoryDescription = GetAdminHistoryDescription(accountNumber, Carriers.SelectedValue, SpecialServices.SelectedValue, rates);

            SpecialServiceHelper.UpdateSpecialServiceNegRate(charge, accountNumber, ratesXml, adminHistoryDescription, accountName);

            LoadGrid();
        }

        protected void SSCorpRates_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // ChargeFee is nullable; null marks a row on the published rate and -1 marks a row
                // on the corporate rate, and both lose their checkbox so they cannot be selected.
                var fee = (decimal?)DataBinder.Eval(e.Row.DataItem, "ChargeFee");
                if (!fee.HasValue)
                {
                    e.Row.Cells[0].Controls.Clear();
                    e.Row.Cells[4].Text = "N/A";
                    e.Row.Cells[5].Text = "Currently Using Pub Rate";
                }
                else
                {
                    if (fee.Value == -1)
                    {
                        e.Row.Cells[0].Controls.Clear();
                        e.Row.Cells[4].Text = "N/A<sup>†</sup>";
                        e.Row.Cells[5].Text = "Currently Using Corporate Rate";
                    }
                }
            }
        }

        protected void Account_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the raw "number,name" value in the add dialog label.
            lblAddAccountName.Text = Account.SelectedValue;

            LoadGrid();
        }

        protected void Carriers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the carrier rebuilds accounts and special services before the grid, since
            // LoadGrid reads their new selections.
            lblAddCarrier.Text = Carriers.SelectedValue;

            LoadAccounts();
            LoadSpecialServices();

            LoadGrid();
        }

        protected void SpecialServices_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblAddSpecialService.Text = SpecialServices.SelectedValue;

            LoadGrid();
        }

        /// <summary>
        /// Sends the checked rows to the delete call in the same XML form the save handler uses,
        /// then reloads so the removed rates disappear.
        /// </summary>
        protected void btnDeleteConfirm_Click(object sender, EventArgs e)
        {
            var split = Account.SelectedValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length == 0)
            {
                return;
            }

            string accountNumber = split[1];
            string accountName = split[0];

            List<SpecialServiceNegRate> rates = GetCarrierServiceSpecialServiceRatesFromGrid();
            string ratesXml = FormatRatesAsXmlForDeletion(rates);
            string adminHistoryDescription =
                GetAdminHistoryDescription(accountNumber, Carriers.SelectedValue, SpecialServices.SelectedValue, rates);

            SpecialServiceHelper.DeleteSpecialServiceNegRate(accountNumber, ratesXml, adminHistoryDescription,
                accountName);

            LoadGrid();
        }
    }
}

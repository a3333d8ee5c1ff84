using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.ManagementConsole.DatabaseHelpers;
using WeltaZo.ManagementConsole.DataObjects;


namespace WeltaZo.ManagementConsole.Views
{
	public partial class SpecialServiceRateEditor : System.Web.UI.Page
	{

		#region "Page"

		/// <summary>
		/// Controls bind only on first load; postbacks rely on view state so selections and grid
		/// checkboxes survive until the click handlers read them.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				// Order matters: special services are filtered by the selected carrier, and the
				// grid by both selections, so carriers must bind first.
				LoadCarriers();
				LoadSpecialServices();
				LoadGrid();
			}
		}

		protected void LoadCarriers()
		{
			// One entry per carrier, sorted, taken from the availability list rather than the
			// rates, so a carrier shows even with no rates yet.
			var availabilities = SpecialServiceHelper.GetSpecialServiceRateAvailability().Select(x => x.CarrierAbbreviation).Distinct().OrderBy(x => x);

			Carriers.DataSource = availabilities;
			Carriers.DataBind();
		}

		/// <summary>
		/// Gets all of the existing special service fees and populates the grid of existing special services.
		/// </summary>
		protected void LoadGrid()
		{
			String specialServiceName = SpecialServices.SelectedValue;
			String carrierAbbreviation = Carriers.SelectedValue;

			var specialServices = SpecialServiceHelper.GetSpecialServiceCorpRates();

			var corpRates = new List<SpecialServiceCorpRate>();

			// An empty selection or the "--All--" entry shows every rate for the carrier;
			// otherwise the list is narrowed to one special service.
			if (String.IsNullOrEmpty(specialServiceName) || specialServiceName.Equals(@"--All--"))
			{
				// The carrier comparison is exact and case-sensitive; a null CarrierAbbreviation
				// on any rate would throw here.
				corpRates = specialServices.Where(x => x.CarrierAbbreviation.Equals(carrierAbbreviation)).ToList();
			}
			else
			{
				corpRates = specialServices.Where(x => x.CarrierAbbreviation.Equals(carrierAbbreviation) && x.SpecialServiceName.Equals(specialServiceName)).ToList();
			}

			SSCorpRates.DataSource = corpRates;
			SSCorpRates.DataBind();

			//Populate grid on the add special service page
			var availableSpecialServices = SpecialServiceHelper.GetServicesForSpecialService(Carriers.SelectedValue, SpecialServices.SelectedValue);
			gridAddServices.DataSource = availableSpecialServices;
			gridAddServices.DataBind();

			//Populate Special service label on Add Special Service Fee Modal
			lblAddSpecialService.Text = SpecialServices.SelectedValue;

			//Clear out the text boxes if they were showing something before actions were taken
			txtAddEffectiveDate.Text = String.Empty;
			// Cleared after every bind so a value typed for one action is not carried into the
			// next one after a reload.
			txtAddFee.Text = String.Empty;
			txtEditFee.Text = String.Empty;
		}

		/// <summary>
		/// Populates the special services drop down.
		/// </summary>
		protected void LoadSpecialServices()
		{
			// Reads Carriers.SelectedValue, so the carrier list must already be bound, and on a
			// carrier change the new value is used.
			var availabilities = SpecialServiceHelper.GetSpecialServiceRateAvailability().Where(x => x.CarrierAbbreviation.Equals(Carriers.SelectedValue)).Select(x => x.SpecialServiceName).Distinct().OrderBy(x => x);

			SpecialServices.DataSource = availabilities;
			SpecialServices.DataBind();
		}

		/// <summary>
		/// When a carrier is selected, load the specific rates for the carrier.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Carriers_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The special services list is rebuilt before the grid so the grid filters on a
			// service that exists for the new carrier.
			LoadSpecialServices();
			LoadGrid();
		}

		/// <summary>
		/// When a special service is selected, load the specific rates for that service.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void SpecialServices_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadGrid();
		}

		#endregion //Page

		#region "Button Events"

		/// <summary>
		/// Edits (Adds a new row for when the old becomes effective) selected special service fees.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnSaveFee_Click(object sender, EventArgs e)
		{
			decimal fee = 0;

			// Bad input returns silently; nothing is saved and no message is shown.
			if (!decimal.TryParse(txtEditFee.Text, out fee))
			{
				return;
			}

			// Rounding happens before the range check, so 9999.994 becomes 9999.99 and passes
			// while 9999.995 becomes 10000.00 and is rejected.
			fee = decimal.Round(fee, 2);

			if (fee < 0 || fee > 9999.99M)
			{
				return;
			}

			//Get the selected rates
			var corpRates = GetCarrierServiceSpecialServiceRatesFromGrid();

			//Format them as an xml list
			string xmlList = FormatRatesAsXmlForDeletion(corpRates);

			//Get the admin history description
			string adminHistoryDescription = GetAdminHistoryDescription(Carriers.SelectedValue, SpecialServices.SelectedValue, corpRates);

			//Call the DB function
			SpecialServiceHelper.UpdateSpecialServiceCorpRate(
				 fee,
				 xmlList,
				 adminHistoryDescription
				 );

			//Reload grid
			LoadGrid();
		}

		/// <summary>
		/// Formats the list of ids into the xml string required for updating the rates for a special service.
		/// </summary>
		/// <param name="carrierServiceSpecialServiceIDs"></param>
		/// <returns></returns>
		protected string FormatIDsAsXmlForProc(List<int> carrierServiceSpecialServiceIDs)
		{
			string xmlList = "<root>";

			foreach (var id in carrierServiceSpecialServiceIDs)
			{
				// Integer ids need no escaping; this builds the same root/item shape as the other
				// formatters.
				xmlList += string.Format("<item cssi=\"{0}\" />", id.ToString());
			}

			xmlList += "</root>";
			return xmlList;
		}

		/// <summary>
		/// Formats a list of rows pairing a carrier with services for a special service.
		/// </summary>
		/// <param name="carrierAbbreviation"></param>
		/// <param name="carrierServices"></param>
		/// <param name="specialServiceName"></param>
		/// <returns></returns>
		protected string FormatForAdd(string carrierAbbreviation, List<string> carrierServices, string specialServiceName)
		{
			string xmlList = "<root>";

			foreach (var service in carrierServices)
			{
				// Values are inserted as-is with no XML escaping, so a quote or angle bracket in a
				// name changes the markup.
				xmlList += string.Format("<item ca=\"{0}\" cs=\"{1}\" ss=\"{2}\" />", carrierAbbreviation, service, specialServiceName);
			}

			xmlList += "</root>";
			return xmlList;
		}

		/// <summary>
		/// Formats the rates as xml for deletion.
		/// </summary>
		/// <param name="rates"></param>
		/// <returns></returns>
		protected string FormatRatesAsXmlForDeletion(List<SpecialServiceCorpRate> rates)
		{
			string xmlList = "<root>";

			foreach (var rate in rates)
			{
				// The date is written with the server's current culture default format, so the
				// reading side must parse that same format.
				xmlList += String.Format("<item cssi=\"{0}\" e=\"{1}\" />", rate.CarrierServiceSpecialServiceID, rate.EffectiveDate);
			}

			xmlList += "</root>";

			return xmlList;
		}

		/// <summary>
		/// Gets the selected rates from the grid.
		/// </summary>
		/// <returns></returns>
		protected List<SpecialServiceCorpRate> GetCarrierServiceSpecialServiceRatesFromGrid()
		{
			var rates = new List<SpecialServiceCorpRate>();

			foreach (GridViewRow gr in SSCorpRates.Rows)
			{
				//Check only for data rows
				if (gr.RowType == DataControlRowType.DataRow)
				{
					//Check to see if the checkbox is checked
					var checkbox = (gr.Cells[0].Controls[1] as CheckBox);

					if ((checkbox != null) && checkbox.Checked)
					{
						SpecialServiceCorpRate rate = new SpecialServiceCorpRate();
						// Id and effective date come from DataKeys, so the grid's DataKeyNames
						// must list both names exactly as here.
						rate.CarrierServiceSpecialServiceID = (int)SSCorpRates.DataKeys[gr.RowIndex]["CarrierServiceSpecialServiceID"];
						rate.EffectiveDate = (DateTime)SSCorpRates.DataKeys[gr.RowIndex]["EffectiveDate"];
						// Cell 2 is read as rendered text, so a name with special characters
						// arrives HTML-encoded.
						rate.ServiceName = gr.Cells[2].Text;
						rates.Add(rate);
					}
				}
			}

			return rates;
		}

		/// <summary>
		/// Gets a list of CarrierServiceSpecialServiceIDs from the gridview for add special service fees.
		/// </summary>
		/// <returns></returns>
		protected List<int> GetCarrierServiceSpecialServiceIDsFromAddGrid()
		{
			var ids = new List<int>();

			foreach (GridViewRow gr in gridAddServices.Rows)
			{
				//Check only for data rows
				if (gr.RowType == DataControlRowType.DataRow)
				{
					//Check to see if the checkbox is checked
					var checkbox = (gr.Cells[0].Controls[1] as CheckBox);

					if ((checkbox != null) && checkbox.Checked)
					{
						int corpSpecialServiceID = (int)gridAddServices.DataKeys[gr.RowIndex]["CarrierServiceSpecialServiceID"];
						ids.Add(corpSpecialServiceID);
					}
				}
			}

			return ids;
		}

		/// <summary>
		/// Gets the service names from the add grid for the administration history.
		/// </summary>
		/// <returns></returns>
		protected List<string> GetServiceNamesFromAddGrid()
		{
			var names = new List<string>();

			foreach (GridViewRow gr in gridAddServices.Rows)
			{
				//Check only for data rows
				if (gr.RowType == DataControlRowType.DataRow)
				{
					//Check to see if the checkbox is checked
					var checkbox = (gr.Cells[0].Controls[1] as CheckBox);

					if ((checkbox != null) && checkbox.Checked)
					{
						// The service name is in cell 1 of the add grid, unlike cell 2 in the
						// rates grid.
						var serviceName = gr.Cells[1].Text;
						names.Add(serviceName);
					}
				}
			}

			return names;
		}

		/// <summary>
		/// Adds a new corp rate for the selected special service.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnAddFee_Click(object sender, EventArgs e)
		{
			decimal fee = 0;
			DateTime effectiveDate;
			var carrierAbbreviation = Carriers.SelectedValue;
			var specialServiceName = lblAddSpecialService.Text;

			// The date is parsed in the server's culture; an unparsable date returns without
			// saving.
			if (!DateTime.TryParse(txtAddEffectiveDate.Text, out effectiveDate))
			{
				return;
			}

			if (!decimal.TryParse(txtAddFee.Text, out fee))
			{
				return;
			}

			fee = decimal.Round(fee, 2);

			if (fee < 0 || fee > 9999.99M)
			{
				return;
			}

			//Get the services
			var carrierServiceSpecialServiceIDs = GetCarrierServiceSpecialServiceIDsFromAddGrid();

			//Format them as an xml list
			string xmlList = FormatIDsAsXmlForProc(carrierServiceSpecialServiceIDs);

			//Get the admin history description
			string adminHistoryDescription = GetAdminHistoryDescription(carrierAbbreviation, specialServiceName, GetServiceNamesFromAddGrid());

			//Call the DB function
			SpecialServiceHelper.AddSpecialServiceCorpRate(
				 fee,
				 effectiveDate,
				 xmlList,
				 adminHistoryDescription
				 );

			//Reload grid
			LoadGrid();
		}

		/// <summary>
		/// Edits the label on the cell if the effective date is the minimum date.  This means they are using the pub rate and have no cost.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void SSCorpRates_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// A rate row whose date column renders as DateTime.MinValue in long-date format
				// marks a carrier service with no corp rate.
				var effectiveDateMinValue = DateTime.MinValue.ToString("D");

				// This compares rendered text, so cell 5 must use the same "D" format and culture
				// as this line or the match never occurs.
				if (e.Row.Cells[5].Text.Equals(effectiveDateMinValue))
				{
					// Removing the checkbox keeps these rows from being selected; the grid readers
					// skip them because the "as CheckBox" cast gives null.
					e.Row.Cells[0].Controls.Clear();
					e.Row.Cells[4].Text = "N/A";
					e.Row.Cells[5].Text = "Currently Using Pub Rate";
				}
			}
		}

		/// <summary>
		/// Format the admin history for when multiple services are selected.
		/// </summary>
		/// <param name="carrierAbbreviation"></param>
		/// <param name="specialService"></param>
		/// <param name="specialServiceNames"></param>
		/// <returns></returns>
		protected string GetAdminHistoryDescription(string carrierAbbreviation, string specialService, List<string> specialServiceNames)
		{
			// Exactly one name gives its name; zero or several both give "Multiple".
			if (specialServiceNames.Count == 1)
			{
				return String.Format("{0} - {1}: {2}", carrierAbbreviation, specialService, specialServiceNames[0]);
			}

			return String.Format("{0} - {1}: Multiple", carrierAbbreviation, specialService);
		}

		/// <summary>
		/// Format the admin history for when multiple services are selected.
		/// </summary>
		/// <param name="carrierAbbreviation"></param>
		/// <param name="specialService"></param>
		/// <param name="corpRates"></param>
		/// <returns></returns>
		protected string GetAdminHistoryDescription(string carrierAbbreviation, string specialService, List<SpecialServiceCorpRate> corpRates)
		{
			if (corpRates.Count == 1)
			{
				// Unlike the string overload, this format ends with a trailing space, which is
				// stored as part of the description.
				return String.Format("{0} - {1}: {2} ", carrierAbbreviation, specialService, corpRates[0].ServiceName);
			}

			return String.Format("{0} - {1}: Multiple", carrierAbbreviation, specialService);
		}

		/// <summary>
		/// Confirms the delete for a corp special service rate.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnDeleteConfirm_Click(object sender, EventArgs e)
		{
			#region "AdminHistory Processing"

			//Get the selected rates
			var carrierServiceSpecialServiceRates = GetCarrierServiceSpecialServiceRatesFromGrid();

			//Format them as an xml list
			string xmlList = FormatRatesAsXmlForDeletion(carrierServiceSpecialServiceRates);

			//Get the admin history description
			var adminHistoryDescription = GetAdminHistoryDescription(Carriers.SelectedValue, SpecialServices.SelectedValue, carrierServiceSpecialServiceRates);

			#endregion

			//Call the DB function
			SpecialServiceHelper.DeleteSpecialServiceCorpRates(
				 xmlList,
				 adminHistoryDescription
				 );

			//Reload grid
			LoadGrid();
		}
		#endregion
	}
}

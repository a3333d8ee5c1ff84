/*
 * Lets a user build the hazmat list for the current package, kept in a dsBaseClass object held in
 * session under "dsBase". Page_Load fetches that object on every request and, on the first
 * request, fills the lookup dropdown from the global hazmat list and binds the grid to the
 * package's hazmat table. Picking a lookup ID fills the form from the global definition, while the
 * grid's Edit command fills it from a package row. btnAdd validates, finds or creates the matching
 * row, copies the form into it, can also save it as a managed item, then rebinds and stores the
 * object back in session.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Engine;
using WeltaZo.Web.Support;
using WeltaZo.Web.Components;
using WeltaZo.Web.ManageItems;

namespace WeltaZo.Web
{
	/// <summary>
	/// Summary description for WebForm1.
	/// </summary>
	public partial class WebForm1 : BasePage
	{
		#region Member variables
		/// <summary>
		/// Replaced by a freshly loaded definition each time LoadHazmatForm(string) runs; the
		/// initial instance is not read before that.
		/// </summary>
		dsGlobalHazmat globalHazmat = new dsGlobalHazmat();
		/// <summary>
		/// Data access object used both to list every global hazmat lookup ID for the site and to
		/// load one definition by ID.
		/// </summary>
		dsSpecialServices glh = new dsSpecialServices();
		/// <summary>
		/// Set from session at the start of every request; because Page_Load runs before postback
		/// event handlers, the button and grid handlers use it directly.
		/// </summary>
		dsBaseClass dsBase;
		#endregion

		#region Event Handlers
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// A missing session object is turned into an exception so the catch below logs it
				// and shows the generic error message.
				dsBase = (dsBaseClass)Session["dsBase"];
				if (dsBase == null)
				{
					throw new ArgumentNullException("dsBase");
				}

				// Runs on every request and only covers check boxes that are direct children of
				// the form, not ones nested inside other containers.
				foreach (var ctrl in Form1.Controls)
				{
					if (ctrl is CheckBox)
					{
						((CheckBox)ctrl).InputAttributes.Add("class", "Flag");
					}
				}

				// The dropdown and grid are filled here only on the first request; after that the
				// grid is rebound only by an add or a delete.
				if (!this.Page.IsPostBack)
				{
					//Populate Hazmat Drop Down
					DataSet ds = glh.GetAllGlobalHazmat(this.CurrentSiteName);
					// The list is replaced only when the global table has rows. Index 0 is always
					// the "Select" placeholder, which is why other handlers treat SelectedIndex >
					// 0 as a real choice; Add(string) makes each item's text and value the same
					// lookup ID.
					if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
					{
						ddlItemLookupID.Items.Clear();
						ddlItemLookupID.Items.Add("Select");
						for (int i = 0; i < ds.Tables[0].Rows.Count; ++i)
						{
							ddlItemLookupID.Items.Add(ds.Tables[0].Rows[i]["GHItemLookupID"].ToString());
						}
					}

					if (AppHelper.HasRows(dsBase.HazmatDataSet))
					{
						DataGrid1.DataSource = dsBase.HazmatDataSet.Tables[0].DefaultView;
						DataGrid1.DataBind();
					}

					this.btnClose.Attributes.Add("onclick", "javascript:window.close();");
					// Saving to the managed item store stays off until a real lookup ID is picked
					// in ddlItemLookupID_SelectedIndexChanged.
					SaveItem.Enabled = false;
				}
			}
			catch (Exception err)
			{
				// Exceptions are wrapped in TransactionException unless they already are one, so
				// the logger always receives that type; the user sees only a generic message.
				TransactionException exc = err as TransactionException ?? new TransactionException(err);
				new TransactionExceptionLogger().Log(exc);
				ShowFeedBack("An unexpected error occurred", true);
			}
			
		}
		#endregion

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
		}
		#endregion

		#region Miscelaneous Methods
		
		/// <summary>
		/// Clears every data entry control and puts both code dropdowns back on their first item;
		/// the lookup ID dropdown, the regulation indicator and the SaveItem box are left as they
		/// are.
		/// </summary>
		private void ResetForm()
		{
			GHProperShippingName.Text = string.Empty;
			GHTechnicalName.Text = string.Empty;
			GHClassDivisionNumber.Text = string.Empty;
			GHSubriskClass.Text = string.Empty;
			GHUNIDNumber.Text = string.Empty;
			GHADRItemNumber.Text = string.Empty;
			GHQuantity.Text = string.Empty;
			GHAllPackedInOneFlag.Checked = false;
			GHConsignOfOverpacks.Checked = false;
			GHQValue.Text = string.Empty;
			GHReportableQuantity.Text = string.Empty;
			GHPackingType.Text = string.Empty;
			GHPackingGroup.Text = string.Empty;
			GHPackingInstructions.Text = string.Empty;
			GHPackagingType.Text = string.Empty;
			GHLabelsRequired.Text = string.Empty;
			GHTransportationMode.Text = string.Empty;
			GHCargoAircraftOnlyFlag.Checked = false;
			GHHandlingInformation.Text = string.Empty;
			GHAuthorizedContactName.Text = string.Empty;
			GHEmergencyPhone.Text = string.Empty;
			GHEmergencyPhoneContact.Text = string.Empty;

			ddlRegulatoryQuantityCode.SelectedIndex = 0;
			ddlUnitOfMeasure.SelectedIndex = 0;
		}

		private void LoadHazmatForm(string sGHItemLookupID)
		{
			// Loads this site's global definition for the chosen lookup ID.
			globalHazmat = glh.SetGlobalHazmatProperties(this.CurrentSiteName, sGHItemLookupID  );

			GHProperShippingName.Text = globalHazmat.GHProperShippingName;
			GHTechnicalName.Text = globalHazmat.GHTechnicalName;
			GHClassDivisionNumber.Text = globalHazmat.GHClassDivisionNumber;
			GHSubriskClass.Text = globalHazmat.GHSubriskClass;
			GHUNIDNumber.Text = globalHazmat.GHUNIDNumber;
			GHADRItemNumber.Text = globalHazmat.GHADRItemNumber;
			GHQuantity.Text = globalHazmat.GHQuantity.ToString();
			GHReportableQuantity.Text = globalHazmat.GHReportableQuantity;
			GHPackingType.Text = globalHazmat.GHPackingType;
			GHPackingGroup.Text = globalHazmat.GHPackingGroup;
			GHPackingInstructions.Text = globalHazmat.GHPackingInstructions;
			GHPackagingType.Text = globalHazmat.GHPackagingType;
			GHLabelsRequired.Text = globalHazmat.GHLabelsRequired;
			GHTransportationMode.Text = globalHazmat.GHTransportationMode;
			GHCargoAircraftOnlyFlag.Checked = globalHazmat.GHCargoAircraftOnlyFlag;
			GHHandlingInformation.Text = globalHazmat.GHHandlingInformation;
			GHAuthorizedContactName.Text = globalHazmat.GHAuthorizedContactName;
			GHEmergencyPhone.Text = globalHazmat.GHEmergencyPhone;
			GHEmergencyPhoneContact.Text = globalHazmat.GHEmergencyPhoneContact;
			// A missing Q value shows as an empty box.
			GHQValue.Text = globalHazmat.GHQValue.HasValue ? globalHazmat.GHQValue.ToString() : string.Empty;

			ddlUnitOfMeasure.ClearSelection();
			
			// The unit is selected only when it is one of the dropdown's values; otherwise the
			// cleared list keeps no explicit selection.
			if (ddlUnitOfMeasure.Items.FindByValue(globalHazmat.GHUnitOfMeasure) != null)
			{
				ddlUnitOfMeasure.Items.FindByValue(globalHazmat.GHUnitOfMeasure).Selected = true;
			}

			GHAllPackedInOneFlag.Checked = globalHazmat.GHAllPackedInOneFlag;
			
			// Any case of "y" checks the box. When the text is empty the box keeps its current
			// state, which is unchecked because the selection handler calls ResetForm first; the
			// overpack flag then serves as a fallback.
			if (!string.IsNullOrEmpty(globalHazmat.GHConsignOfOverpacks))
			{
				GHConsignOfOverpacks.Checked = globalHazmat.GHConsignOfOverpacks.Equals("y", StringComparison.InvariantCultureIgnoreCase);
			}

			if (!GHConsignOfOverpacks.Checked)
			{
				GHConsignOfOverpacks.Checked = globalHazmat.GHOverpackFlag;
			}

			ddlRegulatoryQuantityCode.ClearSelection();
			
			if (ddlRegulatoryQuantityCode.Items.FindByValue(globalHazmat.GHRegulatoryQuantityCode) != null)
			{
				ddlRegulatoryQuantityCode.Items.FindByValue(globalHazmat.GHRegulatoryQuantityCode).Selected = true;
			}
		}

		/// <summary>
		/// Fills the form from a row already in the package's session table, for the grid's Edit
		/// command. The Is...Null checks guard typed columns that may hold DBNull, since reading
		/// those through the typed properties throws.
		/// </summary>
		private void LoadHazmatForm(HazmatDataSet.HazmatTableRow item)
		{
			ddlItemLookupID.ClearSelection();
			// Rows keyed by shipping name plus technical name have no matching list entry, so the
			// lookup dropdown is then left with no selection.
			ListItem listItem = ddlItemLookupID.Items.FindByValue(item.GHItemLookupID);

			if (listItem != null)
			{
				listItem.Selected = true;
			}
			
			GHProperShippingName.Text = item.GHProperShippingName;
			GHTechnicalName.Text = item.GHTechnicalName;
			GHClassDivisionNumber.Text = item.GHClassDivisionNumber;
			GHSubriskClass.Text = item.GHSubriskClass;
			GHUNIDNumber.Text = item.GHUNIDNumber;
			GHADRItemNumber.Text = item.GHADRItemNumber;
			GHQuantity.Text = item.GHQuantity.ToString();
			GHReportableQuantity.Text = item.GHReportableQuantity;
			GHPackingType.Text = item.GHPackingType;
			GHPackingGroup.Text = item.GHPackingGroup;
			GHPackingInstructions.Text = item.GHPackingInstructions;
			GHPackagingType.Text = item.GHPackagingType;
			GHLabelsRequired.Text = item.GHLabelsRequired;
			GHTransportationMode.Text = item.GHTransportationMode;
			GHCargoAircraftOnlyFlag.Checked = item.GHCargoAircraftOnlyFlag;
			GHHandlingInformation.Text = item.GHHandlingInformation;
			GHAuthorizedContactName.Text = item.GHAuthorizedContactName;
			GHEmergencyPhone.Text = item.GHEmergencyPhone;
			GHEmergencyPhoneContact.Text = item.GHEmergencyPhoneContact;
			GHQValue.Text = !item.IsGHQValueNull() ? item.GHQValue.ToString() : string.Empty;
			ddlUnitOfMeasure.ClearSelection();

			if (!item.IsGHUnitOfMeasureNull() && ddlUnitOfMeasure.Items.FindByValue(item.GHUnitOfMeasure) != null)
			{
				ddlUnitOfMeasure.Items.FindByValue(item.GHUnitOfMeasure).Selected = true;
			}

			GHAllPackedInOneFlag.Checked = item.GHAllPackedInOneFlag;
			
			if (!item.IsGHConsignOfOverpacksNull() && !string.IsNullOrEmpty(item.GHConsignOfOverpacks))
			{
				GHConsignOfOverpacks.Checked = item.GHConsignOfOverpacks.Equals("y", StringComparison.InvariantCultureIgnoreCase);
			}

			if (!GHConsignOfOverpacks.Checked)
			{
				GHConsignOfOverpacks.Checked = !item.IsGHOverpackFlagNull() && item.GHOverpackFlag;
			}

			ddlRegulatoryQuantityCode.ClearSelection();			
			
			if (!item.IsGHRegulatoryQuantityCodeNull() && ddlRegulatoryQuantityCode.Items.FindByValue(item.GHRegulatoryQuantityCode) != null)
			{
				ddlRegulatoryQuantityCode.Items.FindByValue(item.GHRegulatoryQuantityCode).Selected = true;
			}
		}

		/// <summary>
		/// Accepts only numbers strictly between 0 and 1, parsed with the current culture: "0.5"
		/// passes, while "0", "1", "" and "abc" fail.
		/// </summary>
		private bool IsValidQValue(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}

			decimal val;
			if (!decimal.TryParse(value, out val))
			{
				return false;
			}

			return val > decimal.Zero && val < decimal.One;
		}

		/// <summary>
		/// True when the box is checked or any row already in the package has the flag, so once one
		/// all-packed-in-one row exists, every later add needs a valid Q value.
		/// </summary>
		protected bool IsAllPackedInOne(dsBaseClass dsBase)
		{
			if (this.GHAllPackedInOneFlag.Checked)
			{
				return true;
			}

			return dsBase.HazmatDataSet.HazmatTable.Count(x => x.GHAllPackedInOneFlag) > 0;
		}
		#endregion

		#region Menu Button Event Handlers
		/// <summary>
		/// The two hand-made checks return before Page.Validate because Page.Validate reruns every
		/// validator and would overwrite the IsValid = false set here. For example, a Q value of
		/// "1.5" stops the add when any row is packed in one.
		/// </summary>
		protected void btnAdd_Click(object sender, System.EventArgs e)
		{
			if (this.IsAllPackedInOne(dsBase))
			{
				if (!this.IsValidQValue(this.GHQValue.Text))
				{
					this.QValueValidator.IsValid = false;
					this.ShowFeedBack("Q Value is not valid. Must be between 0 and 1.", true);
					return;
				}
			}

			// Input that does not parse counts as zero, so "solmeren" is rejected the same way as an
			// empty box.
			if (this.GHQuantity.Text.MakeDecimalOrZero() <= decimal.Zero)
			{
				this.QuantityValidator.IsValid = false;
				this.ShowFeedBack("Quantity is required.", true);
				return;
			}

			this.Page.Validate();

			if (!this.Page.IsValid)
			{
				return;
			}

			try
			{
				bool isNew;
				// MakeNew has already added a new row to the table, so only existing rows need the
				// rename check below.
				HazmatDataSet.HazmatTableRow row = GetNewOrExistingHazmatItem(dsBase, out isNew);

				if (!isNew)
				{
					// Case-insensitive compare: if the name or technical name of an existing row
					// was edited, the package record stored under the old pair is deleted before
					// the row takes the new values.
					if (string.Compare(row.GHProperShippingName, this.GHProperShippingName.Text, true) != 0
						|| string.Compare(row.GHTechnicalName, this.GHTechnicalName.Text, true) != 0)
					{
						PackageHazmatHelper.DeleteIfExists(dsBase.SiteName, dsBase.OrderNumber, 
							dsBase.ShipmentNumber, dsBase.CurrentPackage, row.GHProperShippingName, row.GHTechnicalName);
					}
				}

				row.SiteName = this.CurrentSiteName;
				row.GHRegulationIndicator = ddlRegulationIndicator.SelectedValue;
				row.GHProperShippingName = GHProperShippingName.Text;
				row.GHTechnicalName = GHTechnicalName.Text;
				row.GHClassDivisionNumber = GHClassDivisionNumber.Text;
				row.GHSubriskClass = GHSubriskClass.Text;				
				row.GHUNIDNumber = GHUNIDNumber.Text;
				row.GHADRItemNumber = GHADRItemNumber.Text;
				row.GHQuantity = this.GHQuantity.Text.MakeDecimalOrZero();				
				row.GHUnitOfMeasure = ddlUnitOfMeasure.SelectedValue;
				row.GHReportableQuantity = GHReportableQuantity.Text;
				row.GHAllPackedInOneFlag = GHAllPackedInOneFlag.Checked;

				// The Q value is written only while the flag is checked; otherwise an existing row
				// keeps whatever value it had.
				if (GHAllPackedInOneFlag.Checked)
				{
					row.GHQValue = GHQValue.Text.MakeDecimalOrZero();
				}
				
				// Only ever sets the consign text to "Y" and the overpack flag to true; an
				// unchecked box leaves both columns as they were.
				if (GHConsignOfOverpacks.Checked)
				{
					row.GHConsignOfOverpacks = "Y";
					row.GHOverpackFlag = true;
				}

				row.GHPackingType = GHPackingType.Text;					
				row.GHPackingGroup = GHPackingGroup.Text;					
				row.GHPackingInstructions = GHPackingInstructions.Text;					
				row.GHPackagingType = GHPackagingType.Text;					
				row.GHLabelsRequired = GHLabelsRequired.Text;					
				row.GHTransportationMode = GHTransportationMode.Text;					
				row.GHCargoAircraftOnlyFlag = GHCargoAircraftOnlyFlag.Checked;					
				row.GHHandlingInformation = GHHandlingInformation.Text;					
				row.GHAuthorizedContactName = GHAuthorizedContactName.Text;					
				row.GHEmergencyPhone = GHEmergencyPhone.Text;					
				row.GHEmergencyPhoneContact = GHEmergencyPhoneContact.Text;					
				row.GHRegulatoryQuantityCode = ddlRegulatoryQuantityCode.SelectedItem.Value;					

				// Commits the new or edited row, so the table holds it as unchanged data before it
				// is bound and stored in session.
				dsBase.HazmatDataSet.HazmatTable.AcceptChanges();
				dsBase.IsHazmat = true;
				
				if (SaveItem.Checked)
				{
					// Finds the managed item by the dropdown text, which equals its value, then
					// copies every column that both tables share from the row into the item's
					// first row before saving.
					DataTable hazmat = ManageItemHelper.FindItem(this.CurrentSiteName, ddlItemLookupID.SelectedItem.Text, ManageItemEnum.Hazmat);
					
					for (int i = 0; i < hazmat.Columns.Count; ++i)
					{
						DataColumn column = hazmat.Columns[i];

						if (dsBase.HazmatDataSet.Tables[0].Columns.Contains(column.ColumnName))
						{
							hazmat.Rows[0][column.ColumnName] = row[column.ColumnName];
						}
					}
	
					ManageItemHelper.SaveItem(hazmat, ManageItemEnum.Hazmat);
				}

				DataGrid1.DataSource = dsBase.HazmatDataSet.Tables[0].DefaultView;
				DataGrid1.DataBind();
				// Writes the updated object back to session so the next request sees the change.
				Session["dsBase"] = dsBase;				
				
				// Returns the dropdown to the "Select" placeholder and clears the form for the
				// next entry.
				if (ddlItemLookupID.Items.Count > 0)
				{
					ddlItemLookupID.SelectedIndex = 0;
				}
				
				ResetForm();
				this.HideFeedBack();
			}
			catch (Exception err)
			{
				TransactionException exc = err as TransactionException ?? new TransactionException(err);
				new TransactionExceptionLogger().Log(exc);
				ShowFeedBack("Unable to add item", true);
			}
		}

		/// <summary>
		/// Finds the row by key, matched case-insensitively: the selected lookup ID when a real one
		/// is picked, otherwise the shipping name and technical name joined with no separator, so
		/// "Acetone" and "Solvent" give "AcetoneSolvent". If no row matches, a new one is added
		/// under that key and isNew is set.
		/// </summary>
		private HazmatDataSet.HazmatTableRow GetNewOrExistingHazmatItem(dsBaseClass dsBase, out bool isNew)
		{
			isNew = false;
			
			if (ddlItemLookupID.SelectedIndex > 0)
			{
				HazmatDataSet.HazmatTableRow row = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => string.Compare(x.GHItemLookupID, ddlItemLookupID.SelectedValue, true) == 0);

				if (row != null)
				{
					return row;
				}
				else
				{
					isNew = true;
					return MakeNew(dsBase, ddlItemLookupID.SelectedValue);
				}
			}
			else
			{
				HazmatDataSet.HazmatTableRow row = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => string.Compare(x.GHItemLookupID, GHProperShippingName.Text + GHTechnicalName.Text, true) == 0);

				if (row != null)
				{
					return row;
				}
				else
				{
					isNew = true;
					return MakeNew(dsBase, GHProperShippingName.Text + GHTechnicalName.Text);
				}
			}
		}



		/// <summary>
		/// Adds the row to the table at once with only its key set; btnAdd fills in the other
		/// columns afterwards.
		/// </summary>
		private HazmatDataSet.HazmatTableRow MakeNew(dsBaseClass dsBase, string id)
		{
			HazmatDataSet.HazmatTableRow row = dsBase.HazmatDataSet.HazmatTable.NewHazmatTableRow();
			row.GHItemLookupID = id;
			dsBase.HazmatDataSet.HazmatTable.AddHazmatTableRow(row);
			return row;
		}
		#endregion

		#region Misc. Methods

		protected void ShowFeedBack(string message, bool isError)
		{
			this.PageFeedBack.Text = message;
			// Errors and successes differ only by CSS class.
			this.PageFeedBack.CssClass = isError ? "FeedBackError" : "FeedBackSuccess";
			this.PageFeedBack.Visible = true;
		}

		protected void HideFeedBack()
		{
			this.PageFeedBack.Text = string.Empty;
			this.PageFeedBack.CssClass = "FeedBackSuccess";
			this.PageFeedBack.Visible = false;
		}

		#endregion

		#region Misc Event Handlers

		protected void ddlItemLookupID_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Saving to the managed item store is only possible for an item chosen from the
				// global list.
				SaveItem.Enabled = (ddlItemLookupID.SelectedIndex > 0);
				if (ddlItemLookupID.SelectedIndex > 0)
				{
					// The form is cleared first so controls the loader may skip, such as the
					// consign check box when its text is empty, don't keep values from a previous
					// item.
					ResetForm();
					this.LoadHazmatForm(ddlItemLookupID.SelectedItem.Text);
				}
			}
			catch (Exception err)
			{
				TransactionException exc = err as TransactionException ?? new TransactionException(err);
				new TransactionExceptionLogger().Log(exc);
				ShowFeedBack("Unable to load item", true);
			}
		
		}

		private void DataGrid1_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			// Grid cell 0 holds the row key; for Delete, cells 1 and 2 are passed as the shipping
			// name and technical name of the stored package record.
			if (e.CommandName == "Edit")
			{
				// The key is trimmed and matched without regard to case, the same way rows are
				// found when adding.
				HazmatDataSet.HazmatTableRow row = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => string.Compare(x.GHItemLookupID, e.Item.Cells[0].Text.Trim(), true) == 0);
				if (row != null)
				{
					this.LoadHazmatForm(row);
				}
			}
			else if (e.CommandName == "Delete")
			{
				try
				{
					// The stored package record is removed first, then the session row, and then
					// the grid is rebound.
					PackageHazmatHelper.DeleteIfExists(dsBase.SiteName, dsBase.OrderNumber,
						dsBase.ShipmentNumber, dsBase.CurrentPackage, e.Item.Cells[1].Text, e.Item.Cells[2].Text);

					HazmatDataSet.HazmatTableRow row = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => string.Compare(x.GHItemLookupID, e.Item.Cells[0].Text.Trim(), true) == 0);

					if (row != null)
					{
						row.Delete();
						// AcceptChanges right after Delete removes the row from the table outright
						// rather than leaving it marked as deleted.
						dsBase.HazmatDataSet.HazmatTable.AcceptChanges();
					}

					DataGrid1.DataSource = dsBase.HazmatDataSet.Tables[0].DefaultView;
					DataGrid1.DataBind();
				}
				catch (Exception err)
				{
					TransactionException exc = err as TransactionException ?? new TransactionException(err);
					new TransactionExceptionLogger().Log(exc);
					ShowFeedBack("Unable to delete item", true);
				}
			}
		}


		protected void btnReset_Click(object sender, EventArgs e)
		{
			// Returns the lookup dropdown to the "Select" placeholder, which ResetForm does not
			// touch.
			ddlItemLookupID.SelectedIndex = 0;
			ResetForm();
		}

		#endregion
	}
}

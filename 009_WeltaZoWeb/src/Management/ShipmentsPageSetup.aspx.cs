/*
 * Lets users list, filter, create, edit and delete shipments page templates. The template grid
 * loads rows through ShipmentTemplateDataSource using the current site and the filter text.
 * Selecting a row loads that template into the edit panel: its items go to ItemGrid, and the
 * fields it already uses are removed from DSBaseFields. Save rebuilds the template from raw posted
 * form values rather than from the grid controls, turns its items into XML and stores it through
 * ShipmentsPageSetupHelper. Feedback reaches the user through client script functions registered
 * at startup.
 */
namespace WeltaZo.Web.Management
{
    using System;
    using System.Collections.Generic;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using WeltaZo.Web.Components;
    using WeltaZo.Web.Components.DomainControls;
    using WeltaZo.Web.Core;
    using WeltaZo.Web.Support;
    using System.Linq;

    public partial class ShipmentsPageSetup : BasePage
    {
        private DataServices dataServices = new DataServices();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on the first request are the base fields bound and the edit panel reset;
            // postbacks leave both as the handlers set them.
            if (!Page.IsPostBack)
            {
                this.InitializeData();
            }
        }

        private void InitializeData()
        {
            BindingHelper.BindShipmentsPageSetupFields(this.DSBaseFields);
            this.DisabledAndResetEditPanel();
        }

        /// <summary>
        /// Binds each item row's FieldType dropdown to all DomainType values and selects the row's
        /// stored type. That type is read from the row's FieldType data key, so FieldType must be
        /// among the grid's data key names.
        /// </summary>
        protected void ItemGrid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList DomainTypes = e.Row.FindControl("FieldType") as DropDownList;
                DomainTypes.Attributes["name"] = "FieldType";   //to match against dropdown boxes that are cloned to the bottom pager row, so that in GetInputItems we can drive off Form="FieldType"

               if (DomainTypes != null)
                {
                    DomainTypes.BindEnum<DomainType>();
                    DomainType fieldType = (DomainType)this.ItemGrid.DataKeys[e.Row.RowIndex].Values["FieldType"];
                    DomainTypes.SelectedValue = fieldType.ToString();
                }
            }
        }

        /// <summary>
        /// gets the numeric values of all the field domain types
        /// </summary>
        protected int[] GetDomainValues()
        {
            // Uses the same Enum.GetValues order as GetDomainDescriptions, so index i in both
            // arrays describes the same type. The cast to int requires an int-based enum.
            return System.Enum.GetValues(typeof(DomainType)).Cast<int>().ToArray();
        }

        protected string[] GetDomainDescriptions()
        {
            var domainTypes = (DomainType[])System.Enum.GetValues(typeof(DomainType));

            var descriptions = new List<string>();
            foreach (var DomainType in domainTypes)
            {
                descriptions.Add(DomainType.ToFriendlyName());
            }

            return descriptions.ToArray<string>();
        }

        /// <summary>
        /// Runs on every select, so a rebind alone applies the current site and filter text.
        /// </summary>
        protected void ShipmentTemplateDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters["siteName"] = this.CurrentSiteName;
            e.InputParameters["filterText"] = this.filter.Text;
        }

        // Handles the adding of a new template with default items and puts that template into the edit panel
        protected void AddNewShipmentsPageItem_Click(object sender, EventArgs e)
        {
            InitializeNewTemplateInEditPanel();
            deleteButton.Visible = false;   // make sure the delete button isn't visible
            Cancel.Visible = true; //make sure the cancel button is visible
            this.ShipmentTemplateGrid.SelectedIndex = -1;
            this.ShipmentTemplateGrid.SetPageIndex(0);
            ScriptManager.RegisterStartupScript(this, typeof(Page), "refreshGrid", "RefreshGrid();", true);
        }

        // Handles the retrieval of a template who's row has been clicked from the grid and puts that selected template into the edit detail panel
        protected void ShipmentTemplatedGrid_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Select")
            {
                // The command argument is parsed as the template ID; a non-numeric value throws
                // here.
                ShipmentPageTemplate template = ShipmentsPageSetupHelper.Get(int.Parse(e.CommandArgument.ToString()));

                BindTemplateToEditPanel(template);
                deleteButton.Visible = true; //make sure the delete button is visible
                Cancel.Visible = true; //make sure the cancel button is visible
            }
        }

        protected void BindTemplateToEditPanel(ShipmentPageTemplate template)
        {
            this.ItemGrid.DataSource = template.inputItems;
            this.ItemGrid.DataBind();
            // DSBaseFields is rebound before the removals, so fields removed for an earlier
            // template come back. Fields this template already uses are then removed, and the list
            // offers only unused ones.
            BindingHelper.BindShipmentsPageSetupFields(this.DSBaseFields);

            foreach (ShipmentPageInputItem item in template.inputItems)
            {
                if (this.DSBaseFields.Items.FindByText(item.Field) != null)
                {
                    this.DSBaseFields.Items.Remove(item.Field);
                }
            }

            this.TemplateName.Text = template.Name;
            this.TemplateID.Text = template.ID.ToString();
            this.LockCarrierFields.Checked = template.LockCarrierFields;

            ScriptManager.RegisterStartupScript(this, typeof(Page), "refreshGrid", "RefreshGrid();", true);

            this.EditPanel.Visible = true;
        }

        protected ShipmentPageTemplate GetTemplateFromEditPanel()
        {
            // The template is rebuilt from the panel and the posted form. An empty TemplateID, as
            // InitializeNewTemplateInEditPanel leaves it, gives ID 0. Sites and Workstations are
            // read from Request.Form by name, not from the dropdown controls.
            string templateName = this.TemplateName.Text;

            List<ShipmentPageInputItem> inputItems = this.GetInputItems();

            ShipmentPageTemplate template = new ShipmentPageTemplate();
            template.Name = templateName;
            template.inputItems = inputItems;

            if (string.IsNullOrEmpty(this.TemplateID.Text))
            {
                template.ID = 0;
            }
            else
            {
                template.ID = int.Parse(this.TemplateID.Text);
            }

            template.SiteName = Request.Form["Sites"];
            template.WorkstationName = Request.Form["Workstations"];
            template.LockCarrierFields = this.LockCarrierFields.Checked;
            return template;
        }

        protected void InitializeNewTemplateInEditPanel()
        {
            //Bind grid to defaults
            ItemGrid.DataSource = ShipmentsPageSetupHelper.GetDefaultShipmentsPageItems();
            ItemGrid.DataBind();

            //Clear other bound values
            this.TemplateName.Text = string.Empty;
            this.TemplateID.Text = string.Empty;

            //Show the panel
            this.EditPanel.Visible = true;
        }

        /// <summary>
        /// Sets the edit panel back to an initial state
        /// </summary>
        protected void DisabledAndResetEditPanel()
        {
            // Unbind the data grid
            this.ItemGrid.DataSource = new List<ShipmentPageInputItem>();
            this.ItemGrid.DataBind();
            this.TemplateName.Text = string.Empty;
            this.TemplateID.Text = string.Empty;
            this.EditPanel.Visible = false;
        }

        /// <summary>
        /// Retrieves the grid of input items and returns them as a list of shipment page input objects
        /// </summary>
        protected List<ShipmentPageInputItem> GetInputItems()
        {
            // Each key holds one comma-joined value per row, and the six arrays are matched by
            // index.
            string[] Types = (Request.Form["FieldType"] ?? string.Empty).Split(',');       // gets a collection of the contents of each DomainType dropdown
            string[] Names = (Request.Form["Name"] ?? string.Empty).Split(',');
            string[] Fields = (Request.Form["fieldid"] ?? string.Empty).Split(',');
            string[] Bold = (Request.Form["BoldValue"] ?? string.Empty).Split(',');
            string[] Required = (Request.Form["RequiredValue"] ?? string.Empty).Split(',');
            string[] Readonly = (Request.Form["ReadonlyValue"] ?? string.Empty).Split(',');

            List<ShipmentPageInputItem> items = new List<ShipmentPageInputItem>();

            for (int i = 0; i < Types.Length; i++)
            {
                DomainType currentType;
                // With no FieldType posted, the split yields one empty string, TryParse fails and
                // an empty list is returned.
                if (Enum.TryParse<DomainType>(Types[i], out currentType))
                {
                    ShipmentPageInputItem item = new ShipmentPageInputItem();

                    // Position is the 1-based index among all posted rows. A row whose type does
                    // not parse is skipped but still uses up its number, so types valid at indexes
                    // 0 and 2 get positions 1 and 3.
                    item.Position = i + 1;
                    item.Name = Names[i];
                    item.Field = Fields[i];
                    item.FieldType = currentType;
                    // A flag is true only when its posted value is exactly "on".
                    item.Bold = Bold[i] == "on" ? true : false;
                    item.Required = Required[i] == "on" ? true : false;
                    item.Readonly = Readonly[i] == "on" ? true : false;

                    items.Add(item);
                }
            } 

            return items;
        }

        /// <summary>
        /// Returns a list of the items whose fields are available base fields, without duplicates
        /// </summary>
        protected List<ShipmentPageInputItem> CleanInputItems(List<ShipmentPageInputItem> items)
        {
            // Keeps the first item for each field listed in DSBaseFields and drops later
            // duplicates, keeping the original order. Example: fields A, B, A with only A listed
            // return just the first A.
            List<string> Fieldnames = new List<string>();
            List<ShipmentPageInputItem> returnItems = new List<ShipmentPageInputItem>();
            foreach (ShipmentPageInputItem item in items)
            {
                if (this.DSBaseFields.Items.FindByText(item.Field) != null && !Fieldnames.Contains(item.Field))
                {
                    Fieldnames.Add(item.Field);
                    returnItems.Add(item);
                }
            }
            return returnItems;
        }

        protected void ShipmentTemplatedGrid_PreRender(object sender, EventArgs e)
        {
            // ItemGrid's bottom pager row, where FieldType dropdowns are cloned, is made visible
            // whenever the grid has one.
            GridViewRow row = this.ItemGrid.BottomPagerRow;
            if (row != null)
            {
                row.Visible = true;
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            try
            {
                var template = this.GetTemplateFromEditPanel();
                // The XML is built before this check, but an empty posted workstation stops the
                // save and only shows the error script.
                var xml = TemplateToXml(template);

                if (string.IsNullOrEmpty(template.WorkstationName))
                {
                    ScriptManager.RegisterStartupScript(this, typeof(Page), "TemplateWorkstationErrorMessage", "TemplateWorkstationErrorMessage(true);", true);
                    return;
                }

                ShipmentsPageSetupHelper.SaveTemplate(template.ID, template.Name, template.SiteName, template.WorkstationName, template.LockCarrierFields, xml);
                // Rebinding through the data source reloads the template list after the save.
                ShipmentTemplateGrid.DataSourceID = "ShipmentTemplateDataSource";

                this.ShipmentTemplateGrid.DataBind();
                this.EditPanel.Visible = true;
                ScriptManager.RegisterStartupScript(this, typeof(Page), "TemplateSavedMessage", "TemplateSavedMessage(true);", true);
            }
            catch (Exception ex)
            {
                // A TransactionException is logged as it is; any other exception is wrapped first.
                TransactionException tex = ex as TransactionException;
                if (tex == null)
                {
                    tex = new TransactionException(ex);
                }

                TransactionExceptionLogger log = new TransactionExceptionLogger();
                log.Log(tex);

                ScriptManager.RegisterStartupScript(this, typeof(Page), "TemplateErrorMessage", "TemplateErrorMessage(true);", true);
            }
        }

        /// <summary>
        /// Builds the XML by string concatenation. Field and Name go through
        /// SecurityElement.Escape, which escapes quotes, ampersands and angle brackets. Domain is
        /// the enum name, and the flags format as True or False. Null or empty items give an empty
        /// ShipmentsPageItems element.
        /// </summary>
        protected string TemplateToXml(ShipmentPageTemplate template)
        {
            string xml = "<ShipmentsPageItems>";
            if (template.inputItems != null)
            {
                foreach (ShipmentPageInputItem item in template.inputItems)
                {
                    xml += string.Format("<Item Position=\"{0}\" Field=\"{1}\" Label=\"{2}\" Domain=\"{3}\" Bold=\"{4}\" Required=\"{5}\" Readonly=\"{6}\" />", item.Position, System.Security.SecurityElement.Escape(item.Field), System.Security.SecurityElement.Escape(item.Name), item.FieldType.ToString(), item.Bold, item.Required, item.Readonly);
                }
            }
            xml += "</ShipmentsPageItems>";
            return xml;
        }

        protected void Cancel_Click(object sender, EventArgs e)
        {
            this.DisabledAndResetEditPanel();
            ItemGrid.SelectedIndex = -1;
        }

        protected void Delete_Click(object sender, EventArgs e)
        {
            // Only the ID is used. The delete button is hidden for new templates, whose empty
            // TemplateID would give 0.
            ShipmentsPageSetupHelper.DeleteTemplate(this.GetTemplateFromEditPanel().ID);
            this.ShipmentTemplateGrid.DataBind();

            this.EditPanel.Visible = false;
            ScriptManager.RegisterStartupScript(this, typeof(Page), "TemplateDeletedMessage", "TemplateDeletedMessage(true);", true);
        }

        protected void filterButton_Click(object sender, EventArgs e)
        {
            this.ShipmentTemplateGrid.DataSource = null;     //unbind the data before setting the datasource id to refresh the datasource
            this.ShipmentTemplateGrid.DataSourceID = "ShipmentTemplateDataSource";
            this.ShipmentTemplateGrid.SelectedIndex = -1;
            this.ShipmentTemplateGrid.DataBind();
            // The filtered list starts on its first page with no row selected, and any template
            // being edited is discarded.
            this.ShipmentTemplateGrid.SetPageIndex(0);
            this.DisabledAndResetEditPanel();
        }
    }
}

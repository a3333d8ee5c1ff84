/*
 * An ASP.NET Web Forms page that shows one carrier service and edits it and its special services,
 * at company level when the SiteName request parameter is absent and for one site when it is
 * given. The first request calls BindData, which loads the service through ServiceHelper, fills
 * the form, and sets the statusData and notSelectedableSpecialServices fields that the grid's
 * RowDataBound handler reads for each row, so those fields must be set before the grid is bound.
 * The add, save, status, required and delete handlers write through ServiceHelper, and all but
 * save call BindData again so the page shows the stored state. SpecialServiceNameComparer makes
 * the name the identity of a special service, and the status helper counts, per special service
 * name, how many sites have it active or required.
 */
namespace WeltaZo.ManagementConsole.Views
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.Resources.Logging;
    using WeltaZo.ManagementConsole.Components;

    /// <summary>
    /// Displays the details of the service.
    /// </summary>
    public class ServiceDetailView : BasePage
    {
        /// <summary>
        /// Contains the status information for the special services for this view.
        /// </summary>
        protected Dictionary<string, CompanyServiceSpecialServiceStatusData> statusData;

        /// <summary>
        /// Contains the names of charges that cannot be changed.
        /// </summary>
        protected HashSet<string> notSelectedableSpecialServices;

        /// <summary>
        /// Control fields for the markup; each name must match a control ID in the .aspx so the
        /// page can assign the control to it.
        /// </summary>
        protected HtmlForm form1;
        protected Label ServiceDetailTitle;
        protected Label PageError;
        protected TextBox ServiceCode;
        protected CustomValidator ServiceCodeRequired;
        protected TextBox ServiceDescription;
        protected CustomValidator ServiceDescriptionRequired;
        protected Panel ServiceAttributesPanel;
        protected TextBox CarrierServiceCode;
        protected TextBox CarrierServiceDescription;
        protected DropDownList ServiceIndicatorList;
        protected DropDownList ServiceTypeList;
        protected DropDownList ServiceLevelList;
        protected TextBox ServiceTypeCode;
        protected Button Save;
        protected DropDownList AvailableSpecialServicesList;
        protected CheckBox AddToAllServices;
        protected Button AddSpecialService;
        protected GridView SpecialServicesGridView;
        protected Label currentActionText;
        protected HyperLink returnToCarrier;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceDetailView" /> class.
        /// </summary>
        public ServiceDetailView()
            : base(TabNames.Carriers) 
        { 
        }

        #region Page Events
        /// <summary> 
        /// Page Load 
        /// </summary>
        /// <param name="sender"> sender from Load event </param>
        /// <param name="e"> parameter from Load event </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are filled only on the first request; on postbacks the event handlers call
            // BindData themselves after changing data, so the values restored on postback are not
            // overwritten before the handler runs.
            if (!IsPostBack)
            {
                BindData();
            }

            // A site name marks site scope, which gets a different grid style.
            if (!string.IsNullOrEmpty(this.CurrentSiteName))
            {
                SpecialServicesGridView.CssClass = "DS-Table-Dark";
            }
        }
        #endregion Page Events

        #region Bind Data
        /// <summary>
        /// Gets the carrier abbreviation.
        /// </summary>
        protected string CurrentCarrierAbbreviation { get { return Request.Params["CarrierAbbreviation"] ?? string.Empty; } }

        /// <summary>
        /// Gets the servicecode.
        /// </summary>
        protected string CurrentServiceCode { get { return Request.Params["ServiceCode"] ?? string.Empty; } }

        /// <summary>
        /// Gets the sitename.
        /// </summary>
        protected string CurrentSiteName { get { return Request.Params["SiteName"] ?? string.Empty; } }

        /// <summary>
        /// Gets the scope of the call.
        /// </summary>
        protected string Scope { get { return Request.Params["SiteName"] ?? "Company"; } }

        /// <summary> 
        /// Bind Available Special Services 
        /// </summary>
        /// <param name="service">CarrierService</param>
        private void BindAvailableSpecialServices(CarrierService service)
        {
            // At site level the choices come from the company's carrier service, and at company
            // level from the system's, so a site can only pick from what the company has.
            var services = this.GetAvailableSpecialServices(service.CarrierAbbreviation, service.CarrierServiceCode);
            if (services != null)
            {
                // Removes repeated names and any name the service already has, both compared by
                // name only. Each list item uses the name as both text and value, which
                // AddSpecialService_Click reads back through the list's Text. Example: available
                // A, A, B, C with B already on the service gives items A and C.
                var specialServices = services
                    .Distinct(new SpecialServiceNameComparer())
                    .Except(service.CarrierSpecialServices, new SpecialServiceNameComparer())
                    .Select(x => new ListItem(x.Name, x.Name));

                // Runs only when the source returned a list; with null the dropdown keeps its
                // earlier items.
                this.AvailableSpecialServicesList.Items.Clear();
                this.AvailableSpecialServicesList.Items.AddRange(specialServices.ToArray());
            }
        }

        /// <summary>
        /// Gets the available special services.
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        /// <param name="carrierServiceCode">Carrier Service Code.</param>
        /// <returns>Enumerable of CarrierSpecialService.</returns>
        protected IEnumerable<CarrierSpecialService> GetAvailableSpecialServices(string carrierAbbreviation, string carrierServiceCode)
        {
            Integration.DataObjects.Management.CarrierService service;
            // A non-empty site name reads the company service; otherwise it reads the system
            // service, which is the level above the company.
            if (!string.IsNullOrEmpty(this.CurrentSiteName))
            {
                service = ServiceHelper.GetCompanyCarrierService(carrierAbbreviation, carrierServiceCode);
            }
            else
            {
                service = ServiceHelper.GetSystemCarrierService(carrierAbbreviation, carrierServiceCode);
            }

            // Null means no special services are defined, and the caller then leaves the dropdown
            // as it is.
            if (service.CarrierSpecialServices == null)
            {
                return null;
            }

            return service.CarrierSpecialServices.OrderBy(x => x.Name);
        }

        /// <summary>
        /// Binds the data.
        /// </summary>
        private void BindData()
        {
            var service = this.GetService();
            this.ServiceDetailTitle.Text = FormHelper.FormatMessage(string.Format("Edit Service: {0} - {1} ({2})", service.ServiceCode, service.ServiceDescription, this.Scope));
            this.currentActionText.Text = FormHelper.FormatMessage(string.Format("Apply changes to: {0} - {1} ({2})", service.ServiceCode, service.ServiceDescription, this.Scope));
            this.returnToCarrier.Text = string.Format("Return to carrier {0}", FormHelper.FormatMessage(service.CarrierAbbreviation));
            this.returnToCarrier.NavigateUrl = string.Format("CarrierDetailView.aspx?CarrierAbbreviation={0}", FormHelper.FormatParameter(service.CarrierAbbreviation));

            this.ServiceCode.Text = FormHelper.FormatMessage(service.ServiceCode);
            this.ServiceCode.Enabled = false;
            this.ServiceDescription.Text = FormHelper.FormatMessage(service.ServiceDescription);
            this.CarrierServiceCode.Text = FormHelper.FormatMessage(service.CarrierServiceCode);
            this.CarrierServiceCode.Enabled = false;
            this.CarrierServiceDescription.Text = FormHelper.FormatMessage(service.CarrierServiceDescription);
            this.CarrierServiceDescription.Enabled = false;

            // Index 1 is chosen unless IsInternational is false; if the property is nullable, null
            // also picks index 1.
            this.ServiceIndicatorList.SelectedIndex = service.IsInternational != false ? 1 : 0;
            // The list is filled from the enum names before a selection is set, because the
            // selection is matched by the enum's text.
            FormHelper.BindEnumItems(ServiceTypeList, typeof(CarrierServiceType));
            FormHelper.SetListSelectionByText(ServiceTypeList, service.ServiceType.ToString());
            FormHelper.SetListSelectionByValue(ServiceLevelList, service.ServiceLevel);
            this.ServiceTypeCode.Text = FormHelper.FormatMessage(service.ServiceTypeCode);

            // Only generic services allow editing the attributes panel; the same flag decides
            // below whether any special service names are locked.
            bool enableAtrributes = this.IsGeneric(service.CarrierAbbreviation, service.CarrierServiceCode);
            this.ServiceAttributesPanel.Enabled = enableAtrributes;
            // Adding to all services is offered only at company level, because the click handler
            // applies that option only when no site name is given.
            this.AddToAllServices.Enabled = this.Scope == "Company";

            this.BindAvailableSpecialServices(service);
            // Must come after BindAvailableSpecialServices so the count reflects the freshly
            // filled list; an empty list disables the button.
            this.AddSpecialService.Enabled = this.AvailableSpecialServicesList.Items.Count > 0;

            // Loaded by carrier and company service code even at site level, but the grid reads it
            // only when Scope is Company.
            statusData = CompanyServiceSpecialServiceStatusDataHelper.GetStatusData(service.CarrierAbbreviation, service.ServiceCode);

            // For a generic service no name is locked, so every row keeps its commands; otherwise
            // the fixed list from NotSelectableNames is locked.
            if (enableAtrributes)
            {
                this.notSelectedableSpecialServices = new HashSet<string>();
            }
            else
            {
                this.notSelectedableSpecialServices = CompanyServiceSpecialServiceStatusDataHelper.NotSelectableNames();
            }

            // With no special services the grid is not rebound and keeps its previous rows.
            if (service.CarrierSpecialServices != null)
            {
                this.SpecialServicesGridView.DataSource = this.GetBindingData(service);
                this.SpecialServicesGridView.DataBind();
            }
        }

        /// <summary>
        /// Indicates whether the carrier service is generic.
        /// </summary>
        /// <returns>True if it is generic; otherwise false.</returns>
        protected bool IsGeneric(string carrierAbbreviation, string carrierServiceCode)
        {
            // Kept as a page method so BindData and the delete handler share one test for
            // genericity.
            return ServiceHelper.IsGeneric(carrierAbbreviation, carrierServiceCode);
        }

        /// <summary>
        /// Gets the service corresponding to the parameters making up its key.
        /// </summary>
        /// <returns>The service.</returns>
        protected Integration.DataObjects.Management.CarrierService GetService()
        {
            // An empty site name means company scope; a site name loads that site's copy of the
            // service by the same carrier abbreviation and service code.
            if (this.CurrentSiteName.Length == 0)
            {
                return ServiceHelper.GetCompanyCarrierService(this.CurrentCarrierAbbreviation, this.CurrentServiceCode);
            }

            return ServiceHelper.GetSiteCarrierService(this.CurrentSiteName, this.CurrentCarrierAbbreviation, this.CurrentServiceCode);
        }

        /// <summary>
        /// Gets the data list that is bound to the view.
        /// </summary>
        /// <returns>The enumerable.</returns>
        protected IEnumerable<CarrierSpecialService> GetBindingData()
        {
            // Loads the service again from the request parameters so sorting works on current data
            // rather than on what was bound before.
            var service = this.GetService();
            return this.GetBindingData(service);
        }

        /// <summary>
        /// Gets the data list that is bound to the view.
        /// </summary>
        /// <param name="service">The service.</param>
        /// <returns>The enumerable.</returns>
        protected IEnumerable<CarrierSpecialService> GetBindingData(WeltaZo.Integration.DataObjects.Management.CarrierService service)
        {
            // Rows whose names are in NotViewableNames are hidden. Distinct keeps the first row
            // for each name, and the result is ordered by name. Returns null when the service has
            // no special services.
            if (service.CarrierSpecialServices != null)
            {
                HashSet<string> notviewable = CompanyServiceSpecialServiceStatusDataHelper.NotViewableNames();

                return service.CarrierSpecialServices
                    .Where(x => !notviewable.Contains(x.Name))
                    .Distinct(new SpecialServiceNameComparer()).OrderBy(x => x.Name);
            }

            return null;
        }
        #endregion Bind Data

        #region Event Handling for Controls
        /// <summary>
        /// Bind special services data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event parameter..</param>
        protected void SpecialServicesGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped; only data rows carry a
            // CarrierSpecialService.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var dataItem = e.Row.DataItem as CarrierSpecialService;

                if (dataItem != null)
                {
                    // Names in the locked set get their toggle links shown as disabled text and
                    // their delete control removed.
                    bool enableCommands = !this.notSelectedableSpecialServices.Contains(dataItem.Name);

                    // configure the Active/Inactive line item
                    var statusLabel = e.Row.FindControl("SpecialServiceStatus") as Label;
                    if (statusLabel != null)
                    {
                        statusLabel.Text = dataItem.IsActive ? "Active" : "Inactive";

                        // At company scope, an asterisk marks services whose sites disagree on
                        // active status (see MixedActiveStatus). RowCommand still treats "Active*"
                        // as active because it only checks the start of the text.
                        if ((this.Scope == "Company") && statusData.ContainsKey(dataItem.Name) && statusData[dataItem.Name].MixedActiveStatus)
                        {
                            statusLabel.Text += "*";       
                        }
                    }

                    // Relies on the grid's column layout: the third cell holds the status toggle
                    // link as its first control.
                    LinkButton link1 = e.Row.Cells[2].Controls[0] as LinkButton;
                    if (link1 != null)
                    {
                        if (enableCommands)
                        {
                            // The link names the action that will happen, so an active row shows
                            // "Inactivate".
                            link1.Text = dataItem.IsActive ? "Inactivate" : "Activate";
                            link1.Enabled = true;
                        }
                        else
                        {
                            link1.Text = "NA";
                            FormHelper.DisableLinkButton(link1);
                        }                    
                    }

                    // configure the Required/NotRequired line item
                    var requiredPanel = e.Row.FindControl("IsRequiredPanel") as Panel;
                    if (requiredPanel != null)
                    {
                        // At company scope the panel shows when at least one site requires the
                        // service; a name with no status entry keeps the panel's markup default.
                        if (this.Scope == "Company")
                        {
                            if (statusData.ContainsKey(dataItem.Name))
                            {
                                requiredPanel.Visible = statusData[dataItem.Name].CountOfRequiredAtSites > 0;
                                // The mixed marker follows the same rule as the asterisk, but for
                                // the required counts.
                                if (statusData[dataItem.Name].MixedRequiredStatus)
                                { 
                                    var requiredMixed = e.Row.FindControl("RequiredMixed") as Label;
                                    if (requiredMixed != null)
                                    {
                                        requiredMixed.Visible = true;
                                    }
                                }
                            }
                        }
                        else
                        { 
                            // At site level the row's own flag decides, and RowCommand later reads
                            // this visibility back as the current required value.
                            requiredPanel.Visible = dataItem.IsRequired;
                        }
                    }

                    // The fifth cell of the row holds the required toggle link; this index must
                    // follow the column layout.
                    LinkButton link2 = e.Row.Controls[4].Controls[0] as LinkButton;
                    if (link2 != null)
                    {
                        if (enableCommands)
                        {
                            link2.Text = dataItem.IsRequired ? "Optional" : "Required";
                            link2.Enabled = true;
                        }
                        else
                        {
                            link2.Text = "System";
                            FormHelper.DisableLinkButton(link2);
                        }
                    }

                    if (enableCommands)
                    {
                        // The last cell holds the delete control, and the message names the
                        // special service so the user can confirm the right row.
                        this.SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count - 1], "service: " + dataItem.Name);
                    }
                    else
                    {
                        // For locked rows the sixth cell's controls are removed, so the row has no
                        // delete command.
                        e.Row.Controls[5].Controls.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Bind event instructions to special services grid row command event.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event parameter..</param>
        protected void SpecialServicesGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Sorting is handled by SpecialServicesGridView_Sorting and deletion by
            // SpecialServicesGridView_RowDeleting, so these commands need nothing here.
            if (e.CommandName == "Sort")
            {
                return;
            }

            if (e.CommandName == "Delete")
            {
                return;
            }

            // The command argument is the row index, which selects both the data key, whose first
            // value is the special service name, and the row's controls.
            int index = Convert.ToInt32(e.CommandArgument);
            string specialServiceName = this.SpecialServicesGridView.DataKeys[index].Values[0].ToString();

            var statusLabel = SpecialServicesGridView.Rows[index].FindControl("SpecialServiceStatus") as Label;
            if (statusLabel == null)
            {
                // The current status can only be read from this label, so a row without it cannot
                // be processed.
                throw new ArgumentNullException("SpecialServiceStatus");
            }

            // The label text is the only source of the current state. "Active" and "Active*" count
            // as active, and "Inactive" does not, because it does not start with "Active".
            bool currentStatus = statusLabel.Text.StartsWith("Active", StringComparison.OrdinalIgnoreCase);
            // A Status command flips both the label and the value to store. Example: label
            // "Active*" becomes "Inactive" and false is saved.
            if (e.CommandName == "Status")
            {
                statusLabel.Text = currentStatus ? "Inactive" : "Active";
                currentStatus = !currentStatus;
            }

            var requiredPanel = SpecialServicesGridView.Rows[index].FindControl("IsRequiredPanel") as Panel;
            // A Required command flips the panel, and the panel's visibility becomes the required
            // value that is stored. Any other command saves both values unchanged.
            if (e.CommandName == "Required")
            {
                requiredPanel.Visible = !requiredPanel.Visible;
            }

            var isRequired = requiredPanel.Visible;

            // commit to database
            ServiceHelper.SetSpecialServiceStatus(this.CurrentSiteName, this.CurrentCarrierAbbreviation, this.CurrentServiceCode, specialServiceName, currentStatus, isRequired);
            // Rebinds from the database so labels, links and counts match what was stored; this
            // also replaces the flipped label text.
            this.BindData();
        }

        /// <summary>
        /// Removes a special service from the service.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event parameter.</param>
        protected void SpecialServicesGridView_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            try
            {
                var service = this.GetService();
                string specialServiceName = SpecialServicesGridView.DataKeys[e.RowIndex].Values[0].ToString();
                // For a generic service at company scope, the special service is removed through a
                // call that takes only the carrier and the name, not the service code. Otherwise
                // it is removed from this one company or site service.
                if (this.IsGeneric(service.CarrierAbbreviation, service.CarrierServiceCode) && (this.Scope == "Company"))
                {
                    ServiceHelper.DeleteGenericCarrierSpecialService(service.CarrierAbbreviation, specialServiceName);
                } 
                else
                {
                    if (this.CurrentSiteName.Length == 0)
                    {
                        ServiceHelper.DeleteSpecialServiceFromCompanyService(service.CarrierAbbreviation, service.ServiceCode, specialServiceName);                        
                    } 
                    else
                    {
                        ServiceHelper.DeleteSpecialServiceFromSiteService(this.CurrentSiteName, service.CarrierAbbreviation, service.ServiceCode, specialServiceName);
                    }
                }

                // Rebinding after the delete takes the place of the grid's own delete step.
                this.BindData();
                // Client scripts registered under the same type and key are added only once per
                // page, so a page shows at most one notification with this key.
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Removed.');});", true);
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown to the user as a notification instead of being
                // thrown.
                var sl = new SimpleLogging();
                sl.Log(ex);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Unable to remove');});", true);
            }
        }

        /// <summary>
        /// Bind and sort the special services grid view when user sort the grid.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Grid view sort event argument.</param>
        protected void SpecialServicesGridView_Sorting(object sender, GridViewSortEventArgs e)
        {
            // SortAndBind gets freshly filtered data, so hidden names stay out of the sorted grid
            // too.
            this.SortAndBind(this.SpecialServicesGridView, this.GetBindingData(), e);
        }

        /// <summary>
        /// Adds the selected special service to the service.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event parameters.</param>
        protected void AddSpecialService_Click(object sender, System.EventArgs e)
        {
            var service = this.GetService();
            // The dropdown's text is the selected item's value, which BindAvailableSpecialServices
            // set to the special service name.
            var addedSpecialService = this.AvailableSpecialServicesList.Text;

            if (service.CarrierSpecialServices != null)
            {
                // A name the service already has is ignored, comparing by name only, so the same
                // name is never added twice.
                if (service.CarrierSpecialServices.Contains(new CarrierSpecialService { Name = addedSpecialService }, new SpecialServiceNameComparer()))
                {
                    return;
                }
            }

            if (this.CurrentSiteName.Length == 0)
            {
                ServiceHelper.AddSpecialServiceToCompanyService(service.CarrierAbbreviation, service.ServiceCode, addedSpecialService);

                // With the option checked, the name is also added to every other company service
                // of this carrier, skipping the current service code because it was added just
                // above. It is then added to each site's copy of every company service of the
                // carrier, the current one included.
                if (this.AddToAllServices.Checked)
                {
                    var carrier = ServiceHelper.GetCompanyCarrier(service.CarrierAbbreviation);
                    foreach (var carrierService in carrier.CarrierServices)
                    {
                        if (carrierService.ServiceCode != service.ServiceCode)
                        {
                            ServiceHelper.AddSpecialServiceToCompanyService(carrierService.CarrierAbbreviation, carrierService.ServiceCode, addedSpecialService);
                        }
                    }

                    var siteNames = ServiceHelper.GetCompany().SiteNames;
                    foreach (var siteName in siteNames)
                    {
                        ServiceHelper.GetSiteCarrier(siteName, service.CarrierAbbreviation);
                        foreach (var carrierService in carrier.CarrierServices)
                        {
                            ServiceHelper.AddSpecialServiceToSiteService(siteName, carrierService.CarrierAbbreviation, carrierService.ServiceCode, addedSpecialService);
                        }
                    }
                }
            }
            else
            {
                // At site level only this site's service gets the new special service.
                ServiceHelper.AddSpecialServiceToSiteService(this.CurrentSiteName, service.CarrierAbbreviation, service.ServiceCode, addedSpecialService);
            }

            this.BindData();
        }

        /// <summary>
        /// The carrier service edit save.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event parameter.</param>
        protected void Save_Click(object sender, EventArgs e)
        {
            // The required validators are set by hand, so Page.IsValid becomes false when either
            // field is empty and the save is skipped.
            if (string.IsNullOrEmpty(this.ServiceCode.Text))
            {
                this.ServiceCodeRequired.IsValid = false;
            } 
            
            if (string.IsNullOrEmpty(this.ServiceDescription.Text))
            {
                this.ServiceDescriptionRequired.IsValid = false;
            }

            if (!Page.IsValid)
            {
                return;
            }

            try
            {
                // The stored service is loaded first, so its current carrier and service code
                // identify the record while the text boxes supply the new code and description.
                var service = this.GetService();
                if (this.CurrentSiteName.Length == 0)
                {
                    ServiceHelper.EditCompanyService(service.CarrierAbbreviation, service.ServiceCode, this.ServiceCode.Text, this.ServiceDescription.Text);
                }
                else
                {
                    ServiceHelper.EditSiteService(this.CurrentSiteName, service.CarrierAbbreviation, service.ServiceCode, this.ServiceCode.Text, this.ServiceDescription.Text);
                }

                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Saved.');});", true);
            }
            catch (Exception ex)
            {
                var sl = new SimpleLogging();
                sl.Log(ex);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Unable to saved changes');});", true);
            }
        }
        #endregion Event Handling for Controls
    }

    /// <summary>
    /// Custom comparer for the special service object.
    /// </summary>
    public class SpecialServiceNameComparer : IEqualityComparer<CarrierSpecialService>
    {
        /// <summary>
        /// Checks if two objects are the same.
        /// </summary>
        /// <param name="x">First object.</param>
        /// <param name="y">Second object.</param>
        /// <returns>True if they are the same; otherwise false.</returns>
        public bool Equals(CarrierSpecialService x, CarrierSpecialService y)
        {
            // Two special services are equal when their names match exactly, with case counting.
            // Both names must be non-null.
            return x.Name.Equals(y.Name);
        }

        /// <summary>
        /// Gets the hashcode of an object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>The hashcode.</returns>
        public int GetHashCode(CarrierSpecialService obj)
        {
            // Uses the name's hash so that services equal by name hash the same, which Distinct,
            // Except and Contains need.
            return obj.Name.GetHashCode();
        }
    }

    /// <summary>
    /// CompanyServiceSpecialServiceStatusData
    /// </summary>
    public class CompanyServiceSpecialServiceStatusData
    {
        /// <summary>
        /// Gets or sets SpecialServiceName.
        /// </summary>
        public string SpecialServiceName { get; set; }

        /// <summary>
        /// Gets or sets CountOfActiveAtSites.
        /// </summary>
        public int CountOfActiveAtSites { get; set; }

        /// <summary>
        /// Gets or sets CountOfInactiveAtSites.
        /// </summary>
        public int CountOfInactiveAtSites { get; set; }

        /// <summary>
        /// Gets or sets CountOfRequiredAtSites.
        /// </summary>
        public int CountOfRequiredAtSites { get; set; }

        /// <summary>
        /// Gets or sets CountOfNotRequiredAtSites.
        /// </summary>
        public int CountOfNotRequiredAtSites { get; set; }

        /// <summary>
        /// True only when some sites have the service active, some inactive, and the two counts
        /// differ. Examples: 3 and 2 give true; 2 and 2 give false; 5 and 0 give false.
        /// </summary>
        public bool MixedActiveStatus
        {
            get
            {
                if ((this.CountOfActiveAtSites > 0) && (this.CountOfInactiveAtSites > 0) && (this.CountOfActiveAtSites != this.CountOfInactiveAtSites))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Same rule as MixedActiveStatus applied to the required counts. Example: 1 site required
        /// and 4 not required give true.
        /// </summary>
        public bool MixedRequiredStatus
        {
            get
            {
                if ((this.CountOfRequiredAtSites > 0) && (this.CountOfNotRequiredAtSites > 0) && (this.CountOfRequiredAtSites != this.CountOfNotRequiredAtSites))
                {
                    return true;
                }

                return false;
            }
        }
    }

    /// <summary>
    /// CompanyServiceSpecialServiceStatusDataHelper
    /// </summary>
    internal sealed class CompanyServiceSpecialServiceStatusDataHelper
    {
        /// <summary>
        /// Initializes static members of the <see cref="CompanyServiceSpecialServiceStatusDataHelper"/> class.
        /// </summary>
        static CompanyServiceSpecialServiceStatusDataHelper() 
        {
        }
        
        /// <summary>
        /// Prevents a default instance of the <see cref="CompanyServiceSpecialServiceStatusDataHelper"/> class from being created.
        /// </summary>
        private CompanyServiceSpecialServiceStatusDataHelper()
        {
        }

        /// <summary>
        /// Gets the status data for a carrier/service from the database.
        /// </summary>
        /// <param name="carrierAbbreviation">The carrier abbreviation.</param>
        /// <param name="companyServiceCode">The service code.</param>
        /// <returns>The status data.</returns>
        public static Dictionary<string, CompanyServiceSpecialServiceStatusData> GetStatusData(string carrierAbbreviation, string companyServiceCode)
        {
            // The innermost query finds the carrier's special services by carrier abbreviation,
            // and the middle one keeps those attached to the company service with the given code.
            // The outer query joins each site's copy of that service and counts, per special
            // service name, the site rows that are active, inactive, required and not required.
            // Because of the grouping each name appears once.
            const string Query =
@"select 
	v2.SpecialServiceName,
	sum(case when t2.[Active] = 1 then 1 else 0 end) CountActive,
	sum(case when t2.[Active] = 0 then 1 else 0 end) CountInactive,
	sum(case when t2.[Required] = 1 then 1 else 0 end) CountRequired,
	sum(case when t2.[Required] = 0 then 1 else 0 end) CountNotRequired
from 
	rstSites 
	inner join rstSiteServices t1 on SiteID = Site_ID 
	inner join rstSiteSpecialServices t2 on t1.SiteServiceID = t2.SiteService_ID
	inner join 
	(
		select 
			t2.CompanyServiceID, 
			v1.CarrierServiceSpecialServiceID,
			v1.SpecialServiceName
		from 
		rstCompany t1 
		inner join rstCompanyServices t2 on t1.CompanyID = t2.Company_Id and t2.CompanyServiceCode = ?
		inner join rstCompanySpecialServices t3 on t2.CompanyServiceID = t3.CompanyService_ID 
		inner join 
		(
			select 
				CarrierServiceID, 
				CarrierServiceSpecialServiceID,
				SpecialServiceName
			from 
				rstCarriers
				inner join rstCarrierServices on CarrierId = Carrier_ID and CarrierAbbreviation = ? 
				inner join rstCarrierServicesSpecialServices on CarrierServiceID = CarrierService_ID 
				inner join rstSpecialServices on SpecialServiceID = SpecialService_ID 
		) v1 on t3.CarrierServiceSpecialService_ID = v1.CarrierServiceSpecialServiceID and t2.CarrierService_ID = v1.CarrierServiceID 
	) v2 on t1.CompanyService_ID = v2.CompanyServiceID and t2.CarrierServiceSpecialService_ID = v2.CarrierServiceSpecialServiceID 
group by 
	v2.SpecialServiceName";

            // Keyed by special service name, which RowDataBound uses to look up each grid row. A
            // name that no site uses has no entry, and an empty result gives an empty dictionary.
            var list = new Dictionary<string, CompanyServiceSpecialServiceStatusData>();
            using (var cn = new OleDbConnection(DataSources.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(Query, cn))
                {
                    // OleDb fills "?" markers by position and ignores parameter names, so the
                    // service code must be added first and the carrier abbreviation second,
                    // matching the order of the markers in the query.
                    cmd.Parameters.AddWithValue("@companyServiceCode", companyServiceCode);
                    cmd.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    using (OleDbDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // Ordinals 1 to 4 follow the order of the summed columns in the select
                            // list; column 0 is the name.
                            var s = new CompanyServiceSpecialServiceStatusData
                            {
                                SpecialServiceName = rdr["SpecialServiceName"].ToString(),
                                CountOfActiveAtSites = rdr.GetInt32(1),
                                CountOfInactiveAtSites = rdr.GetInt32(2),
                                CountOfRequiredAtSites = rdr.GetInt32(3),
                                CountOfNotRequiredAtSites = rdr.GetInt32(4)
                            };

                            // Add throws on a repeated key, which the grouping by name prevents.
                            list.Add(s.SpecialServiceName, s);
                        }
                    }  
                }
            }

            return list;
        }

        /// <summary>
        /// Gets the names of special charges that cannot be changed.
        /// </summary>
        /// <returns>The charge names.</returns>
        public static HashSet<string> NotSelectableNames()
        {
            // A new set is built on each call and compares names exactly, with case counting.
            // BindData uses it only for services that are not generic.
            return new HashSet<string> 
            {
                "Additional Handling - Weight",
                "Additional Handling - Length",
                "Additional Handling - Width",
                "Delivery Area Surcharge",
                "Delivery Area Surcharge - Extended",
                "Delivery Area Surcharge - ODA",
                "Delivery Area Surcharge Residential",
                "Extended Area Surcharge",
                "Extended Area Surcharge Residential",
                "Extended Service Area Surcharge",
                "Fuel Surcharge",
                "Ground Label Print Mode",
                "Large Package Surcharge",
                "Large Package Surcharge Residential",
                "Remote Area Surcharge",
                "Remote Area Surcharge - AK",
                "Remote Area Surcharge - Extended",
                "Remote Area Surcharge - HI",
                "Ship Alert",
                "Returns Plus Call Tag Service",
                "Third Party Billing Service"
            };
        }

        /// <summary>
        /// Gets the names of special charges that cannot be viewed.
        /// </summary>
        /// <returns>The charge names.</returns>
        public static HashSet<string> NotViewableNames()
        {
            // Names in this set never reach the grid, because GetBindingData filters them out
            // before binding. Matching is exact and case-sensitive.
            return new HashSet<string>
            {
                "Additional Handling Dom1-1",
                "Additional Handling Dom1-2",
                "Additional Handling Dom1-3",
                "Additional Handling Dom2",
                "Additional Handling - Weight Dom1-1",
                "Additional Handling - Weight Dom1-2",
                "Additional Handling - Weight Dom1-3",
                "Additional Handling - Weight Dom2",
                "Additional Handling - Length Dom1-1",
                "Additional Handling - Length Dom1-2",
                "Additional Handling - Length Dom1-3",
                "Additional Handling - Length Dom2",
                "Additional Handling - Width Dom1-1",
                "Additional Handling - Width Dom1-2",
                "Additional Handling - Width Dom1-3",
                "Additional Handling - Width Dom2",
                "Large Package Surcharge Dom1-1",
                "Large Package Surcharge Dom1-2",
                "Large Package Surcharge Dom1-3",
                "Large Package Surcharge Dom2",
                "Large Package Surcharge Residential Dom1-1",
                "Large Package Surcharge Residential Dom1-2",
                "Large Package Surcharge Residential Dom1-3",
                "Large Package Surcharge Residential Dom2"
            };
        }
    }
}

/*
 * Code-behind for a management page that lists one carrier's services, at company level or for one
 * site named by the SiteName query value, and lets a user add, delete, and activate or inactivate
 * them. The carrier and the site come from request parameters. An empty site name means company
 * scope throughout, and index 0 of the AppliesToList dropdown stands for the company. On first
 * load the page fills the site list, the available-services list and the services grid. Postbacks
 * then run the grid and button handlers, which call ServiceHelper and rebind through BindData.
 * Changing the applies-to selection redirects to this page with new query values instead of
 * rebinding in place, and direct OleDb queries check that a new code is free before it is added.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Web.WebPages;

namespace WeltaZo.ManagementConsole.Views
{
    using Components;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Resources.Logging;

    public partial class CarrierDetailView : BasePage
    {
        /// <summary>
        /// Maps a site service code to its rate shop group name and is built lazily by
        /// InitServiceRateShopMap. It is an instance field, so it lasts only for the current
        /// request.
        /// </summary>
        private Dictionary<string, string> ServiceRateShopMap; 
        /// <summary>
        /// Passes the Carriers tab name to the base page.
        /// </summary>
        public CarrierDetailView()
            : base(TabNames.Carriers)
        {   
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists and the grid are bound only on the first request. On postback their items
            // and selections come back from view state, so the handlers see what the user posted.
            if (!IsPostBack)
            {
                this.BindSiteNames();
                this.BindCarrierServices();
                if (CurrentCarrierAbbreviation != null)
                {
                    BindData(CurrentCarrierAbbreviation);
                }
            }

            // The dark table style is applied on every request, postbacks included, whenever a
            // site is in scope.
            if (!string.IsNullOrEmpty(CurrentSiteName))
            {
                ServicesGridView.CssClass = "DS-Table-Dark";                
            }
        }

        /// <summary>
        /// Never returns null: a missing parameter becomes an empty string, which the rest of the
        /// page treats as company scope.
        /// </summary>
        protected string CurrentSiteName
        {
            get
            {
                return Request.Params["SiteName"] ?? string.Empty;
            }
        }

        /// <summary>
        /// Request.Params is searched for the value, and a missing parameter gives an empty string
        /// rather than null.
        /// </summary>
        protected string CurrentCarrierAbbreviation
        {
            get
            {
                return Request.Params["CarrierAbbreviation"] ?? string.Empty;
            }
        }

        /// <summary>
        /// Returns an empty array when the service reports zero records, so callers can enumerate
        /// the result without a null check.
        /// </summary>
        private IEnumerable<CarrierServiceInfo> GetAvailableCarrierServiceInfo(CarrierServiceInfoScope scope, string carrierAbbreviation)
        {
            CarrierServiceInfoResult results = ServiceHelper.GetAvailableCarrierServiceInfo(scope, carrierAbbreviation);
            if (results.TotalRecords == 0)
            {
                return new CarrierServiceInfo[] { };
            }

            return results.CarrierServiceInfo;
        }

        private IEnumerable<string> GetSiteNamesByCarrier(string carrierAbbreviation)
        {
            // Asks for page 1 with the largest allowed page size so that one call returns every
            // matching site. The carrier abbreviation is the only filter value given.
            SiteInfoResult infoResult = ServiceHelper.GetSiteInfo(string.Empty, string.Empty, carrierAbbreviation, null, 1, ServiceHelper.MaximumPossiblePageSizeValue);
            if (infoResult.TotalRecords == 0)
            {
                return new string[] { };
            }

            return infoResult.SiteInfo.Select(x => x.SiteName);
        }

        private void BindSiteNames()
        {
            string carrierAbbreviation = this.CurrentCarrierAbbreviation;
            
            var names = new List<string>();
            IEnumerable<string> siteNames = this.GetSiteNamesByCarrier(carrierAbbreviation);
            names.AddRange(siteNames);

            this.AppliesToList.DataSource = names;
            this.AppliesToList.DataBind();
            // Inserted after DataBind so the bound data does not replace it. This makes index 0
            // the company entry that the delete and add handlers test with SelectedIndex == 0.
            this.AppliesToList.Items.Insert(0, "-- Company --");

            // Preselects the site from the query string by its display text. A name not in the
            // list leaves the company entry selected.
            if (!string.IsNullOrEmpty(this.CurrentSiteName))
            {
                ListItem selectedAppliesToListItem = this.AppliesToList.Items.FindByText(CurrentSiteName);
                if (selectedAppliesToListItem != null)
                {
                    selectedAppliesToListItem.Selected = true;
                }
            }

            // The all-sites checkbox is enabled only while the company entry is selected, which is
            // the only case where AddService_Click reads it.
            this.AddToAllSites.Enabled = (this.AppliesToList.SelectedIndex == 0);
        }

        private void BindCarrierServices()
        {
            AvailableServicesList.Items.Clear();
            // Scope follows the query string, not the dropdown. The two agree because changing the
            // dropdown redirects with the new SiteName.
            CarrierServiceInfoScope scope = string.IsNullOrEmpty(CurrentSiteName) ? CarrierServiceInfoScope.Company : CarrierServiceInfoScope.Site;

            IEnumerable<CarrierServiceInfo> data = this.GetAvailableCarrierServiceInfo(scope, CurrentCarrierAbbreviation);
            IEnumerable<ListItem> nonIntlLst, intlLst;

            // Site scope items show "ServiceCode - ServiceDescription" and carry the value
            // "CarrierServiceCode|ServiceCode", which the two Avail helpers below split. For
            // example, carrier code SOLMEREN with service X1 gives "SOLMEREN|X1". Domestic
            // services are added before international ones, and each group is sorted by service
            // code.
            if (scope == CarrierServiceInfoScope.Site)
            {
                nonIntlLst = data.Where(x => !x.IsInternational).OrderBy(x => x.ServiceCode).Select(x => new ListItem(string.Format("{0} - {1}", x.ServiceCode, x.ServiceDescription), x.CarrierServiceCode + "|" + x.ServiceCode));
                // Distinct drops repeated items. ListItem equality compares text and value, so two
                // rows with the same codes and description yield one entry.
                AvailableServicesList.Items.AddRange(nonIntlLst.Distinct().ToArray());

                intlLst = data.Where(x => x.IsInternational).OrderBy(x => x.ServiceCode).Select(x => new ListItem(string.Format("{0} - {1}", x.ServiceCode, x.ServiceDescription), x.CarrierServiceCode + "|" + x.ServiceCode));
                AvailableServicesList.Items.AddRange(intlLst.Distinct().ToArray());
            }
            else
            {
                // Company scope items show the carrier's own code and name and use the carrier
                // service code alone as the value. AddService_Click passes that value unchanged to
                // AddCompanyService.
                nonIntlLst = data.Where(x => !x.IsInternational).OrderBy(x => x.CarrierServiceCode).Select(x => new ListItem(string.Format("{0} - {1}", x.CarrierServiceCode, x.CarrierServiceName), x.CarrierServiceCode));
                AvailableServicesList.Items.AddRange(nonIntlLst.Distinct().ToArray());

                intlLst = data.Where(x => x.IsInternational).OrderBy(x => x.ServiceCode).Select(x => new ListItem(string.Format("{0} - {1}", x.CarrierServiceCode, x.CarrierServiceName), x.CarrierServiceCode));
                AvailableServicesList.Items.AddRange(intlLst.Distinct().ToArray());
            }
        }

        /// <summary>
        /// Fetches a single record (page 1, size 1) for the carrier in the query string and returns
        /// it, or returns null when no record matches.
        /// </summary>
        private CarrierInfo GetCarrierInfo()
        {
            string carrierAbbreviation = CurrentCarrierAbbreviation;
            CarrierInfoResult carrierResults = ServiceHelper.GetCarrierInfo(string.Empty, carrierAbbreviation, string.Empty, null, null, null, 1, 1);
            if (carrierResults.TotalRecords > 0)
            {
                return carrierResults.CarrierInfo.ElementAt(0);
            }

            return null;    
        }
        
        /// <summary>
        /// Rebinds the grid and then disables delete buttons for codes held by a rate shop group.
        /// The order matters because DisableDeleteCommand walks the rows that DataBind has just
        /// created.
        /// </summary>
        private void BindData(string carrierAbbreviation)
        {
            CarrierInfo carrier = this.GetCarrierInfo();
            
            ServicesGridView.DataSource = this.GetBindingData(carrier);
            ServicesGridView.DataBind();
            this.DisableDeleteCommand();
        }

        protected IEnumerable<CarrierServiceInfo> GetBindingData(CarrierInfo carrier)
        {
            // An empty site name selects the company-level services. The result is ordered by
            // carrier service code for display.
            CarrierServiceInfoResult results = ServiceHelper.GetCarrierServiceInfo(this.CurrentSiteName, carrier.CarrierAbbreviation);
            if (results.TotalRecords == 0)
            {
                return new CarrierServiceInfo[] { };
            }

            return results.CarrierServiceInfo.OrderBy(x => x.CarrierServiceCode);
        }

        protected void ServicesGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no data item, so only data rows are decorated.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CarrierServiceInfo sci = e.Row.DataItem as CarrierServiceInfo;
                if (sci != null)
                {
                    Label statusLabel = e.Row.FindControl("ServiceStatus") as Label;
                    if (statusLabel != null)
                    {
                        // ServicesGridView_RowCommand reads this text back to decide which way to
                        // toggle, so these exact strings matter.
                        statusLabel.Text = sci.IsActive ? "Active" : "Inactive";
                    }

                    // The toggle button is the first control of the fifth cell. Its caption names
                    // the opposite of the current state, so an inactive service shows "Activate".
                    LinkButton toggleLinkButton = e.Row.Cells[4].Controls[0] as LinkButton;
                    if (toggleLinkButton != null)
                    {
                        toggleLinkButton.Text = !sci.IsActive ? "Activate" : "Inactivate";
                    }

                    HyperLink editLink = e.Row.FindControl("EditServiceLink") as HyperLink;
                    if (editLink != null)
                    {
                        // The edit link passes the carrier and the service code to the detail
                        // page. It adds SiteName only in site scope, so the detail page opens in
                        // the same scope.
                        string nav = string.Format("ServiceDetailView.aspx?CarrierAbbreviation={0}&ServiceCode={1}", FormHelper.FormatParameter(sci.CarrierAbbreviation), FormHelper.FormatParameter(sci.ServiceCode));
                        if (CurrentSiteName.Length > 0)
                        {
                            nav += "&SiteName=" + FormHelper.FormatParameter(CurrentSiteName);
                        }
                        editLink.NavigateUrl = nav;
                    }

                    // SetDeleteConfirmMessage receives the last cell and a label naming the
                    // service. The seventh cell's link button also gets a browser confirm prompt,
                    // and cancelling it returns false, which stops the postback.
                    SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count - 1], "service: " + FormHelper.FormatMessage(sci.ServiceCode));
                    LinkButton deleteLinkButton = e.Row.Controls[6].Controls[0] as LinkButton;
                    if (deleteLinkButton != null)
                    {
                        deleteLinkButton.OnClientClick = string.Format("return confirm('Are you sure you want to delete service: {0}?')", FormHelper.FormatMessage(sci.ServiceCode));
                    }
                }
            }
        }

        /// <summary>
        /// Handles grid commands other than sort and delete, here the activate/inactivate toggle.
        /// The grid raises ServicesGridView_RowDeleting for the Delete command, so that case
        /// returns early.
        /// </summary>
        protected void ServicesGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Sort")
            {
                return;
            }

            if (e.CommandName == "Delete")
            {
                return;
            }

            // For the toggle command the argument is the row index, which is used to read the
            // grid's data keys. The first key value is the carrier abbreviation and the second is
            // the service code.
            int index = Convert.ToInt32(e.CommandArgument);
            
            string carrierAbbreviation = ServicesGridView.DataKeys[index].Values[0].ToString();
            string code = ServicesGridView.DataKeys[index].Values[1].ToString();

            // Throws when the row has no status label, because the toggle direction cannot be read
            // without it.
            Label l = ServicesGridView.Rows[index].FindControl("ServiceStatus") as Label;
            if (l == null)
            {
                throw new ArgumentNullException("ServiceStatus");
            }

            // The new status is the opposite of the displayed one: a row showing "Inactive" passes
            // true, and a row showing "Active" passes false. Rebinding afterwards refreshes the
            // labels and button captions.
            ServiceHelper.SetGenericCarrierServiceStatus(this.CurrentSiteName, carrierAbbreviation, code,  l.Text != "Active");
            this.BindData(carrierAbbreviation);
        }

        /// <summary>
        /// Deletes at company level when the company entry is selected. Otherwise it looks up the
        /// site service for the selected site and deletes that.
        /// </summary>
        protected void ServicesGridView_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            string carrierAbbreviation = ServicesGridView.DataKeys[e.RowIndex].Values[0].ToString();
            string code = ServicesGridView.DataKeys[e.RowIndex].Values[1].ToString();

            try
            {
                if (AppliesToList.SelectedIndex == 0)
                {
                    ServiceHelper.DeleteCompanyService(carrierAbbreviation, code);
                }
                else
                {
                    ServiceHelper.DeleteSiteService(ServiceHelper.GetManagementSiteService(AppliesToList.SelectedValue, carrierAbbreviation, code));
                }
                this.BindData(carrierAbbreviation);
                // The available-services list is rebuilt as well, so it reflects the service state
                // after the deletion.
                this.BindCarrierServices();
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Removed.');});", true);
            }
            catch (Exception ex)
            {
                // A company-level failure whose message contains "Msg 547" gets the "referenced by
                // another service code" warning. The warning uses the same type and key as the
                // generic error below, and ASP.NET keeps only the first script for a type/key
                // pair, so the warning is what shows. Every failure is logged.
                if (AppliesToList.SelectedIndex == 0 && ex.Message.Contains("Msg 547"))
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('warning', 'Unable to remove. Referenced by another service code');});", true);
                }
                var logger = new SimpleLogging();
                logger.Log(ex);
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Unable to remove or delete');});", true);
            }
        }

        protected void AddService_Click(object sender, EventArgs e)
        {
            // The validators are forced invalid by hand, which makes Page.IsValid false and shows
            // their messages. Whitespace-only input passes these checks and is then trimmed below.
            if (string.IsNullOrEmpty(NewServiceCode.Text))
            {
                NewServiceCodeRequired.IsValid = false;  
            }

            if (string.IsNullOrEmpty(NewServiceDescription.Text))
            {
                NewServiceDescriptionRequired.IsValid = false;
            }

            if (!Page.IsValid)
            {
                return;
            }

            string carrierAbbreviation = this.CurrentCarrierAbbreviation;
            string userCode = NewServiceCode.Text.Trim();
            string userDesc = NewServiceDescription.Text.Trim();
            
            // Index 0 is the company entry inserted by BindSiteNames.
            if (AppliesToList.SelectedIndex ==  0)
            {
                // The in-use checks run before the insert and stop with an error notification.
                // With AddToAllSites checked, the code must also be free as a site service code at
                // every site.
                if (this.IsCompanyServiceCodeInUse(carrierAbbreviation, userCode))
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Company service code already in use', 0);});", true);
                    return;
                }
                
                if (AddToAllSites.Checked && this.IsSiteServiceCodeInUse(carrierAbbreviation, userCode))
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Site service code already in use', 0);});", true);
                    return;
                }

                try
                {                    
                    // In company scope the selected value is the carrier service code alone, so it
                    // is passed without splitting.
                    ServiceHelper.AddCompanyService(carrierAbbreviation, AvailableServicesList.SelectedValue, userCode, userDesc, AddToAllSites.Checked);
                }
                catch
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Unable to add company service code', 0);});", true);
                    return;
                }
            }
            else
            {
                // Site scope checks the code only within the selected site.
                if (this.IsSiteServiceCodeInUseAtSite(AppliesToList.SelectedValue, carrierAbbreviation, userCode))
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Site service code already in use', 0);});", true);
                    return;
                }
                
                try
                {
                    // Site scope values are "CarrierServiceCode|ServiceCode", so only the part
                    // before the pipe is sent.
                    string carrierServiceCode = GetSelectedCarrierCodeFromAvail();
                    ServiceHelper.AddSiteService(AppliesToList.SelectedValue, carrierAbbreviation, carrierServiceCode, userCode, userDesc);
                }
                catch
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Unable to add site service code', 0);});", true);
                    return;
                }
            }

            // Reached only on success, because every failure path above returns early and leaves
            // the entered text in place for correction.
            this.BindData(carrierAbbreviation);
            NewServiceCode.Text = string.Empty;
            NewServiceDescription.Text = string.Empty;
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Saved.');});", true);
        }

        /// <summary>
        /// In site scope, AvailableServicesList values are "CarrierServiceCode|ServiceCode". In
        /// company scope they are the carrier code alone. For "SOLMEREN|X1" this returns "SOLMEREN". A value
        /// with no pipe, or one that starts with a pipe (idx 0), is returned whole.
        /// </summary>
        protected string GetSelectedCarrierCodeFromAvail()
        {
            if (AvailableServicesList.SelectedValue != null)
            {
                int idx = AvailableServicesList.SelectedValue.IndexOf("|");
                if (idx > 0)
                {
                    return AvailableServicesList.SelectedValue.Substring(0, idx);
                }
                else
                {
                    return AvailableServicesList.SelectedValue;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// This is the counterpart of GetSelectedCarrierCodeFromAvail. For "SOLMEREN|X1" it returns
        /// "X1". Without a pipe the whole value is used as the suggested code.
        /// </summary>
        protected string GetUserDefinedCodeFromAvail()
        {
            if (AvailableServicesList.SelectedValue != null)
            {
                int idx = AvailableServicesList.SelectedValue.IndexOf("|");
                if (idx > 0)
                {
                    return AvailableServicesList.SelectedValue.Substring(idx + 1);                    
                }
                else
                {
                    return AvailableServicesList.SelectedValue;
                }
            }
            return string.Empty;
        }

        protected void AppliesToList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Builds a new query with the carrier always and SiteName only for a real site.
            // Choosing the company entry therefore drops back to company scope.
            NameValueCollection queryParams = new NameValueCollection();
            queryParams.Add("CarrierAbbreviation", this.CurrentCarrierAbbreviation);
            if (AppliesToList.SelectedIndex > 0)
            {
                queryParams.Add("SiteName", AppliesToList.SelectedValue);
            }

            string url = "~/Views/CarrierDetailView.aspx" + queryParams.ToQueryString();
            
            // The redirect happens only for a URL local to this host, and an app-relative "~/"
            // path qualifies. The new request is not a postback, so Page_Load binds everything for
            // the new scope.
            if (new HttpRequestWrapper(Request).IsUrlLocalToHost(url))
            {
                Response.Redirect(url);
            }
        }

        /// <summary>
        /// Builds the map once per page instance. When a code appears in several groups, the first
        /// group's name is kept and later duplicates are skipped.
        /// </summary>
        private void InitServiceRateShopMap()
        {
            if (ServiceRateShopMap == null)
            {
                ServiceRateShopMap = new Dictionary<string, string>();
                var groups = ServiceHelper.ListRateShopGroups();
                if (groups != null)
                {
                    foreach (var g in groups)
                    {
                        if (g.Services != null)
                        {
                            foreach (SiteService svc in g.Services)
                            {
                                if (!ServiceRateShopMap.ContainsKey(svc.SiteServiceCode))
                                {
                                    ServiceRateShopMap.Add(svc.SiteServiceCode, g.Name); 
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The first cell's text of each grid row is taken as the site service code. If a rate shop
        /// group holds that code, the delete image button is disabled, grayed out and given a
        /// tooltip naming the group, so the code must be removed from the group before it can be
        /// deleted.
        /// </summary>
        private void DisableDeleteCommand()
        {
            InitServiceRateShopMap();
            foreach (GridViewRow r in ServicesGridView.Rows)
            {
                string siteServiceCode = r.Cells[0].Text;
                if (ServiceRateShopMap.ContainsKey(siteServiceCode))
                {
                    ImageButton deleteBtn = r.FindControl("ImageButtonDelete") as ImageButton;
                    if (deleteBtn != null)
                    {
                        deleteBtn.Enabled = false;
                        deleteBtn.ImageUrl = "../Content/Images/delete-gray.png";
                        deleteBtn.ToolTip = string.Format("Remove from RateShop `{0}` to delete", ServiceRateShopMap[siteServiceCode]);
                    }
                }
            }
        }

        protected void AvailableServicesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Suggests the service code from the part after the pipe, so "SOLMEREN|X1" gives "X1".
            // The code is selected on focus, so typing replaces it.
            NewServiceCode.Text = GetUserDefinedCodeFromAvail();
            NewServiceCode.Focus();
            NewServiceCode.Attributes.Add("onfocus", "this.select()");
            int index = AvailableServicesList.SelectedIndex; 
            // Item text has the form "code - description", and everything after the first dash,
            // trimmed, becomes the description. For example, "X1 - Next Day" gives "Next Day".
            // Text with no dash leaves the description unchanged.
            string text = AvailableServicesList.Items[index].Text;
            if (!string.IsNullOrEmpty(text))
            {
                if (text.Any(x => x == '-'))
                {
                    try
                    {
                        NewServiceDescription.Text = text.Substring(text.IndexOf('-') + 1).Trim();
                    }
                    catch
                    {
                        NewServiceDescription.Text = string.Empty; 
                    }
                }
            }
        }

        /// <summary>
        /// OleDb binds "?" placeholders by position and ignores parameter names, so the three
        /// values must be added in placeholder order: company code, carrier, carrier service code.
        /// </summary>
        protected bool IsCompanyServiceCodeInUse(string carrierAbbreviation, string code)
        {
            // The script returns 1 when the code already exists as a company service code, or when
            // another carrier has a current (unexpired) carrier service with that service code.
            // Otherwise it returns 0, as a single value that ExecuteScalar reads.
            string queryBuilder = "if exists(select 1 from rstCompanyServices where CompanyServiceCode = ?) begin \r\n" +
                                      "\tselect 1 as InUse \r\nend else begin \r\n" +
                                      "\tif exists(select 1 from rstCarriers inner join rstCarrierServices on CarrierID = Carrier_ID where CarrierAbbreviation <> ? and ServiceCode = ? and ExpirationDate is null) begin \r\n" +
                                              		"\t\tselect 1 as InUse\r\n" +
                                      				"\tend else begin \r\n" +
                                              		"\t\tselect 0 as InUse \r\n" +
                                      				"\tend \r\nend";
            
            // A connection is opened for each check and disposed when the using block ends.
            using (OleDbConnection conn = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(queryBuilder, conn))
                {
                    cmd.Parameters.AddWithValue("@companycode", code);
                    cmd.Parameters.AddWithValue("@carrier", carrierAbbreviation);
                    cmd.Parameters.AddWithValue("@carriercode", code);
                    
                    // The script selects a literal 1 or 0, so the scalar comes back as an int and
                    // the cast holds.
                    return 1 == (int)cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Runs the same test as IsCompanyServiceCodeInUse, but against site service codes at any
        /// site. The first placeholder is the site code.
        /// </summary>
        protected bool IsSiteServiceCodeInUse(string carrierAbbreviation, string code)
        {
            string queryBuilder = "if exists(select 1 from rstSiteServices where SiteServiceCode = ?) begin \r\n" +
                                      "    select 1 as InUse \r\nend else begin \r\n" +
                                      "    if exists(select 1 from rstCarriers inner join rstCarrierServices on CarrierID = Carrier_ID where CarrierAbbreviation <> ? and ServiceCode = ? and ExpirationDate is null) begin \r\n" +
                                              		"\t\tselect 1 as InUse\r\n" +
                                      				"\tend else begin \r\n" +
                                              		"\t\tselect 0 as InUse \r\n" +
                                      				"\tend \r\nend";

            using (OleDbConnection conn = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(queryBuilder, conn))
                {
                    cmd.Parameters.AddWithValue("@sitecode", code);
                    cmd.Parameters.AddWithValue("@carrier", carrierAbbreviation);
                    cmd.Parameters.AddWithValue("@carriercode", code);
                    
                    return 1 == (int)cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Limits the first check to the named site through the join on site name, then falls back
        /// to the same other-carrier check. Four positional values are added in order: site name,
        /// code, carrier, code.
        /// </summary>
        protected bool IsSiteServiceCodeInUseAtSite(string siteName, string carrierAbbreviation, string code)
        {
            string queryBuilder = "if exists(select 1 from rstSites inner join rstSiteServices on SiteID = Site_ID and SiteName = ? where SiteServiceCode = ?) begin \r\n" +
                                          "\tselect 1 as InUse \r\nend else begin \r\n" +
                                          "\tif exists(select 1 from rstCarriers inner join rstCarrierServices on CarrierID = Carrier_ID where CarrierAbbreviation <> ? and ServiceCode = ? and ExpirationDate is null) begin \r\n" +
                                              		"\t\tselect 1 as InUse\r\n" +
                                      				"\tend else begin \r\n" +
                                              		"\t\tselect 0 as InUse \r\n" +
                                      				"\tend \r\nend";


            using (OleDbConnection conn = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(queryBuilder, conn))
                {
                    cmd.Parameters.AddWithValue("@sitename", siteName);
                    cmd.Parameters.AddWithValue("@sitecode", code);
                    cmd.Parameters.AddWithValue("@carrier", carrierAbbreviation);
                    cmd.Parameters.AddWithValue("@carriercode", code);
                    
                    return 1 == (int)cmd.ExecuteScalar();
                }
            }
        }
    }
}

/*
 * Edits an existing workstation or adds a new one, together with its peripherals, sites and users.
 * On the first request with a WorkstationName query parameter, the page stores the decoded name in
 * ViewState. It then fills the three dropdowns of candidates and binds the workstation's fields
 * and its three grids. Sites and users already assigned are removed from the dropdowns. Without
 * the parameter, the features panel stays disabled, and saveButton_Click reads that flag to choose
 * between adding and editing. Each grid add or delete calls ServiceHelper and then
 * BindWorkstation, which re-reads the workstation by the ViewState name. WeltaZoException failures
 * are shown in PageError.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.ManagementConsole.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.Views
{
    /// <summary>
    /// Wraps a plain site name in an object with a named property, so GridView2 can bind and sort
    /// rows by SiteName.
    /// </summary>
    public class WorkstaionSite
    {
        public string SiteName { get; set; }
    }

    /// <summary>
    /// Wraps a plain user name in the same way for GridView3.
    /// </summary>
    public class WorkstaionUser
    {
        public string UserName { get; set; }
    }

    public class WorkstationDetailView : BasePage
    {
        protected HtmlForm form1;
        protected Label WorkstationDetailTitle;
        protected Label PageError;
        protected TextBox workstationNameTextBox;
        protected CustomValidator WorkstationNameRequired;
        protected TextBox workstationDescriptionTextBox;
        protected CustomValidator WorkstationDescriptionRequired;
        protected Button saveButton;
        protected Panel WorkstationFeaturesPanel;
        protected Label Label4;
        protected TextBox clientManagerPortTextBox;
        protected CustomValidator clientManagerPorRequired;
        protected RangeValidator RangeValidator1;
        protected Button btnSaveTELMELINPort;
        protected Label Label3;
        protected DropDownList availablePeripherals;
        protected Button addPeripheralButton;
        protected GridView GridView1;
        protected Label Label1;
        protected DropDownList availableSites;
        protected Button addSitesButton;
        protected GridView GridView2;
        protected Label Label2;
        protected DropDownList availableUsers;
        protected Button addUsersButton;
        protected GridView GridView3;

        public WorkstationDetailView() : base(TabNames.Workstations)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only on the first request. Later postbacks keep control contents
            // through ViewState and rebind only inside the event handlers.
            if (!IsPostBack)
            {
                if (Request.Params["WorkstationName"] != null)
                {
                    // Keeping the decoded name in ViewState lets every later postback handler act
                    // on the same workstation.
                    CurrentWorkstationName = HttpUtility.UrlDecode(Request.Params["WorkstationName"]);
                    BindWorkstation();
                }
                // A new workstation cannot receive peripherals, sites or users until it has been
                // saved. saveButton_Click enables the panel after a successful add.
                WorkstationFeaturesPanel.Enabled = Request.Params["WorkstationName"] != null;
            }
        }

        protected string CurrentWorkstationName
        {
            get
            {
                // An unset value reads as an empty string, which GetExistingOrNew treats as "no
                // current workstation".
                if (ViewState["CurrentWorkstationName"] == null)
                {
                    return String.Empty;
                }
                return ViewState["CurrentWorkstationName"].ToString();
            }
            set
            {
                ViewState["CurrentWorkstationName"] = value;
            }
        }

        protected void BindAvailableItems()
        {
            BindAvailablePeripherals();
            BindAvailableSites();
            BindAvailableUsers();
        }

        protected void BindAvailablePeripherals()
        {
            availablePeripherals.Items.Clear();
            // Profiles are sorted by description and then by name. A profile with Description
            // "Front desk" and Name "P1" shows as "Front desk - P1" with value "P1", and
            // addPeripheralButton_Click looks the profile up by that value.
            List<PeripheralProfile> peripheralProfileList = ServiceHelper.GetAllPeripheralProfiles().OrderBy<PeripheralProfile, string>((Func<PeripheralProfile, string>)(x => x.Description)).ThenBy<PeripheralProfile, string>((Func<PeripheralProfile, string>)(x => x.Name)).ToList<PeripheralProfile>();
            availablePeripherals.Items.AddRange(peripheralProfileList.ConvertAll<ListItem>((Converter<PeripheralProfile, ListItem>)(p => new ListItem(string.Format("{0} - {1}", (object)p.Description, (object)p.Name), p.Name))).ToArray());
        }

        protected void BindAvailableSites()
        {
            availableSites.Items.Clear();
            string[] siteNames = ServiceHelper.GetCompany().SiteNames;
            // When the company has no sites, the dropdown and its add button are hidden. DataBind
            // below still runs on both branches.
            if (siteNames == null || ((IEnumerable<string>)siteNames).Count<string>() == 0)
            {
                availableSites.Visible = false;
                addSitesButton.Visible = false;
            }
            else
            {
                // Site names are sorted with the default string comparer and bound directly as
                // both text and value.
                availableSites.DataSource = (object)ServiceHelper.GetCompany().SiteNames.OrderBy<string, string>((Func<string, string>)(x => x));
            }
            availableSites.DataBind();
        }

        protected void BindAvailableUsers()
        {
            availableUsers.Items.Clear();
            // Users are sorted by user name, then last name, then first name. An item reads
            // "UserName (LastName, FirstName)" and its value is the user name alone, which
            // addUsersButton_Click passes to the service.
            List<ListItem> users = ServiceHelper.GetAllUsers().OrderBy<ManagementUser, string>((Func<ManagementUser, string>)(x => x.UserName)).ThenBy<ManagementUser, string>((Func<ManagementUser, string>)(x => x.LastName)).ThenBy<ManagementUser, string>((Func<ManagementUser, string>)(x => x.FirstName)).ToList<ManagementUser>().ConvertAll<ListItem>((Converter<ManagementUser, ListItem>)(u => new ListItem(string.Format("{0} ({1}, {2})", (object)u.UserName, (object)u.LastName, (object)u.FirstName), u.UserName)));
            availableUsers.Items.AddRange(users.ToArray());
        }

        protected void BindWorkstation()
        {

            // The dropdowns must be refilled before the overload below runs, because that overload
            // removes already assigned sites and users from them. Running it the other way round
            // would leave assigned entries selectable.
            BindAvailableItems();//need this loaded immediately on first load
            // The workstation is always re-read from the service, so the grids reflect any add or
            // delete just made.
            Workstation workstationObj = GetWorkstation(CurrentWorkstationName);
            BindWorkstation(workstationObj);
        }

        protected void BindWorkstation(Workstation workstation)
        {
            WorkstationDetailTitle.Text = FormHelper.FormatMessage(string.Format("Edit: {0}", (object)workstation.WorkstationName));
            workstationNameTextBox.Text = workstation.WorkstationName;
            // The name box is locked once a workstation is bound, because that name is the key
            // passed to every service call on this page.
            workstationNameTextBox.Enabled = false;
            workstationDescriptionTextBox.Text = workstation.WorkstationDescription;
            clientManagerPortTextBox.Text = workstation.ClientManagerPort;
            GridView1.DataSource = (object)workstation.Peripherals;
            GridView1.DataBind();
            GridView2.DataSource = (object)MakeWorkstationSite(workstation.SiteNames);
            GridView2.DataBind();
            // Sites already assigned to the workstation are removed from the candidate list so
            // they cannot be added twice. The same is done for users below.
            RemoveFromList(availableSites, workstation.SiteNames);
            GridView3.DataSource = (object)MakeWorkstationUser(workstation.UserNames);
            GridView3.DataBind();
            RemoveFromList(availableUsers, workstation.UserNames);
        }

        protected void RemoveFromList(DropDownList list, string[] values)
        {
            // A null array leaves the list unchanged.
            if (values == null)
            {
                return;
            }
            foreach (string str in values)
            {
                FormHelper.RemoveListItemByValue(list, str);
            }
        }
        private static bool IsPortNumber(string filterText)
        {
            int parsedNumber;
            // Only values in 49152 to 65535 count as port numbers; for example "50261" does, while
            // "8080" and "solmeren" do not.
            return int.TryParse(filterText, out parsedNumber) && parsedNumber >= 49152 && parsedNumber <= 65535;
        }
        protected Workstation GetWorkstation(string workstationName)
        {

            return ServiceHelper.GetWorkstation(workstationName);
        }

        /// <summary>
        /// All three checks run before Page.IsValid is tested, so every failing rule marks its
        /// validator and can register a notification. The port check reuses the "notifyW" key,
        /// which never meets the empty-name case, since an empty name is not a number.
        /// </summary>
        protected void saveButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(workstationNameTextBox.Text))
            {
                WorkstationNameRequired.IsValid = false;
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyW",
                    "$(document).ready(function(){$.dsNotification('error', 'Workstation Name Required', 0);});", true);
            }

            if (string.IsNullOrEmpty(workstationDescriptionTextBox.Text))
            {
                WorkstationDescriptionRequired.IsValid = false;
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyD",
                    "$(document).ready(function(){$.dsNotification('error', 'Workstation Description Required', 0);});", true);
            }
            // A name such as "50261" is rejected here, while "WS-01" passes.
            if (IsPortNumber(workstationNameTextBox.Text))
            {
                WorkstationNameRequired.IsValid = false;
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyW",
                    "$(document).ready(function(){$.dsNotification('error', 'Workstation Name Should not be port number', 0);});", true);
            }
            if (!Page.IsValid)
            {
                return;
            }

            PageError.Text = "";
            // The form values below overwrite the fields of whichever workstation GetExistingOrNew
            // returns.
            Workstation workstaionObj = GetExistingOrNew();
            try
            {
                workstaionObj.WorkstationName = workstationNameTextBox.Text;
                workstaionObj.WorkstationDescription = workstationDescriptionTextBox.Text;
                int result;
                // Text that parses as an integer is kept as typed, so "7000" stays "7000". Text
                // such as "abc" or an empty box becomes "50261".
                workstaionObj.ClientManagerPort = int.TryParse(clientManagerPortTextBox.Text, out result)
                    ? clientManagerPortTextBox.Text
                    : "50261";
                // The panel's Enabled flag selects edit or add. It is true only when a workstation
                // was loaded from the query string or saved earlier on this page.
                if (WorkstationFeaturesPanel.Enabled)
                {
                    ManagementResponse managementResponse = ServiceHelper.EditWorkstation(workstaionObj);
                    // A null response counts as success. Only a response whose Result is false
                    // stops the save and shows its message, leaving the panel and the ViewState
                    // name as they were.
                    if (managementResponse != null && !managementResponse.Result)
                    {
                        FormHelper.SetManagementResponseMessage(PageError, managementResponse);
                        return;
                    }

                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS",
                        "$(document).ready(function(){$.dsNotification('success', 'Workstation Saved');});", true);
                }
                else
                {
                    // New workstations are always created active.
                    workstaionObj.IsActive = true;
                    ManagementResponse managementResponse = ServiceHelper.AddWorkstation(workstaionObj);
                    if (managementResponse != null && !managementResponse.Result)
                    {
                        FormHelper.SetManagementResponseMessage(PageError, managementResponse);
                        return;
                    }
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS",
                        "$(document).ready(function(){$.dsNotification('success', 'Workstation Added');});", true);
                    // After an add, the dropdowns are refilled. Nothing needs removing from them,
                    // because the new workstation has no sites or users yet.
                    BindAvailableItems();
                }
                // The name is recorded and the workstation is re-read, so the port box shows the
                // stored value. Enabling the panel makes the next save an edit.
                CurrentWorkstationName = workstationNameTextBox.Text;
                workstaionObj = GetExistingOrNew();
                clientManagerPortTextBox.Text = workstaionObj.ClientManagerPort;
                WorkstationFeaturesPanel.Enabled = true;
            }
            catch (WeltaZoException ex)
            {
                FormHelper.SetExceptionMessage(PageError, ex);
            }
        }

        protected Workstation GetExistingOrNew()
        {
            // The lookup order is the ViewState name, then the query string name, then a new
            // active workstation. A name the service cannot find falls through to the next source.
            if (!string.IsNullOrEmpty(CurrentWorkstationName))
            {
                Workstation workstation = GetWorkstation(CurrentWorkstationName);
                if (workstation != null)
                {
                    return workstation;
                }
            }
            if (Request.Params["WorkstationName"] != null)
            {
                Workstation workstation = GetWorkstation(HttpUtility.UrlDecode(Request.Params["WorkstationName"]));
                if (workstation != null)
                {
                    return workstation;
                }
            }
            return new Workstation()
            {
                IsActive = true
            };
        }

        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            // Sorting re-fetches the peripherals for the name shown in the text box and hands them
            // to SortAndBind.
            Workstation workstation = GetWorkstation(workstationNameTextBox.Text);
            SortAndBind<Peripheral>(GridView1, workstation.Peripherals, e);
        }

        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The row's data key is the peripheral name. After the delete, BindWorkstation rebinds
            // every grid and dropdown.
            string peripheralName = GridView1.DataKeys[e.RowIndex].Value.ToString();
            try
            {
                ServiceHelper.DeletePeripheral(peripheralName, CurrentWorkstationName);
                BindWorkstation();
            }
            catch (WeltaZoException ex)
            {
                FormHelper.SetExceptionMessage(PageError, ex);
            }
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
            {
                return;
            }
            Peripheral peripheral = (Peripheral)e.Row.DataItem;
            // The last cell of the row holds the delete control that receives the confirmation
            // text.
            SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count - 1], "Peripheral: " + peripheral.PeripheralName);
            HyperLink editLink = e.Row.FindControl("EditPeripheral") as HyperLink;
            if (editLink != null)
            {
                // Peripherals named Pdf or Png, in any letter case, keep a disabled edit link with
                // no URL. The return skips building the link.
                if (peripheral.PeripheralName.Equals("Pdf",StringComparison.InvariantCultureIgnoreCase) || peripheral.PeripheralName.Equals("Png",StringComparison.InvariantCultureIgnoreCase))
                {
                    editLink.Enabled = false;
                    return;
                }
                // Both values are URL-encoded, so names with spaces or "&" survive the query
                // string.
                editLink.NavigateUrl = string.Format("PeripheralDetailView.aspx?WorkstationName={0}&PeripheralName={1}",
                   Server.UrlEncode(workstationNameTextBox.Text),
                   Server.UrlEncode(peripheral.PeripheralName));
            }
        }

        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
            {
                return;
            }
            WorkstaionSite workstaionSite = (WorkstaionSite)e.Row.DataItem;
            SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count - 1], "Workstation Site: " + workstaionSite.SiteName);
        }

        protected void GridView2_Sorting(object sender, GridViewSortEventArgs e)
        {
            Workstation workstation = GetWorkstation(workstationNameTextBox.Text);
            // Site rows are rebuilt from the fetched names before sorting, as when binding.
            SortAndBind<WorkstaionSite>(GridView2, MakeWorkstationSite(workstation.SiteNames), e);
        }

        protected void GridView2_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The data key is the site name. The workstation is removed from that site and the
            // page is rebound.
            string siteName = GridView2.DataKeys[e.RowIndex].Value.ToString();
            try
            {
                ServiceHelper.RemoveWorkstationFromSite(CurrentWorkstationName, siteName);
                BindWorkstation();
            }
            catch (WeltaZoException ex)
            {
                FormHelper.SetExceptionMessage(PageError, ex);
            }
        }

        protected void GridView3_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
            {
                return;
            }
            WorkstaionUser workstaionUser = (WorkstaionUser)e.Row.DataItem;
            SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count - 1], "Workstation User: " + workstaionUser.UserName);
        }

        protected void GridView3_Sorting(object sender, GridViewSortEventArgs e)
        {
            // User rows are sorted for the workstation named in ViewState.
            Workstation workstation = GetWorkstation(CurrentWorkstationName);
            SortAndBind<WorkstaionUser>(GridView3, MakeWorkstationUser(workstation.UserNames), e);
        }

        protected void GridView3_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The data key is the user name. The user is removed from the workstation and the page
            // is rebound.
            string userName = GridView3.DataKeys[e.RowIndex].Value.ToString();
            try
            {
                ServiceHelper.RemoveUserFromWorkstation(userName, CurrentWorkstationName);
                BindWorkstation();
            }
            catch (WeltaZoException ex)
            {
                FormHelper.SetExceptionMessage(PageError, ex);
            }
        }

        protected void addPeripheralButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Adds every peripheral in the selected profile. SingleOrDefault gives null when
                // no profile matches and throws when the name appears more than once; neither of
                // these is a WeltaZoException, so the catch below does not handle them.
                foreach (Peripheral peripheral in ServiceHelper.GetAllPeripheralProfiles().Where<PeripheralProfile>((Func<PeripheralProfile, bool>)(x => x.Name == availablePeripherals.SelectedValue)).SingleOrDefault<PeripheralProfile>().Peripherals)
                {
                    // Peripherals are added one call at a time. If one call throws partway, the
                    // earlier ones stay added and the rebind below is skipped.
                    ServiceHelper.AddPeripheral(peripheral, CurrentWorkstationName);
                }
                BindWorkstation();
            }
            catch (WeltaZoException ex)
            {
                FormHelper.SetExceptionMessage(PageError, ex);
            }
        }

        protected void addSitesButton_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty selection, as when the company has no sites and the list is hidden,
                // returns without calling the service.
                if (string.IsNullOrEmpty(availableSites.Text))
                {
                    return;
                }
                // For a DropDownList, Text returns the selected value, which here is the site
                // name.
                ServiceHelper.AddWorkstationToSite(CurrentWorkstationName, availableSites.Text);
                BindWorkstation();
            }
            catch (WeltaZoException ex)
            {
                FormHelper.SetExceptionMessage(PageError, ex);
            }
        }

        protected void addUsersButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(availableUsers.Text))
                {
                    return;
                }
                // SelectedValue is the bare user name, not the display text built in
                // BindAvailableUsers.
                ServiceHelper.AddUserToWorkstation(availableUsers.SelectedValue, CurrentWorkstationName);
                BindWorkstation();
            }
            catch (WeltaZoException ex)
            {
                FormHelper.SetExceptionMessage(PageError, ex);
            }
        }

        protected List<WorkstaionSite> MakeWorkstationSite(string[] siteNames)
        {
            List<WorkstaionSite> workstaionSiteList = new List<WorkstaionSite>();
            // A null array yields an empty list, so the grid binds with no rows instead of
            // failing.
            if (siteNames == null)
            {
                return workstaionSiteList;
            }
            foreach (string str in siteNames)
            {
                WorkstaionSite workstaionSite = new WorkstaionSite()
                {
                    SiteName = str
                };
                workstaionSiteList.Add(workstaionSite);
            }
            return workstaionSiteList;
        }

        protected List<WorkstaionUser> MakeWorkstationUser(string[] userNames)
        {
            List<WorkstaionUser> workstaionUserList = new List<WorkstaionUser>();
            // As with sites, a null array gives an empty list of users.
            if (userNames == null)
            {
                return workstaionUserList;
            }
            foreach (string str in userNames)
            {
                WorkstaionUser workstaionUser = new WorkstaionUser()
                {
                    UserName = str
                };
                workstaionUserList.Add(workstaionUser);
            }
            return workstaionUserList;
        }
    }
}

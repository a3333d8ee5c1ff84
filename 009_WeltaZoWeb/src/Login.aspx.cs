/*
 * Runs the sign-in page. On the first GET it handles a timed-out session, shows the
 * service-location form for local callers when the service cannot be found, and runs periodic
 * cleanups that are timed through Application state. DoLogin_Click clears any earlier sign-in and
 * calls the login plugin. An expired password goes to ChangePasswordButton_Click, which calls
 * DoLogin_Click again. Otherwise the site and workstation lists are filled, and EnterWeltaZo runs
 * at once when each list holds exactly one entry, or later from DoSelectSiteWorkstation_Click.
 * Postbacks share state through Session keys such as AuthId, op and DefaultWorkstation, and
 * EnterWeltaZo turns that state into a forms ticket, cookies and a redirect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.Security.AntiXss;
using System.Web.UI.WebControls;
using System.Web.WebPages;
using WeltaZo.Plugins;
using WeltaZo.Plugins.MessageState;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Engine.dsPeripherals;
using WeltaZo.Web.Core.Engine.PeripheralObjects;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// Login plugin used for Login, GetUserSites and ChangePassword. Like every field here it
        /// is set again on each request, because a Page object lives for one request only.
        /// </summary>
        private readonly ILoginPlugin plugin = AppHelper.LoginPlugin;
        private readonly DataServices dataServices = new DataServices();
        /// <summary>
        /// A new dsBase is built on every request and filled in by EnterWeltaZo. It is put into
        /// Session only after that whole sequence succeeds.
        /// </summary>
        private readonly dsBaseClass dsBase = new dsBaseClass();
        /// <summary>
        /// Session key names. SetLabelPrinter reads SiteName and WorkstationName back from Session,
        /// so EnterWeltaZo must store them before it calls that method.
        /// </summary>
        private readonly string authIdKey = "AuthId";
        private readonly string siteNameKey = "SiteName";
        private readonly string userNameKey = "UserName";
        private readonly string defaultWorkstationKey = "DefaultWorkstation";
        private readonly string workstationNameKey = "WorkstationName";
        private readonly string userGroupKey = "UserGroup";
        private readonly string dsBaseKey = "dsBase";
        private readonly string peripheralNameKey = "PeripheralName";
        private readonly string peripheralPortKey = "PeripheralPort";
        private readonly string ClientManagerPortKey = "ClientManagerPort";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Startup work runs only on the first GET. Postbacks are handled by the button and
            // list event handlers.
            if (!Page.IsPostBack)
            {
                // A request carrying to=1 shows only the timeout message and returns early, so the
                // service check, the cleanup and the focus call are all skipped.
                if (CheckRequestForTimeout())
                {
                    SetErrorMessage("Your session has timed out. Please login to continue");
                    return;
                }
                try
                {
                    // When the configured service cannot be reached, the URL entry panel replaces
                    // the login panel only for requests that ShowConfigPanel treats as local.
                    // Remote users still see the login form, and cleanup still runs.
                    ConfigHelper.TestServiceLocation();
                }
                catch (ServiceNotFoundException)
                {
                    if (ShowConfigPanel())
                    {
                        LoginPanel.Visible = false;
                        ServiceLocationPanel.Visible = true;
                    }
                }

                // Any cleanup failure is swallowed, so the login page still renders.
                try
                {
                    ProcessStartupCleanDalsalor();
                }
                catch
                {
                    // nop
                }

                username.Focus();
            }
        }

        /// <summary>
        /// Each cleanup runs when TimeToCleanUp allows it, using a timestamp kept in Application
        /// state. The timestamp is written before the work starts, so a cleanup that throws is not
        /// tried again until its interval has passed.
        /// </summary>
        private void ProcessStartupCleanDalsalor()
        {
            // A missing Application entry reads as null through the as cast, which TimeToCleanUp
            // treats as never cleaned. The MessageState cleanup is skipped when the support
            // setting matches bool.TrueString.
            if (TimeToCleanUp("MessageState", Application["MessageStateCleanUp"] as DateTime?) && !MessageStateCleanUpDisabled)
            {
                Application.Lock();
                Application["MessageStateCleanUp"] = DateTime.Now;
                Application.UnLock();

                using (var controller = new MessageStateController())
                {
                    controller.RemoveExpired();
                }
            }

            if (TimeToCleanUp("PackingHold", Application["PackingHoldCleanUp"] as DateTime?))
            {
                Application.Lock();
                Application["PackingHoldCleanUp"] = DateTime.Now;
                Application.UnLock();

                // The value 30 is passed to the data service as it stands.
                dataServices.CleanPackageContentsHold(30);
            }
        }

        private bool MessageStateCleanUpDisabled
        {
            get { return SettingsHelper.SupportSettingEquals("MessageStateCleanUpDisabled", bool.TrueString); }
        }

        /// <summary>
        /// The interval in minutes comes from a support setting and falls back to 240 when the
        /// setting is missing or not an integer. For example, "90" gives 90 and "abc" gives 240.
        /// </summary>
        private int MessageStateCleanUpIntervalMins
        {
            get
            {
                int result;
                return int.TryParse(SettingsHelper.GetSupportSetting("MessageStateCleanUpIntervalMins"), out result)
                    ? result
                    : 240;
            }
        }

        /// <summary>
        /// Returns true when lastCleaned is null or the elapsed time reaches the threshold for that
        /// data type. A name other than the two handled cases also returns true. For example, if
        /// MessageState was cleaned 180 minutes ago with the 240-minute default, it returns false;
        /// PackingHold needs 1200 minutes, which is 20 hours.
        /// </summary>
        private bool TimeToCleanUp(string dataToClean, DateTime? lastCleaned)
        {
            // if data never cleaned then clean now
            if (lastCleaned.HasValue)
            {
                var span = DateTime.Now - lastCleaned.Value;

                switch (dataToClean)
                {
                    case "MessageState":
                        // clean only if span is longer than configured interval
                        if (span.TotalMinutes < MessageStateCleanUpIntervalMins) return false;
                        break;
                    case "PackingHold":
                        // clean only if span is longer than 20 hours
                        if (span.TotalMinutes < 1200) return false;
                        break;
                }
            }

            return true;
        }

        private bool CheckRequestForTimeout()
        {
            // True only for the exact value "1". Request[] searches the query string, form,
            // cookies and server variables.
            if (Request["to"] != null && Request["to"] == "1")
                return true;

            return false;
        }

        protected void SetErrorMessage(string message)
        {
            // The message is HTML-encoded before it goes into the label, so text such as a plugin
            // exception message is shown literally.
            LoginError.Text = AntiXssEncoder.HtmlEncode(message, false);
            LoginError.Visible = true;
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        /// <summary>
        /// Sign-in handler. It clears any earlier sign-in, validates the form, authenticates
        /// through the plugin, then branches to the password-change path, the site/workstation
        /// selection panel, or a direct EnterWeltaZo call.
        /// </summary>
        protected void DoLogin_Click(object sender, EventArgs e)
        {
            // The earlier AuthId, forms sign-out and outgoing forms cookie are all cleared first,
            // so a failed attempt leaves no earlier authentication in place.
            var authId = Session[authIdKey] as string;
            if (authId != null)
                Session.Remove(authIdKey);

            FormsAuthentication.SignOut();

            Response.Cookies.Remove(FormsAuthentication.FormsCookieName);

            Page.Validate();

            // The password is checked by hand through the custom validator, so a value made only
            // of whitespace counts as empty.
            if (string.IsNullOrEmpty(password.Text.Trim()))
            {
                PasswordValidator.IsValid = false;
            }

            if (!Page.IsValid)
            {
                return;
            }

            bool doPhind;
            var userGroup = string.Empty;
            var role = LoginRole.None;
            string defaultSite;
            string defaultWorkstation;
            var openWorkstationSelect = false;
            try
            {
                plugin.Login(username.Text,
                    password.Text,
                    out authId,
                    out doPhind,
                    out userGroup,
                    out role,
                    out defaultSite,
                    out defaultWorkstation);

                // An empty authId is raised as a LoginException, which the catch below turns into
                // the generic invalid-credentials message.
                if (string.IsNullOrEmpty(authId))
                    throw new LoginException("User name or password is not valid");

                // AuthId is stored before the user group check, so it stays in Session even when
                // that check throws. EnterWeltaZo and ChangePasswordButton_Click read it back.
                Session.Add(authIdKey, authId);

                if (string.IsNullOrEmpty(userGroup))
                    throw new LoginException("Invalid application user");

                // Disabling the username keeps it fixed across the following postbacks, such as
                // password change and site selection, which read username.Text.
                username.Enabled = false;

                // Handle password change
                if (doPhind)
                {
                    // The current password is kept under "op" for ChangePasswordButton_Click. That
                    // method compares it with the new password and sends it to the plugin as the
                    // old one.
                    Session["op"] = password.Text;
                    SetErrorMessage("Password has expired. Please set up a new password.");
                    StartingPanel.Visible = false;
                    ChangePasswordPanel.Visible = true;
                    DoLogin.Visible = false;
                    ChangePasswordButton.Visible = true;
                    return; // return here, causes post back to Login
                }
                else
                {
                    if (role == LoginRole.None)
                        throw new Exception("The user has not been assigned a role or the role has not been specified");
                    // Lists are built only while the selection panel is hidden. After a password
                    // change the panel is still hidden, so the rerun of this method builds them.
                    if (!SiteWorkstationPanel.Visible)
                    {
                        var sites = new string[] { };
                        var siteWorkstations = new string[] { };
                        // The default site and workstation are used only when both are set and
                        // both exist in the data service. The workstation is looked up under
                        // defaultSite, and the stored spelling is kept.
                        if (!string.IsNullOrEmpty(defaultSite) && !string.IsNullOrEmpty(defaultWorkstation))
                        {
                            string validSite = ValidateDefaultSite(defaultSite);
                            string validWorkstation = ValidateDefaultWorkstation(defaultSite, defaultWorkstation);
                            if (!string.IsNullOrEmpty(validSite) && !string.IsNullOrEmpty(validWorkstation))
                            {
                                sites = new string[] { validSite };
                                siteWorkstations = new string[] { validWorkstation };
                            }
                        }
                        if (sites == null || sites.Length == 0)
                            plugin.GetUserSites(authId, userGroup, role, GetActiveSites(), out sites);
                        if (sites == null || sites.Length == 0)
                        {
                            // As a last resort the default site is used on its own if it exists.
                            // If it does not, login fails with "No sites associated with this
                            // user".
                            var validSite = ValidateDefaultSite(defaultSite);
                            if (string.IsNullOrEmpty(validSite))
                                throw new LoginException("No sites associated with this user");
                            sites = new string[] { validSite };
                        }

                        // After sorting and binding, SetSiteListItem selects the site from the
                        // cookie, and then a case-insensitive match on defaultSite overrides it.
                        // When both match, the default site wins.
                        SiteList.DataSource = sites.OrderBy(x => x);
                        SiteList.DataBind();
                        SetSiteListItem();
                        var siteItems = SiteList.Items.Cast<ListItem>().ToArray();
                        var siteItem =
                            siteItems.FirstOrDefault(
                                x => string.Compare(x.Text, defaultSite, true) == 0);
                        if (siteItem != null)
                            SiteList.SelectedIndex = SiteList.Items.IndexOf(siteItem);

                        if (siteWorkstations == null || siteWorkstations.Length == 0)
                            siteWorkstations = GetSiteWorkstations(SiteList.Text);
                        if (siteWorkstations == null || siteWorkstations.Length == 0)
                        {
                            var validWorkstation = ValidateDefaultWorkstation(SiteList.Text, defaultWorkstation);
                            if (string.IsNullOrEmpty(validWorkstation))
                                throw new LoginException("No workstations available at this site");
                            siteWorkstations = new string[] { validWorkstation };
                        }
                        WorkstationList.DataSource = siteWorkstations.OrderBy(x => x);
                        WorkstationList.DataBind();
                        // Selection order mirrors the site list: the cookie or host-name
                        // workstation first, then a match on defaultWorkstation replaces it.
                        SetWorkstationListItem();
                        var workstationItems = WorkstationList.Items.Cast<ListItem>().ToArray();
                        var workstationItem =
                            workstationItems.FirstOrDefault(
                                x => string.Compare(x.Text, defaultWorkstation, true) == 0);
                        if (workstationItem != null)
                            WorkstationList.SelectedIndex = WorkstationList.Items.IndexOf(workstationItem);

                        // UI state
                        Session[userNameKey] = userGroup;
                        Session[userGroupKey] = GetUserGroup(role);
                        // With exactly one site and one workstation, for example sites ["A"] and
                        // workstations ["W1"], the selection panel is skipped and EnterWeltaZo
                        // runs after the try block.
                        openWorkstationSelect = (SiteList.Items.Count == 1 && WorkstationList.Items.Count == 1);
                        if (!openWorkstationSelect)
                        {
                            // Saved so SiteList_SelectedIndexChanged can preselect this
                            // workstation when the user switches sites.
                            Session[defaultWorkstationKey] = defaultWorkstation;
                            username.Enabled = false;
                            password.Enabled = false;
                            // Both credential boxes are locked, and the password box shows a fixed
                            // mask rather than the real password while the user picks a site.
                            password.Attributes.Add("value", "******");
                            DoLogin.Visible = false;
                            DoSelectSiteWorkstation.Visible = true;
                            SiteWorkstationPanel.Visible = true;
                            SetErrorMessage("Please select a site and workstation");
                            // UI state for MasterPage
                            dsBase.UserGroup = GetUserGroup(role);
                        }
                    }
                }
            }
            catch (LoginException)
            {
                // LoginException and NotAuthorizedException give the same generic message. Other
                // failures are logged first.
                SetErrorMessage("User name or password is not valid");
                return;
            }
            catch (NotAuthorizedException)
            {
                SetErrorMessage("User name or password is not valid");
                return;
            }
            catch (Exception ee)
            {
                LogHelper.Log(ee);
                SetErrorMessage("Unable to login - see log for details");
                return;
            }

            // The call sits outside the try block, so errors inside EnterWeltaZo are handled by
            // its own catch.
            if (openWorkstationSelect)
                EnterWeltaZo();
        }

        protected void EnterWeltaZo()
        {
            // Without a string AuthId in Session, nothing happens, so a postback without a
            // successful login cannot enter.
            if (!(Session[authIdKey] is string))
                return;
            string startPage;
            try
            {
                // SiteName and WorkstationName go into Session before SetLabelPrinter runs,
                // because that method reads both back from Session.
                dsBase.SiteName = SiteList.Text;
                Session[siteNameKey] = SiteList.Text;
                SiteAddress siteAddress = SiteInfo.GetSiteAddress(dsBase.SiteName);
                Session["SiteAddress"] = siteAddress;
                Session["SiteTimezone"] = siteAddress.Timezone;

                dsBase.WorkstationName = WorkstationList.Text;
                Session[workstationNameKey] = dsBase.WorkstationName;

                // The session user name is preferred, with the username box as the fallback.
                dsBase.UserName = Session[userNameKey] as string ?? username.Text;
                // If the user group key is missing, ToString throws. The catch below then logs the
                // error and shows a message, and Session is left without dsBase.
                dsBase.UserGroup = Session[userGroupKey].ToString();

                // Initialize peripheral helpers
                WorkstationPeripheralHelper.Init(dsBase.SiteName, dsBase.WorkstationName);
                SetLabelPrinter(dsBase);

                // The port comes from the site/workstation record, falling back to the configured
                // WebSocketPort when the data service returns null.
                Session[ClientManagerPortKey] = dataServices.GetSiteWorkstationClientManagerPort(dsBase.SiteName,
                    dsBase.WorkstationName) ??
                                                TelmeLinSettings.WebSocketPort.ToString();

                // set flag indicating if site is set up for address book or not
                Session["addressBookMode"] = dataServices.HasUserAddressBook(username.Text);

                // set client cm settigns
                SetClientManagerMode();

                // Set server timezone history
                SetServerTimezone();

                // Ticket version 2, non-persistent, expiring after the configured forms timeout,
                // with the user group as UserData and the forms cookie path.
                var ticket = new FormsAuthenticationTicket(2, username.Text, DateTime.Now, DateTime.Now.AddMinutes(FormsAuthentication.Timeout.TotalMinutes),
                        false, dsBase.UserGroup, FormsAuthentication.FormsCookiePath);
                var encryptedTicket = FormsAuthentication.Encrypt(ticket);
                var authCookie = new HttpCookie(FormsAuthentication.FormsCookieName, encryptedTicket);
                Response.Cookies.Add(authCookie);

                // Optional settings
                var lastSiteWorkstationCookie = new HttpCookie("lastSiteWorkstation");
                // This cookie lasts 30 days. On the next login SetSiteListItem and
                // GetWorkstationName read it to preselect the site and workstation.
                lastSiteWorkstationCookie.Values["siteName"] = SiteList.Text;
                lastSiteWorkstationCookie.Values["workstationName"] = WorkstationList.Text;
                lastSiteWorkstationCookie.Expires = DateTime.Now.AddDays(30);
                lastSiteWorkstationCookie.Secure = false; // for https use true
                lastSiteWorkstationCookie.HttpOnly = true;
                lastSiteWorkstationCookie.Shareable = false;
                Response.Cookies.Add(lastSiteWorkstationCookie);
            }
            catch (Exception ee)
            {
                LogHelper.Log(ee);
                SetErrorMessage("Unable to login - see log for details");
                return;
            }

            // dsBase is stored only after every step above has succeeded.
            Session[dsBaseKey] = dsBase;

            // The start page depends on the user/workstation setting or on the role. Any msg
            // parameter is appended, and the result is followed only when IsUrlLocalToHost accepts
            // it; otherwise the user goes to Main.aspx.
            startPage = GetStartForm(dsBase.UserName, dsBase.WorkstationName, dsBase.UserGroup);
            if (!string.IsNullOrEmpty(Request.Params["msg"]))
                startPage += "?msg=" + Request.Params["msg"];

            if (new HttpRequestWrapper(Request).IsUrlLocalToHost(startPage))
                Response.Redirect(startPage);
            else
                Response.Redirect("~/Main.aspx");
        }

        /// <summary>
        /// Collects the non-empty SiteName values from the first table. When the data set, its
        /// tables or its rows are missing, it returns an empty array rather than null.
        /// </summary>
        private string[] GetActiveSites()
        {
            var list = new List<string>();
            var ds = dataServices.ListSites();
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var site = row["SiteName"].ToString();
                    if (!string.IsNullOrEmpty(site))
                    {
                        list.Add(site);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Same pattern as GetActiveSites, for the WorkstationName values of one site.
        /// </summary>
        private string[] GetSiteWorkstations(string siteName)
        {
            var list = new List<string>();
            var ds = dataServices.ListWorkStationsBySite(siteName);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var workstation = row["WorkstationName"].ToString();
                    if (!string.IsNullOrEmpty(workstation))
                    {
                        list.Add(workstation);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Returns the stored spelling of a site matching defaultSite case-insensitively, or an
        /// empty string. For example, "north" against a row "North" returns "North". A null
        /// defaultSite matches nothing.
        /// </summary>
        private string ValidateDefaultSite(string defaultSite)
        {
            var ds = dataServices.ListSites();
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var value = row["SiteName"].ToString();
                    if (!string.IsNullOrEmpty(value) && 
                        string.Compare(value, defaultSite, true) == 0)
                    {
                        return value;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Case-insensitive match of defaultWorkstation against the site's workstations. It returns
        /// the stored spelling, or an empty string when there is no match.
        /// </summary>
        private string ValidateDefaultWorkstation(string siteName, string defaultWorkstation)
        {
            var ds = dataServices.ListWorkStationsBySite(siteName);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var value = row["WorkstationName"].ToString();
                    if (!string.IsNullOrEmpty(value) &&
                        string.Compare(value, defaultWorkstation, true) == 0)
                    {
                        return value;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts a UserRole to a usergroup value used by the session
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        protected string GetUserGroup(LoginRole role)
        {
            role.ToString();

            // Finds the enum member by name and returns the Value of its LoginRoleAttribute if it
            // has one; otherwise it returns the enum name itself.
            var reflectRole = typeof(LoginRole).GetMember(role.ToString()).FirstOrDefault();

            // try using attribute convert
            if (reflectRole != null)
            {
                var attr = reflectRole.GetCustomAttributes(typeof(LoginRoleAttribute), false).FirstOrDefault() as LoginRoleAttribute;
                if (attr != null)
                    return attr.Value;
            }
            return role.ToString();
        }

        private void SetServerTimezone()
        {
            // Records the server's local time zone id through the data service on each successful
            // entry.
            dataServices.SetServerTimezoneHistory(TimeZoneInfo.Local.Id);
        }

        private void SetClientManagerMode()
        {
            // The value 2 is stored as given.
            Session["CliMgrMode"] = 2;
        }

        /// <summary>
        /// Reads site and workstation from Session. When the lookup gives no WorkStation, the
        /// Session peripheral entries are set to empty and dsBase's peripheral values are left
        /// unchanged.
        /// </summary>
        private void SetLabelPrinter(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            var workstation = WorkstationPeripheralHelper.GetLabelPrinter(
                Session[siteNameKey].ToString(),
                Session[workstationNameKey].ToString()) as WorkStation;
            if (workstation == null)
            {
                Session[peripheralNameKey] = string.Empty;
                Session[peripheralPortKey] = string.Empty;
                return;
            }
            Session[peripheralNameKey] = workstation.PeripheralName ?? string.Empty;
            Session[peripheralPortKey] = workstation.Port ?? string.Empty;
            // set session variables
            dsBase.PeripheralName = workstation.PeripheralName ?? string.Empty;
            dsBase.PeripheralPort = workstation.Port ?? string.Empty;
        }

        /// <summary>
        /// Selects the site remembered in the lastSiteWorkstation cookie. FindByText matches exact
        /// text only, so a difference in case selects nothing.
        /// </summary>
        protected void SetSiteListItem()
        {
            string siteName = null;

            if (Request.Cookies["lastSiteWorkstation"] != null)
            {
                siteName = Request.Cookies["lastSiteWorkstation"]["siteName"];
            }

            if (string.IsNullOrEmpty(siteName))
                return;

            var item = SiteList.Items.FindByText(siteName);

            if (item == null)
                return;

            item.Selected = true;
        }

        /// <summary>
        /// A per-user/workstation setting maps to one of three pages. Any other value, or no
        /// setting, falls through to the role-based choice.
        /// </summary>
        protected string GetStartForm(string userName, string workstationName, string role)
        {
            var setting = GetUserWorkstationSetting(userName, workstationName);
            
            if (!string.IsNullOrEmpty(setting))
            {
                switch (setting)
                {
                    case "BatchOrderShipping":
                        return "~/Batch/BatchShippingImport.aspx";
                    case "ShipmentHistory":
                        return "~/HistoryPages/ShipmentHistoryView.aspx";
                    case "Shipments":
                        return "~/Shipments.aspx";
                }
            }
            return GetStartFormForRole(role);
        }

        protected string GetUserWorkstationSetting(string userName, string workstationName)
        {
            return dataServices.GetStartFormSetting(userName, workstationName);
        }

        /// <summary>
        /// A CSR role, in any case, with Shipment History access goes to history. Otherwise
        /// Shipments access goes to Shipments, and everything else goes to Main.aspx.
        /// </summary>
        protected string GetStartFormForRole(string role)
        {
            if (!string.IsNullOrEmpty(role))
            {
                // for csr user role default to shipment history
                if (role.Equals("CSR", StringComparison.InvariantCultureIgnoreCase) && CanAccess(role, "Shipment History"))
                    return "~/HistoryPages/ShipmentHistoryView.aspx";

                // for all else default to shipments
                if (CanAccess(role, "Shipments"))
                    return "~/Shipments.aspx";
            }

            // just go to main page
            return "~/Main.aspx";
        }

        protected bool CanAccess(string role, string viewName)
        {
            return dataServices.CanAccessViewName(role, viewName);
        }

        /// <summary>
        /// Preselects a workstation named by the cookie, "localhost" for loopback requests, or the
        /// reverse-DNS host name of the client.
        /// </summary>
        protected void SetWorkstationListItem()
        {
            var workstationName = GetWorkstationName();

            if (string.IsNullOrEmpty(workstationName))
                return;

            var item = WorkstationList.Items.FindByText(workstationName);

            if (item == null)
                return;

            item.Selected = true;
        }

        /// <summary>
        /// When the site changes, the workstation list is rebound for the new site. If it has no
        /// workstations, the exception thrown here is not caught by this page.
        /// </summary>
        protected void SiteList_SelectedIndexChanged(object sender, EventArgs e)
        {
            var siteWorkstations = GetSiteWorkstations(SiteList.Text);
            if (siteWorkstations == null || siteWorkstations.Length == 0)
                throw new Exception("No workstations associated with this user");
            WorkstationList.DataSource = siteWorkstations.OrderBy(x => x);
            WorkstationList.DataBind();
            SetWorkstationListItem();
            var defaultWorkstation = Session[defaultWorkstationKey] as string;
            var workstationItems = WorkstationList.Items.Cast<ListItem>().ToArray();
            var workstationItem =
                workstationItems.FirstOrDefault(
                    x => string.Compare(x.Text, defaultWorkstation, true) == 0);
            if (workstationItem != null)
            {
                // A DropDownList renders only one selected item, so every other selection is
                // cleared before the saved default workstation is marked.
                workstationItems.ToList().ForEach(x => x.Selected = false);
                workstationItem.Selected = true;
            }
        }

        /// <summary>
        /// Whenever the cookie exists its value is returned, even null or empty, and callers treat
        /// empty as no preference. DNS lookup errors give null.
        /// </summary>
        private string GetWorkstationName()
        {
            if (Request.Cookies["lastSiteWorkstation"] != null)
            {
                return Request.Cookies["lastSiteWorkstation"]["workstationName"];
            }
            if (Request.Url.IsLoopback)
            {
                return "localhost";
            }
            try
            {
                return Dns.GetHostEntry(Request.ServerVariables["REMOTE_ADDR"]).HostName;
            }
            catch (ArgumentException)
            {
                // nop
            }
            catch (SocketException)
            {
                // nop
            }
            return null;
        }

        /// <summary>
        /// Treats the request as local when it uses a loopback URL, or when the reverse-DNS host
        /// names of the remote and local addresses are equal. A socket error counts as not local.
        /// </summary>
        protected bool ShowConfigPanel()
        {
            if (Request.Url.IsLoopback)
            {
                return true;
            }
            try
            {
                var remoteHost = Dns.GetHostEntry(Request.ServerVariables["REMOTE_ADDR"]);
                var localHost = Dns.GetHostEntry(Request.ServerVariables["LOCAL_ADDR"]);
                return remoteHost.HostName == localHost.HostName;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the entered service URL after MakeUri checks it. Each failure shows its own
        /// message on the service location panel, and success reloads the login page.
        /// </summary>
        protected void SetServiceLocation_Click(object sender, EventArgs e)
        {
            try
            {
                ConfigHelper.SetServiceLocation(MakeUri(ServiceLocationUrl.Text).AbsoluteUri);
            }
            catch (InvalidEndPointException)
            {
                DisplayErrorMessage("Service endpoint is not valid");
                return;
            }
            catch (ServiceNotFoundException)
            {
                DisplayErrorMessage("Service not available");
                return;
            }
            catch (Exception)
            {
                DisplayErrorMessage("Failed to update service endpoint");
                return;
            }
            RedirectToLogin();
        }

        protected Uri MakeUri(string url)
        {
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                throw new InvalidEndPointException("Url must be well formed");
            }
            var uri = new UriBuilder(url);
            if (!Uri.CheckSchemeName(uri.Scheme))
            {
                throw new InvalidEndPointException("Invalid url scheme");
            }
            if (Uri.CheckHostName(uri.Host) == UriHostNameType.Unknown)
            {
                throw new InvalidEndPointException("Invalid url host name");
            }
            if (!string.IsNullOrEmpty(uri.Query))
            {
                throw new InvalidEndPointException("Url cannot contain queries");
            }
            return uri.Uri;
        }

        protected void DisplayErrorMessage(string message)
        {
            // Unlike SetErrorMessage, the text is set without encoding, and the page switches to
            // the service location panel.
            LoginError.Text = message;
            LoginError.Visible = true;
            LoginPanel.Visible = false;
            ServiceLocationPanel.Visible = true;
        }

        protected void RedirectToLogin()
        {
            // An existing ReturnUrl is carried over. Response.Redirect ends the response, so the
            // second redirect runs only when there is none.
            var redirectUrl = Request["ReturnUrl"];
            if (!string.IsNullOrEmpty(redirectUrl))
            {
                Response.Redirect("Login.aspx?ReturnUrl=" + redirectUrl);
            }
            Response.Redirect("Login.aspx");
        }

        protected void Reset_Click(object sender, EventArgs e)
        {
            // Reloads the page fresh, dropping every entry and panel state from the current form.
            Response.Redirect("~/Login.aspx");
        }

        /// <summary>
        /// Handles the expired-password form. Both boxes must contain text, the new password must
        /// differ from the old one saved in Session and must match the confirmation, and then the
        /// plugin changes it.
        /// </summary>
        protected void ChangePasswordButton_Click(object sender, EventArgs e)
        {
            // If the new pwd and confirm aren't filled, don't do anything.
            Page.Validate();

            // These are set after Page.Validate, so they override whatever the validators decided.
            ConfirmPasswordValidator.IsValid = !string.IsNullOrWhiteSpace(confirmNew.Text);
            NewPasswordValidator.IsValid = !string.IsNullOrWhiteSpace(newPwd.Text);

            if (!Page.IsValid)
            {
                return;
            }
            
            var oldPassword = Session["op"] as string;

            if (!string.IsNullOrEmpty(oldPassword) && newPwd.Text.Equals(oldPassword))
            {
                SetErrorMessage("New password must not match old password");
                return;
            }

            if (!confirmNew.Text.Equals(newPwd.Text))
            {
                SetErrorMessage("Passwords do not match");
                return;
            }

            var authId = Session[authIdKey] as string;

            try
            {
                plugin.ChangePassword(authId, username.Text, oldPassword, newPwd.Text);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex);
                // The plugin's exception message is shown to the user, encoded by SetErrorMessage.
                SetErrorMessage(ex.Message);
                return;
            }

            // The normal login panel is restored, and the new password is put into the password
            // box so the DoLogin_Click call below signs in with it.
            StartingPanel.Visible = true;
            ChangePasswordPanel.Visible = false;
            password.Text = newPwd.Text;
            ChangePasswordButton.Visible = false;

            // Call the regular log in now.
            DoLogin_Click(sender, e);
        }

        protected void DoSelectSiteWorkstation_Click(object sender, EventArgs e)
        {
            // Runs after the user picks a site and workstation on the selection panel.
            EnterWeltaZo();
        }

    }
}

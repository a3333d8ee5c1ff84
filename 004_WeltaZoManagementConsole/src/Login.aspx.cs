/*
 * Runs the console's sign-in page, which doubles as its first-run setup screen. Each load checks
 * that the management service location is configured and that an administrator exists. When either
 * is missing, the login panel is swapped for the matching setup panel, but only for requests
 * coming from the server machine itself. The setup handlers save the location or create the
 * administrator, then redirect so the checks run again. A successful login writes a forms
 * authentication ticket and goes to license import when no company is set up, otherwise to the
 * default page.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;

using WeltaZo.Integration.Resources.Logging;
using WeltaZo.Plugins;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The service location is tested first, so an unreachable service shows its panel
            // before the administrator check can run.
            try
            {
                ConfigHelper.TestManagementServiceLocation();
                ConfigHelper.TestAdminExists();
            }
            catch (ServiceNotFoundException)
            {
                // Remote callers get no setup panel and keep seeing the login form.
                if (ShowConfigPanel())
                {
                    LoginPanel.Visible = false;
                    ServiceLocationPanel.Visible = true;
                }
            }
            catch (AdministratorNotFoundException)
            {
                if (ShowConfigPanel())
                {
                    LoginPanel.Visible = false;
                    AdminUserPanel.Visible = true;
                }
            }
            catch (Exception exception)
            {
                // Any other failure is logged, the buffered output is cleared and a short error
                // marker is written instead.
                SimpleLogging log = new SimpleLogging();
                log.Log(exception);
                Response.Clear();
                Response.Write("<span class='error'>&lt;&lt;Configuration Error - See log&gt;&gt</span>");
            }

            // Focus is only set when the user name box will be rendered.
            if (username.Visible)
            {
                username.Focus();
            }

            // The timeout notice appears only on the first GET, not after the user posts the form
            // back.
            if (this.Page.IsPostBack == false && CheckRequestForTimeout())
            {
                SetErrorMessage("Your session has timed out. Please login to continue");
            }
        }

        /// <summary>
        /// True only when the request carries to=1; a missing value or any other value, such as
        /// to=true, gives false.
        /// </summary>
        private bool CheckRequestForTimeout()
        {
            if ((Request["to"] != null) && (Request["to"] == "1"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Form Helpers
        /// <summary>
        /// Allows setup panels for local requests, or when the remote address equals one of this
        /// machine's unicast addresses, such as a browser on the server reaching it through a
        /// second network card. An unparsable REMOTE_ADDR or a failure while reading the interfaces
        /// returns false.
        /// </summary>
        protected bool ShowConfigPanel()
        {
            if (Request.IsLocal)
            {
                return true;
            }
            else
            {
                try
                {
                    IPAddress remoteAddress;
                    if (!IPAddress.TryParse(Request.ServerVariables["REMOTE_ADDR"], out remoteAddress))
                    {
                        return false;
                    }

                    foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        foreach (UnicastIPAddressInformation localAddress in networkInterface.GetIPProperties().UnicastAddresses)
                        {
                            if (localAddress.Address.Equals(remoteAddress))
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                }
                catch (NetworkInformationException)
                {
                    return false;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A license must be imported when no company is returned or when the lookup throws
        /// anything at all.
        /// </summary>
        protected bool ShowInstallLicense()
        {
            try
            {
                if (ServiceHelper.GetCompany() == null)
                {
                    return true;
                }
            }
            catch
            {
                return true;
            }

            return false;
        }

        protected void DoLogin_Click(object sender, EventArgs e)
        {
            // Each catch below only sets a message; whether login succeeded is decided afterwards
            // from IsAuthenticated.
            var login = new LoginHelper(username.Text, password.Text);

            try
            {
                login.Authenticate();
            }
            catch (NotAuthorizedException)
            {
                SetErrorMessage("Not authorized");
            }
            catch (LoginException exception)
            {
                FormHelper.SetExceptionMessage(LoginError, exception);
            }
            catch (UnauthorizedAccessException)
            {
                SetErrorMessage("Invalid user name or password");
            }
            catch (Exception exception)
            {
                FormHelper.SetExceptionMessage(LoginError, exception);
            }

            // When authentication did not succeed, the message becomes Not authorized, replacing
            // any message chosen above, and the method stops before any session value or cookie is
            // written.
            if (login.IsAuthenticated == false)
            {
                SetErrorMessage("Not authorized");
                return;
            }

            Session.Add("UserName", username.Text);

            // Create a new ticket used for authentication
            var ticket = new FormsAuthenticationTicket(
                2, // Ticket version
                username.Text, // Username to be associated with this ticket
                DateTime.Now, // Date/time issued
                DateTime.Now.AddMinutes(FormsAuthentication.Timeout.TotalMinutes), // Date/time to expire
                false, // "true" for a persistent user cookie
                String.Empty, // User-data, in this case the roles
                FormsAuthentication.FormsCookiePath); // Path cookie is valid for

            // Encrypt the ticket so it's not send in plain text
            var encTicket = FormsAuthentication.Encrypt(ticket);
            // With a forms timeout of 30 minutes, a ticket issued at 09:00 expires at 09:30; the
            // cookie itself gets no expiry, so it lasts only for the browser session.
            var cookie = new HttpCookie(FormsAuthentication.FormsCookieName, encTicket);
            Response.Cookies.Add(cookie);

            if (ShowInstallLicense())
            {
                // Response.Redirect with one argument ends the response, so on this path
                // SetAuthCookie below is not reached and the cookie added above is the only
                // sign-in.
                Response.Redirect("Views/LicenseImport.aspx");
            }

            // Issues the standard non-persistent forms cookie under the same cookie name before
            // going to the default page.
            FormsAuthentication.SetAuthCookie(username.Text, false);
            Response.Redirect("Default.aspx");
        }

        protected void SetErrorMessage(String message)
        {
            LoginError.Text = message;
            LoginError.Visible = true;
        }

        protected void SetServiceLocation_Click(object sender, EventArgs e)
        {
            try
            {
                // On success the page reloads from scratch, so Page_Load re-runs the configuration
                // checks against the new location.
                ConfigHelper.SetServiceLocation(ServiceLocationUrl.Text);
            }
            catch (Exception exception)
            {
                FormHelper.SetExceptionMessage(LoginError, exception, "Unable to set service location");
                // Keeps the service location panel showing so the user can correct the URL.
                LoginPanel.Visible = false;
                ServiceLocationPanel.Visible = true;
                return;
            }
            Response.Redirect("Login.aspx");
        }

        protected void CreateAdminAccount_Click(object sender, EventArgs e)
        {
            // Both entries must match exactly, case included; on a mismatch nothing is sent to the
            // configuration helper.
            if (AdminPassword.Text != ConfirmPassword.Text)
            {
                SetErrorMessage("Passwords do not match");
                return;
            }

            try
            {
                ConfigHelper.CreateAdminUser(AdminUserName.Text, AdminPassword.Text, AdminFirstName.Text, AdminLastName.Text, AdminEmailAddress.Text);
            }
            catch (Exception exception)
            {
                FormHelper.SetExceptionMessage(LoginError, exception);
                LoginPanel.Visible = false;
                AdminUserPanel.Visible = true;
                return;
            }
            // The new administrator is signed in directly with a non-persistent cookie, skipping
            // the login form.
            FormsAuthentication.SetAuthCookie(AdminUserName.Text, false);
            Response.Redirect("Default.aspx");
        }
        #endregion
    }
}

/*
 * Fills a set of labels with the current date, site, time zone, workstation, user, attached label
 * printer and scale, and product version, taken from session values and peripheral lookups.
 * BindSettings runs on the first request only, not on postbacks. It also decides whether the
 * change-password link is active. changePasswordCommand_Click runs a stored procedure for the
 * session user and then sends them to the logout page.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.Login;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Engine.dsPeripherals;
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;


namespace WeltaZo.Web.Menu
{
    public partial class UserLoginControl : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {            
            if (!Page.IsPostBack)
            {                
                BindSettings();
            }
        }

        public void BindSettings()
        {          
            // The "D" format is the long date pattern of the current culture.
            Date.Text = System.DateTime.Now.ToString("D");
            SiteName.Text = Util.FormMessage((HttpContext.Current.Session["SiteName"] as string));
            Timezone.Text = GetTimezoneText(HttpContext.Current.Session["SiteTimezone"] as string);
            Workstation.Text = Util.FormMessage((HttpContext.Current.Session["WorkstationName"] as string));          
            UserName.Text = Util.FormMessage((HttpContext.Current.Session["UserName"] as string));
            // The printer and scale lookups receive the label text already passed through
            // Util.FormMessage, not the raw session values.
            Printer.Text = Util.FormMessage(GetPrinterType(SiteName.Text, Workstation.Text));
            Scale.Text = Util.FormMessage(GetScaleType(SiteName.Text, Workstation.Text));
            Version.Text = ProductHelper.GetProductVersion();
            // The application setting gives the default; a value present in the BasicLoginPlugin
            // configuration then overrides it either way.
            changePasswordButton.Enabled = SettingsHelper.ApplicationSettingEquals("AllowUsersToChangePassword", Boolean.TrueString);
            using (var configuration = new BasicLoginPlugin.ConfigurationReader())
            {
                if (configuration.AllowUserToChangePassword != null)
                {
                    if (configuration.AllowUserToChangePassword.Value)
                    {
                        changePasswordButton.Enabled = true;
                    }
                    else
                    {
                        changePasswordButton.Enabled = false;
                    }
                }
            }
            // An enabled link gets the client-side InitChangePassword call at startup; a disabled
            // one only has its CSS class changed.
            if (changePasswordButton.Enabled)
            {
                Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "Javascript", "javascript:InitChangePassword();", true);
            }
            else
            {
                changePasswordButton.CssClass = "changePasswordButton_nolink";
            }
            
        }

        /// <summary>
        /// The time zone id must be known to the system, or FindSystemTimeZoneById throws. The
        /// display name is cut to its first two space-separated words, so "(UTC+01:00) Amsterdam,
        /// Berlin, Bern" becomes "(UTC+01:00) Amsterdam,".
        /// </summary>
        private string GetTimezoneText(string timezone)
        {
            if (String.IsNullOrEmpty(timezone))
            {
                return Util.FormMessage("");
            }

            string bTime = TimeZoneInfo.FindSystemTimeZoneById(timezone).DisplayName;
            string[] bTimeParts = bTime.Split(' ');
            return Util.FormMessage(bTimeParts[0] + " " + bTimeParts[1]);
        }

        /// <summary>
        /// Returns "N/A" when the site or workstation is empty, when no label printer is found, or
        /// when the printer is not marked as added; GetScaleType follows the same rules for the
        /// scale.
        /// </summary>
        private string GetPrinterType(string siteName, string workstationName)
        {
            if (String.IsNullOrEmpty(siteName))
            {
                return "N/A";
            }

            if (String.IsNullOrEmpty(workstationName))
            {
                return "N/A";
            }

            dsWorkstation labelPrinter = WorkstationPeripheralHelper.GetLabelPrinter(siteName, workstationName);

            if (labelPrinter == null ||
                labelPrinter.PeripheralAdded == false)
            {
                return "N/A";
            }

            return labelPrinter.PeripheralName;
        }

        private string GetScaleType(string siteName, string workstationName)
        {
            if (String.IsNullOrEmpty(siteName))
            {
                return "N/A";
            }

            if (String.IsNullOrEmpty(workstationName))
            {
                return "N/A";
            }

            dsWorkstation scale = WorkstationPeripheralHelper.GetScale(siteName, workstationName);

            if (scale == null ||
                scale.PeripheralAdded == false)
            {
                return "N/A";
            }

            return scale.PeripheralName;
        }

        /// <summary>
        /// Runs the stored procedure with the session user name and then redirects to Logout.aspx
        /// with auto=1; the redirect happens only if the procedure call doesn't throw.
        /// </summary>
        protected void changePasswordCommand_Click(object sender, EventArgs e)
        {
            string query = "pelreto_UserMustChangePassword";

            string userName = HttpContext.Current.Session["UserName"] as string;

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand cmd = new OleDbCommand(query, conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@userName", userName);

                    cmd.ExecuteNonQuery();
                }
            }

            Response.Redirect("~/Logout.aspx?auto=1");
        }
    }
}

/*
 * On any unhandled application error, stores the exception as lastError in application state and
 * resets lastTab to the company tab.
 */
using System;

using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole
{
    public partial class Global : System.Web.HttpApplication
    {
        protected void Application_Error(object sender, EventArgs e)
        {
            AppHelper.SetApplicationState("lastTab", TabNames.Company);
            AppHelper.SetApplicationState("lastError", Server.GetLastError());
        }
    }
}

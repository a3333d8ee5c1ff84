/*
 * Signs the user out of forms authentication on every load, then redirects to the site's default
 * page.
 */
using System;
using System.Web.Security;
using System.Web.UI;

namespace WeltaZo.ManagementConsole.Views
{
    public partial class LogoutView : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            FormsAuthentication.SignOut();
            this.Response.Redirect("~/Default.aspx");
        }
    }
}

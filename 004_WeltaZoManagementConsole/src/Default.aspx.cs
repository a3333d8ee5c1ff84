/*
 * Sends every request for the site root straight on to the landing page view.
 */
using System;

namespace WeltaZo.ManagementConsole
{
    public partial class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Redirect("Views/LandingPage.aspx");
        }
    }
}

/*
 * Code-behind for the page-not-found view; its load handler does nothing.
 */
using System;

namespace WeltaZo.ManagementConsole
{
    public partial class PageNotFound : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

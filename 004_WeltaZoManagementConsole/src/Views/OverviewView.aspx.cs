/*
 * Code-behind for a static page; Page_Load does nothing.
 */
using System;
using System.Web.UI;

namespace WeltaZo.ManagementConsole.Views
{
    public class OverviewView : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

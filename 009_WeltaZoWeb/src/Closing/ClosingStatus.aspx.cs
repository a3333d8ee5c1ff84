/*
 * Page class for the closing status screen, which ClosingHistory redirects to with a session key
 * in the r query value. Its load handler is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WeltaZo.Web.Components;
using WeltaZo.Web.Exceptions;
using WeltaZo.Web.Carhop;
using WeltaZo.Plugins.Data.Dapper;
using WeltaZo.Web.Closing;
using WeltaZo.Web.Notifications;
using WeltaZo.Web.Settings;
using WeltaZo.Web.Support;

namespace WeltaZo.Web.Closing
{
    public partial class ClosingStatus : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }


    }
}

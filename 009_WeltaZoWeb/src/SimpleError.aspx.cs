/*
 * Shows an error message stored in session state as the whole page body.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;
using System;
using System.Net.Mail;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace WeltaZo.Web
{
    public partial class SimpleError : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Session["ErrorMessage"] must be set before this page loads, because a missing entry
            // throws on ToString.
            Response.Write(Util.FormMessage(Session["ErrorMessage"].ToString()));
        }
    }
}

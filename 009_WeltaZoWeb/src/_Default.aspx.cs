/*
 * Sends every request for the default page on to Main.aspx through a redirect and renders nothing
 * of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WeltaZo.Plugins;

namespace WeltaZo.Web {
    public class _Default : System.Web.UI.Page {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e) {
            Response.Redirect("Main.aspx");
        }
    }
}

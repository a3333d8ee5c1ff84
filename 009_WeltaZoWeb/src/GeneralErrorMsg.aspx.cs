/*
 * Code-behind for a page that declares only its form field and runs no logic when loaded.
 */
namespace WeltaZo.Web
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using WeltaZo.Web.Components;

    public class GeneralErrorMsg : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}

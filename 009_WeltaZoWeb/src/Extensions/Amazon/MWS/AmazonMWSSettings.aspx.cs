/*
 * Page for the MWS settings; its code-behind only marks each response as not cacheable, so
 * browsers and proxies fetch the page fresh on every visit.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Extensions.Amazon.MWS
{
    public partial class AmazonMWSSettings : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
        }

        protected void hidLastTab_ValueChanged(object sender, EventArgs e)
        {

        }
    }
}

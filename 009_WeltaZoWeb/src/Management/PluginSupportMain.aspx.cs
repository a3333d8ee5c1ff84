/*
 * Page_Load does nothing; the page only inherits the pluginSupport feature code from its base.
 */
namespace WeltaZo.Web.Management
{
    using System;
    using System.Web.UI;
    using WeltaZo.Web.Support.FeatureDetail;

    public partial class PluginSupportMain : PluginSupportBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

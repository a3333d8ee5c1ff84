/*
 * Gives pages deriving from it the pluginSupport containing feature code.
 */
namespace WeltaZo.Web.Management
{
    public class PluginSupportBasePage : BasePage
    {
        public PluginSupportBasePage()
        {
            this.ContainingFeatureCode = "pluginSupport";
        }
    }
}

using System.Web.UI;

namespace WeltaZo.Web.Management
{
    /// <summary>
    /// This provides a common base class for all pages that need to gate access to the WeltaZo Client Manager feature.
    /// </summary>
    public class TELMELINBasePage : BasePage
    {
        public TELMELINBasePage()
        {
            // This code is the only thing the class changes, so every page deriving from it is
            // gated on the "dsclientmanager" feature.
            ContainingFeatureCode = "dsclientmanager";
        }
    }
}

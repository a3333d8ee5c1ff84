/*
 * A page placed under the Carriers tab through its base constructor, with an empty load handler
 * and no other logic shown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration.Resources;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.Views
{
    public class PackageRates : BasePage
    {
        public PackageRates()
            : base(TabNames.Carriers)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

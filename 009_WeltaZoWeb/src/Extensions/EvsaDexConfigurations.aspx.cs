/*
 * Shows and saves the application setting that turns EvsaDex on or off: the checkbox is set from
 * the stored value on first load, and each change is saved under WeltaZo/Application at once.
 */
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using System;

namespace WeltaZo.Web.Extensions
{
    public partial class EvsaDexConfigurations : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                EnableEvsaDex.Checked = SettingsHelper.ApplicationSettingEquals("EnableEvsaDex", Boolean.TrueString);
            }
        }

        protected void EnableEvsaDex_CheckedChanged(object sender, EventArgs e)
        {
            ApplicationProperties.Save("EnableEvsaDex", EnableEvsaDex.Checked.ToString(), "WeltaZo/Application");
            SettingsHelper.Refresh();
        }
    }
}

/*
 * Page registered through ViewableForm as "Notifications". On every load, postbacks included, it
 * calls FeatureNotifier.Notify with "notifications".
 */
namespace WeltaZo.Web.Notifications
{
    using System;
    using System.Web.UI.HtmlControls;
    using WeltaZo.Web.Components;

    [ViewableForm("Notifications", "Notifications/Notifications", true)]
    public class Notifications : BasePage
    {
        protected HtmlForm form1;
        protected dsHeader DsHeader1;

        // CLASS CONSTRUCTOR

        public Notifications()
        {
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            FeatureNotifier.Notify("notifications");
        }
    }
}

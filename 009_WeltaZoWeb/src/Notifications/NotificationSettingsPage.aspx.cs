/*
 * Shows two drop-down lists, each listing every NotificationEmailBehavior value, and on the first
 * request preselects them from the settings held by the data source's shared instance. The save
 * button builds a new settings object from both current selections and passes it to that instance
 * to update.
 */
using System;
using System.Linq;

namespace WeltaZo.Web.Notifications
{
    public class NotificationSettingsPage : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList CarrierNotificationMissingEmailBehavior;
        protected System.Web.UI.WebControls.DropDownList CarrierNotificationMalformedCarrierCompliantEmailBehavior;
        protected System.Web.UI.WebControls.Button btnSaveStandard;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps the user's choices across postbacks, so the
            // save handler reads what was picked rather than freshly reloaded values.
            if (!this.Page.IsPostBack)
            {
                BindSettings();
            }
        }

        protected void BindSettings()
        {
            var settings = NotificationSettingsDataSource.Instance.Settings;

            BindNotificationEmailBehaviors(settings);
        }

        protected void BindNotificationEmailBehaviors(NotificationSettings settings)
        {
            // Each enum value becomes an item whose text and value come from its name, so
            // selection must follow DataBind, once the items exist.
            CarrierNotificationMissingEmailBehavior.DataSource = Enum.GetValues(typeof(NotificationEmailBehavior)).Cast<NotificationEmailBehavior>();
            CarrierNotificationMissingEmailBehavior.DataBind();
            CarrierNotificationMissingEmailBehavior.SelectedValue = settings.CarrierNotificationMissingEmailBehavior.ToString();

            CarrierNotificationMalformedCarrierCompliantEmailBehavior.DataSource = Enum.GetValues(typeof(NotificationEmailBehavior)).Cast<NotificationEmailBehavior>();
            CarrierNotificationMalformedCarrierCompliantEmailBehavior.DataBind();
            CarrierNotificationMalformedCarrierCompliantEmailBehavior.SelectedValue = settings.CarrierNotificationMalformedCarrierCompliantEmailBehavior.ToString();

        }

        protected void btnSaveStandard_Click(object sender, EventArgs e)
        {
            // Only these two properties are set, each converted back from the selected item's
            // name.
            var settings = new NotificationSettings()
            {
                CarrierNotificationMalformedCarrierCompliantEmailBehavior = NotificationSettingsDataSource.ToEmailBehavior(CarrierNotificationMalformedCarrierCompliantEmailBehavior.SelectedItem.Value),
                CarrierNotificationMissingEmailBehavior = NotificationSettingsDataSource.ToEmailBehavior(CarrierNotificationMissingEmailBehavior.SelectedItem.Value),
            };

            NotificationSettingsDataSource.Instance.UpdateNotificationSettings(settings);
        }
    }
}

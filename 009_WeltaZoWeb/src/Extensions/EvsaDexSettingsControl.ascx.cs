/*
 * Shows and edits the EvsaDex connection settings. The SOAP URL, certificate path and logging flag
 * are loaded into editable fields and into a details view. Save_Click stores a new settings object
 * built from those fields and reloads both.
 */
using WeltaZo.Plugins.Extensions;
using System;

namespace WeltaZo.Web.Extensions
{
    public partial class EvsaDexSettingsControl : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindSettings();
            }
        }

        protected void BindSettings()
        {
            var settings = EvsaDexConfigurationsLoader.GetEvsaDexSettings();
            SoapUrl.Text = settings.SoapURL;
            TransactionCertificatePath.Text = settings.TransactionCertificatePath;
            LoggingEnabled.Checked = settings.LoggingEnabled;
            // DetailsView binds to a collection, so the single settings object is wrapped in a
            // one-element array.
            EvsaDexSettingsView.DataSource = new object[] { settings };
            EvsaDexSettingsView.DataBind();
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            EvsaDexConfigurationsLoader.EditEvsaDexSettings(new EvsaDexSettings()
                                                                                {
                                                                                    SoapURL = SoapUrl.Text,
                                                                                    TransactionCertificatePath = TransactionCertificatePath.Text,
                                                                                    LoggingEnabled = LoggingEnabled.Checked
                                                                                });

            // Reloading after the save makes the fields and the view show what the loader now
            // returns rather than what was typed.
            BindSettings();
        }
    }
}

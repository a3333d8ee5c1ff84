/*
 * Edits EvsaDex message settings per site, using a drop-down of sites with a placeholder first
 * item, four text boxes and a grid of stored settings from EvsaDexConfigurationsLoader. Save_Click
 * runs PageIsValid, builds a setting from the form and passes it to EditMessageSetting. The grid's
 * edit command copies a stored setting back into the form, and its delete command removes one.
 * Sites and grid are bound only on the first request.
 */
using WeltaZo.Plugins.Extensions;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Core;
using System;

namespace WeltaZo.Web.Extensions
{
    public partial class EvsaDexMessageSettingsControl : System.Web.UI.UserControl
    {
        DataServices dataServices = new DataServices();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindSites();
                BindGrid();
            }
        }

        protected void BindGrid()
        {
            var setting = EvsaDexConfigurationsLoader.GetMessageSettings();
            MessageSettingsGrid.DataSource = setting;
            MessageSettingsGrid.DataBind();
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            if (!PageIsValid()) return;

            var ermessageSetting = new EvsaDexMessageSetting()
                                    {
                                        SiteName = SiteName.SelectedItem.Value,
                                        SourceID = SourceId.Text,
                                        DestinationID = DestinationId.Text,
                                        ShipperID = ShipperId.Text,
                                        MessageID = MessageId.Text
                                    };
            EvsaDexConfigurationsLoader.EditMessageSetting(ermessageSetting);
            BindGrid();
        }

        protected bool PageIsValid()
        {
            bool isvalid = true;
            // Index 0 is the "-- Select --" placeholder added by BindSites and -1 means nothing is
            // selected, so both fail this check.
            if (SiteName.SelectedIndex < 1)
            {
                isvalid = false;
                SiteValidator.IsValid = isvalid;
            }

            // The checks do not return early, so every empty field flags its own validator in one
            // pass.
            if (string.IsNullOrEmpty(SourceId.Text.Trim()))
            {
                isvalid = false;
                SourceIdValidator.IsValid = isvalid;
            }

            if (string.IsNullOrEmpty(DestinationId.Text.Trim()))
            {
                isvalid = false;
                DestinationIdValidator.IsValid = isvalid;
            }

            if (string.IsNullOrEmpty(ShipperId.Text.Trim()))
            {
                isvalid = false;
                ShipperIdValidator.IsValid = isvalid;
            }

            if (string.IsNullOrEmpty(MessageId.Text.Trim()))
            {
                // A blank message ID is written back as "1" even when other checks fail. Because
                // Save_Click builds its setting after this call, a setting saved with a blank box
                // gets "1".
                MessageId.Text = "1";
            }

            return isvalid;
        }

        protected void BindSites()
        {
            var sites = dataServices.ListSites();
            if (sites != null && sites.Tables.Count > 0)
            {
                SiteName.DataSource = sites.Tables[0];
                SiteName.DataTextField = "SiteName";
                SiteName.DataMember = "SiteName";
                SiteName.DataBind();
                // DataBind replaces the items, so the placeholder must be inserted after it to
                // stay at index 0.
                SiteName.Items.Insert(0, "-- Select --");                
            }
        }

        protected void MessageSettingsGrid_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "EditSetting")
            {
                var setting = EvsaDexConfigurationsLoader.FindMessageSetting(e.CommandArgument.ToString());
                if (setting != null)
                {
                    // If the stored site is not in the list, IndexOf gives -1 and no site item
                    // ends up selected, so a later save fails the site check.
                    SiteName.SelectedIndex = SiteName.Items.IndexOf(SiteName.Items.FindByValue(setting.SiteName));
                    SourceId.Text = setting.SourceID;
                    DestinationId.Text = setting.DestinationID;
                    ShipperId.Text = setting.ShipperID;
                    MessageId.Text = setting.MessageID;
                }
            }

            if (e.CommandName == "DeleteSetting")
            {
                var setting = EvsaDexConfigurationsLoader.FindMessageSetting(e.CommandArgument.ToString());
                if (setting != null)
                {
                    // Unknown keys are ignored; the grid is rebound only when something was
                    // removed.
                    EvsaDexConfigurationsLoader.RemoveMessageSetting(setting);
                    BindGrid();
                }
            }
        }
    }
}

/*
 * Manages EvsaDex signature-required settings, each pairing a SignatureRequiredOption with a text
 * value. The option drop-down is built in code from three enum members and the grid is filled from
 * the loader, both on the first request only. Add_Click stores a new setting and the grid's delete
 * command removes one, and each is followed by a rebind.
 */
using WeltaZo.Plugins.Extensions;
using System;
using System.Collections.Generic;

namespace WeltaZo.Web.Extensions
{
    public partial class EvsaDexSignatureRequiredSettingsControl : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindSignatureOptions();
                Bindgrid();
            }
        }

        protected void BindSignatureOptions()
        {
            // Each item shows a friendly label but carries the enum member name as its value.
            // Add_Click turns that name back into the enum with Enum.Parse, so the two must stay
            // in step.
            var options = new List<object>
                                {
                                    new { SignatureOption = "None", Value = SignatureRequiredOption.None.ToString()},
                                    new { SignatureOption = "Any Resident", Value = SignatureRequiredOption.AnyResident.ToString()},
                                    new { SignatureOption = "Addressee Only", Value = SignatureRequiredOption.AddresseeOnly.ToString()}
                                };

            SignatureOption.DataSource = options;
            SignatureOption.DataTextField = "SignatureOption";
            SignatureOption.DataValueField = "Value";
            SignatureOption.DataBind();
        }

        protected void Bindgrid()
        {
            var sigrequired = EvsaDexConfigurationsLoader.GetSignatureRequiredSettings();
            SignatureRequiredSettingsGrid.DataSource = sigrequired;
            SignatureRequiredSettingsGrid.DataBind();
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            // Only an empty box stops the add; the text is not trimmed here, so whitespace passes.
            if (string.IsNullOrEmpty(Value.Text)) return;

            EvsaDexConfigurationsLoader.AddSignatureRequiredSetting(
                     new SignatureRequiredSetting()
                     {
                         SignatureOption = (SignatureRequiredOption)Enum.Parse(typeof(SignatureRequiredOption), SignatureOption.SelectedItem.Value),
                         Value = Value.Text
                     });

            Bindgrid();
        }

        protected void SignatureRequiredSettingsGrid_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteSetting")
            {
                // Only Value is filled, from the row's command argument, while SignatureOption
                // keeps its default, so removal is requested by the value text.
                EvsaDexConfigurationsLoader.RemoveSignatureRequiredSetting(new SignatureRequiredSetting() { Value = e.CommandArgument.ToString() });                
                Bindgrid();
            }
        }
    }
}

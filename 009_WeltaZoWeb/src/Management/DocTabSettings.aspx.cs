/*
 * Lets an administrator choose a doc tab format for each workstation and label printer pair, and
 * lists the saved pairs in a grid. The first load fills the workstation drop-down, the format
 * drop-down (with "None" preselected) and the grid. Adding or deleting reads the current list from
 * DocTabSettingsManager, changes that list in memory, writes the change through
 * DocTabSettingsGateway, and then binds the in-memory list instead of reading it again.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Management
{
    using Components;
    [ViewableForm("Doc Tab Settings", "Management/DocTabSettings", true)]
    public partial class DocTabSettings : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindWorkstationsWithLabelPrinters();
                // The format list holds exactly the DocTabFormat enum names, so
                // CurrentDocTabPosition can parse any text the user picks.
                DocTabSettingsList.DataSource = Enum.GetNames(typeof(DocTabFormat));
                DocTabSettingsList.DataBind();

                AppHelper.SetListSelectionByText(DocTabSettingsList, "None");

                BindDocTabSettings();
            }
        }

        protected void BindWorkstationsWithLabelPrinters()
        {
            WorkstationsWithLabelPrinters.DataSource = AppHelper.WorkstationsWithLabelPrinters();
            WorkstationsWithLabelPrinters.DataBind();
            // The placeholder at index 0 is why Add_Click and the Selected... properties treat
            // index 0 as "no selection".
            WorkstationsWithLabelPrinters.Items.Insert(0, "-- Select --");
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            // Nothing is saved until a real workstation entry and a format other than None are
            // both chosen.
            if (WorkstationsWithLabelPrinters.SelectedIndex <= 0) 
                return;
            if (CurrentDocTabPosition == DocTabFormat.None) 
                return;

            var manager = new DocTabSettingsManager();
            var items = manager.GetDocTabSettingsList();

            var settingToAdd = new DocTabSetting
            {
                WorkstationName = SelectedWorkstationName,
                LabelPrinter = SelectedLabelPrinter,
                DocTabState = CurrentDocTabPosition
            };

            // Remove old before adding..
            items.RemoveAll(x => x.WorkstationName.Equals(settingToAdd.WorkstationName) && x.LabelPrinter.Equals(settingToAdd.LabelPrinter));

            items.Add(settingToAdd);

            // The store gets the same delete-then-add treatment, so an existing setting is
            // overwritten rather than duplicated.
            DocTabSettingsGateway.DeleteDocTabSetting(settingToAdd.WorkstationName, settingToAdd.LabelPrinter);
            DocTabSettingsGateway.AddDocTabSetting(settingToAdd.WorkstationName, settingToAdd.LabelPrinter, settingToAdd.DocTabState);

            BindDocTabSettings(items);
        }


        protected void BindDocTabSettings()
        {
            BindDocTabSettings(new DocTabSettingsManager().GetDocTabSettingsList());
        }

        protected void BindDocTabSettings(DocTabSettingsList items)
        {
            managementDataGrid.DataSource = items;
            managementDataGrid.DataBind();
        }


        protected void managementDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Cell 0 holds the workstation name, so the tooltip names the workstation the
                // button deletes.
                string identifier = e.Item.Cells[0].Text.Trim();
                Button btn = e.Item.FindControl("DeleteItem") as Button;
                if (btn != null)
                {
                    btn.ToolTip = "Delete setting for " + identifier;
                }
            }
        }

        protected void managementDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                var manager = new DocTabSettingsManager();
                var items = manager.GetDocTabSettingsList();

                // Cells 0 and 1 hold the workstation and printer, and the row is matched on both.
                // If nothing matches, the handler exits without saving or rebinding.
                var itemToDelete = items.FirstOrDefault(x => x.WorkstationName.Equals(e.Item.Cells[0].Text) && x.LabelPrinter.Equals(e.Item.Cells[1].Text));
                if (itemToDelete == null) return;

                items.Remove(itemToDelete);

                DocTabSettingsGateway.DeleteDocTabSetting(itemToDelete.WorkstationName, itemToDelete.LabelPrinter);
                
                BindDocTabSettings(items);
            }
        }
        
        private string SelectedWorkstationName
        {
            get
            {
                if (WorkstationsWithLabelPrinters.SelectedIndex < 1) return null;
                // Entries take the form "workstation - printer", split at the last hyphen. For
                // "WS1 - Zebra" the hyphen is at 4, Substring(0, 3) gives "WS1", so one character
                // before the hyphen (the space) is dropped.
                int pos = WorkstationsWithLabelPrinters.SelectedItem.Text.LastIndexOf("-");
                if (pos >= 0)
                    return WorkstationsWithLabelPrinters.SelectedItem.Text.Substring(0, pos - 1).Trim();
                return null;
            }
        }

        private string SelectedLabelPrinter
        {
            get
            {
                if (WorkstationsWithLabelPrinters.SelectedIndex < 1) return null;
                int pos = WorkstationsWithLabelPrinters.SelectedItem.Text.LastIndexOf("-");
                if (pos >= 0)
                    return WorkstationsWithLabelPrinters.SelectedItem.Text.Substring(pos + 1).Trim();
                return null;
            }
        }

        private DocTabFormat CurrentDocTabPosition
        {
            get
            {
                return (DocTabFormat)Enum.Parse(typeof(DocTabFormat), DocTabSettingsList.Text);
            }
        }

    }
}

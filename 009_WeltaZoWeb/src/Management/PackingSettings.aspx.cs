/*
 * Manages per-workstation packing options stored in rstPackingSettings. The first load fills the
 * workstation list from active rows of rstWorkstations, headed by an "All" entry with value "0",
 * and binds the grid to every stored setting. Save upserts one row for the chosen workstation, or
 * one row per listed workstation when "All" is chosen. Grid commands delete a row or load its
 * values back into the form. RemoveSettingsFromCache is called with the workstation name after
 * each save or delete, and the grid is rebound after saves, deletes and page changes.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Core;
using static WeltaZo.Plugins.Settings.PackingSettingsHelper;


namespace WeltaZo.Web.Management
{
    public partial class PackingSettings : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // On postback the workstation list comes back from view state, so binding it again
            // would add its items a second time.
            if (!Page.IsPostBack)
            {
                BindWorkstationsList();
                
                BindGrid();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {      
            // Save method is used as an "upsert" method

            // "All" workstations option logic
            if (ddlWorkstations.SelectedValue == "0")
            {
                // With "All" chosen, every item except the "0" entry is saved with the same two
                // flags; items WS1 and WS2, for example, produce two upserts. This covers only the
                // workstations in the list, which came from active rows when the page first
                // loaded.
                var workstationList = ddlWorkstations.Items.Cast<ListItem>().Where(x=>x.Value != "0").Select(x => x.Value).ToList();

                foreach (var ws in workstationList)
                {
                    var setting = new PackingSetting()
                    {
                        WorkstationName = ws,
                        PreventShippingWithUnpackedItems = chkPreventShippingWithUnpackedItems.Checked,
                        AllowOverpack = chkAllowOverpack.Checked,
                    };

                    SaveSetting(setting);
                    // Called for each workstation right after its own save, with the same name
                    // that was just written.
                    RemoveSettingsFromCache(ws);
                }
            }
            // Else "one workstation selected" logic
            else
            {
                var setting = new PackingSetting()
                {
                    WorkstationName = ddlWorkstations.SelectedValue,
                    PreventShippingWithUnpackedItems = chkPreventShippingWithUnpackedItems.Checked,
                    AllowOverpack = chkAllowOverpack.Checked,
                };

                SaveSetting(setting);
                RemoveSettingsFromCache(setting.WorkstationName);
            }

            // Reading the table again lets the grid show the rows just written.
            BindGrid();  

        }

        /// <summary>
        /// GridView paging needs the new index set and the data bound again; without BindGrid the
        /// grid would keep showing the old page.
        /// </summary>
        protected void gridPackingSettings_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gridPackingSettings.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void gridPackingSettings_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteSetting")
            {
                // DeleteSetting uses only WorkstationName; the two flags are set just to fill the
                // object.
                var setting = new PackingSetting()
                {
                    WorkstationName = e.CommandArgument.ToString(),
                    PreventShippingWithUnpackedItems = false,
                    AllowOverpack = false,
                };
                DeleteSetting(setting);
                RemoveSettingsFromCache(setting.WorkstationName);
                BindGrid();
                return;
            }

            if (e.CommandName == "EditSetting")
            {
                // The argument carries the name and both flags, comma-separated. For example,
                // "WS1,True,False" selects WS1, checks PreventShippingWithUnpackedItems and clears
                // AllowOverpack, with Convert.ToBoolean parsing "True" or "False" in any case.
                // Nothing is stored until Save is clicked.
                var commandArgs = e.CommandArgument.ToString().Split(',');

                ddlWorkstations.SelectedValue = commandArgs[0];
                chkPreventShippingWithUnpackedItems.Checked = Convert.ToBoolean(commandArgs[1]);
                chkAllowOverpack.Checked = Convert.ToBoolean(commandArgs[2]);
                return;
            }
        }

        /// <summary>
        /// Deletes every row with the given workstation name and returns whether any row was
        /// removed.
        /// </summary>
        private bool DeleteSetting(PackingSetting packingSetting)
        {
            string query = @"
                            DELETE FROM rstPackingSettings
                            WHERE WorkstationName = ?
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@WorkstationName", packingSetting.WorkstationName);

                    return cmd.ExecuteNonQuery() > 0;
                }
            }
        }

        /// <summary>
        /// Upserts one row keyed by workstation name. The batch holds seven positional ?
        /// placeholders: the name for IF EXISTS, the two flags and the name for the UPDATE, then
        /// the name and both flags for the INSERT. Parameters must be added in exactly that order,
        /// because the names given to AddWithValue are not used for matching. Flags are stored as 1
        /// or 0.
        /// </summary>
        private bool SaveSetting(PackingSetting packingSetting)
        {
            string query = @"
                            IF EXISTS (SELECT 1 FROM rstPackingSettings WHERE WorkstationName = ?)
                            BEGIN
                                UPDATE rstPackingSettings
                                SET 
                                    PreventShippingWithUnpackedItems = ?,
                                    AllowOverpack = ?
                                WHERE WorkstationName = ?
                            END
                            ELSE
                            BEGIN
                                INSERT INTO rstPackingSettings
                                (
                                    WorkstationName,
                                    PreventShippingWithUnpackedItems,
                                    AllowOverpack
                                )
                                VALUES
                                (
                                    ?,
                                    ?,
                                    ?
                                )
                            END
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@WorkstationName", packingSetting.WorkstationName);
                    cmd.Parameters.AddWithValue("@PreventShippingWithUnpackedItems", packingSetting.PreventShippingWithUnpackedItems ? 1 : 0);
                    cmd.Parameters.AddWithValue("@AllowOverpack", packingSetting.AllowOverpack ? 1 : 0);
                    cmd.Parameters.AddWithValue("@WorkstationName", packingSetting.WorkstationName);
                    // Insert
                    cmd.Parameters.AddWithValue("@WorkstationName", packingSetting.WorkstationName);
                    cmd.Parameters.AddWithValue("@PreventShippingWithUnpackedItems", packingSetting.PreventShippingWithUnpackedItems ? 1 : 0);
                    cmd.Parameters.AddWithValue("@AllowOverpack", packingSetting.AllowOverpack ? 1 : 0);

                    return cmd.ExecuteNonQuery() > 0;
                }
            }
        }

        /// <summary>
        /// Loads all rows in no set order, and Convert.ToBoolean turns stored flag values such as 1
        /// or 0 into booleans.
        /// </summary>
        private List<PackingSetting> GetAllSettings()
        {
            List<PackingSetting> sp = new List<PackingSetting>();
            string query = @"
                            select 
                                WorkstationName,
                                PreventShippingWithUnpackedItems,
                                AllowOverpack
                            from 
                                rstPackingSettings
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(query, conn))
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var setting = new PackingSetting();
                        setting.WorkstationName = reader["WorkstationName"].ToString();
                        setting.PreventShippingWithUnpackedItems = Convert.ToBoolean(reader["PreventShippingWithUnpackedItems"]);
                        setting.AllowOverpack = Convert.ToBoolean(reader["AllowOverpack"]);
                        sp.Add(setting);
                    }

                }
            }
            return sp;
        }

        private void BindGrid()
        {
            var t = GetAllSettings();
            gridPackingSettings.DataSource = t;
            gridPackingSettings.DataBind();
        }

        /// <summary>
        /// Adds the "0" item for all workstations before the database rows so that it is always
        /// first. Each workstation is then added by name, which serves as both text and value and
        /// is what SaveSetting stores.
        /// </summary>
        private void BindWorkstationsList()
        {
            string query = @"
                            select 
                                WorkstationName
                            from 
	                            rstWorkstations
                            WHERE Active = 1 
                            Order by WorkstationName
                            ";
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(query, conn))
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {

                    ddlWorkstations.Items.Add(new ListItem("-All Workstations-", "0"));
                    while (reader.Read())
                    {
                        ddlWorkstations.Items.Add(reader["WorkstationName"].ToString());
                    }
                }
            }
        }
    }
}

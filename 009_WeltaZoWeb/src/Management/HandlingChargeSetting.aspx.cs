/*
 * Edits the stored list of handling charges, each keyed by site, carrier and service and carrying
 * a level, a type and an amount. On first load InitializeForm fills the drop-downs and the grid is
 * bound from HandlingChargeSettingManager. Choosing a carrier posts back to load the service codes
 * for the chosen site and carrier. Add and Delete both reload the full list, change it in memory,
 * save the whole list back and rebind from a fresh read. Entries are matched on site, carrier and
 * service only, so level and type never tell two entries apart.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Management
{
    [ViewableForm("Handling Charge Settings", "Management/HandlingChargeSetting", true)]
    public partial class HandlingChargeSetting : BasePage
    {
        #region Private Variables
        /// <summary>
        /// Shared by form setup and the carrier change handler for the site, carrier and service
        /// lookups.
        /// </summary>
        private DataServices dataServices = new DataServices();
        #endregion
        #region Page Methods
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack)
            {
                return;
            }

            // Carriers are listed for CurrentSiteName, not for whichever site is later picked in
            // SiteList.
            InitializeForm();
            var settings = new HandlingChargeSettingManager().Find<HandlingChargeSettingsList>();
            BindHandlingChargeSettings(settings);
        }

        private void InitializeForm()
        {
            var siteDataSet = dataServices.ListSites();
            if (siteDataSet != null && siteDataSet.Tables.Count > 0)
            {
                SiteList.DataSource = siteDataSet.Tables[0];
                SiteList.DataTextField = "SiteName";
                SiteList.DataMember = "SiteName";
                SiteList.DataBind();
            }

            // Inserted whether or not sites were loaded, so index 0 is the placeholder even when
            // the list has no data rows.
            SiteList.Items.Insert(0, "-- Select --");

            var siteCarrierDataSet = dataServices.ListCarrierAbbreviationBySite(CurrentSiteName);
            if (siteCarrierDataSet != null && siteCarrierDataSet.Tables.Count > 0)
            {
                CarrierList.DataSource = siteCarrierDataSet.Tables[0];
                CarrierList.DataTextField = "CarrierAbbreviation";
                CarrierList.DataMember = "CarrierAbbreviation";
                CarrierList.DataBind();
            }

            // The level and type lists show enum values, and Add stores their display text.
            LevelList.DataSource = Enum.GetValues(typeof(HandlingChargeLeveloption));
            LevelList.DataBind();

            TypeList.DataSource = Enum.GetValues(typeof(HandlingChargeTypeOption));
            TypeList.DataBind();

            CarrierList.Items.Insert(0, "-- Select --");
            // The placeholders go in after DataBind, because binding replaces the list items.
            LevelList.Items.Insert(0, "-- Select --");
            TypeList.Items.Insert(0, "-- Select --");
        }
        #endregion

        #region Event Handlers
        protected void Add_Click(object sender, EventArgs e)
        {
            if (SiteList.SelectedIndex == 0)
            { return; }
            if (CarrierList.SelectedIndex == 0)
            { return; }
            if (LevelList.SelectedIndex == 0)
            { return; }
            if (TypeList.SelectedIndex == 0)
            { return; }
            // GetAmount returns zero for blank or unparsable text, so zero itself cannot be saved;
            // the amount validator is marked invalid instead.
            decimal amount = GetAmount();
            if (amount == decimal.Zero)
            {
                AmountTextRequired.IsValid = false; return;
            }
            var manager = new HandlingChargeSettingManager();
            var settings = manager.Find<HandlingChargeSettingsList>();

            // Service comes from CarrierServiceList, which is filled only after a carrier is
            // chosen and then starts with "ALL". "ALL" is stored as an ordinary service value.
            var item = new WeltaZo.Plugins.Settings.HandlingChargeSetting
            {
                Amount = amount.ToString(),
                Carrier = CarrierList.SelectedItem.Text,
                Service = CarrierServiceList.SelectedItem.Text,
                Level = LevelList.SelectedItem.Text,
                Site = SiteList.SelectedItem.Text,
                Type = TypeList.SelectedItem.Text
            };

            // Drops any existing entry with the same site, carrier and service, so adding acts as
            // an upsert. For example, re-adding SiteA/CarrierX/ALL with a new amount replaces the
            // old row rather than adding a second one.
            settings.RemoveAll(x => x.Site.Equals(item.Site) && x.Carrier.Equals(item.Carrier) && x.Service.Equals(item.Service));
            // Only the new entry is flagged Add; entries loaded from the store keep the
            // ChangeOperation they were read with.
            item.ChangeOperation = HandlingChargeSettingChangeOperation.Add;
            settings.Add(item);
            manager.Save(settings);

            //Bind the updated settings to the datagrid
            BindHandlingChargeSettings(manager.Find<HandlingChargeSettingsList>());
        }

        protected void BindHandlingChargeSettings(HandlingChargeSettingsList items)
        {
            //Bind the data
            managementDataGrid.DataSource = items;
            managementDataGrid.DataBind();
        }

        protected void managementDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item ||
                e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string site = e.Item.Cells[0].Text.Trim();
                string carrier = e.Item.Cells[1].Text.Trim();
                string service = e.Item.Cells[2].Text.Trim();
                string levelType = e.Item.Cells[3].Text.Trim();
                var button = e.Item.FindControl("DeleteItem") as Button;
                if (button != null)
                {
                    button.ToolTip = "Delete setting for " + site + " " + carrier + " " + service + " " + levelType;
                }
            }
        }

        protected void managementDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                var manager = new HandlingChargeSettingManager();
                var settings = manager.Find<HandlingChargeSettingsList>();
                // The grid row is matched to a stored entry by the text of columns 0 to 2. That
                // text must equal the stored strings exactly, case included, or the click does
                // nothing.
                var target = settings.FirstOrDefault(x =>
                    x.Site.Equals(e.Item.Cells[0].Text) &&
                    x.Carrier.Equals(e.Item.Cells[1].Text) &&
                    x.Service.Equals(e.Item.Cells[2].Text));
                if (target == null)
                {
                    return;
                }

                // The entry is not removed from the list. It stays in its place flagged Delete,
                // and the whole list is saved with the flag.
                int delPos = settings.FindIndex(x => x == target);
                target.ChangeOperation = HandlingChargeSettingChangeOperation.Delete;
                settings[delPos] = target;
                manager.Save(settings);

                // Rebinding from a fresh Find shows the list as stored after Save, not the
                // in-memory copy.
                BindHandlingChargeSettings(manager.Find<HandlingChargeSettingsList>());
            }
        }

        protected void CarrierList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the site currently picked in SiteList, whereas InitializeForm listed carriers
            // for CurrentSiteName.
            var siteServiceDataSet = dataServices.ListSiteServiceCodesBySiteCarrier(SiteList.SelectedItem.Text, CarrierList.SelectedItem.Text);
            if (siteServiceDataSet != null && siteServiceDataSet.Tables.Count > 0)
            {
                CarrierServiceList.DataSource = siteServiceDataSet.Tables[0];
                CarrierServiceList.DataTextField = "SiteServiceCode";
                CarrierServiceList.DataMember = "SiteServiceCode";
                CarrierServiceList.DataBind();
                // "ALL" is added at index 0 only when a table came back, so it is the first and
                // default choice after each rebind.
                CarrierServiceList.Items.Insert(0, "ALL");
            }
        }
        #endregion

        #region Helper

        protected decimal GetAmount()
        {
            // The culture's percent sign is stripped before parsing. With en-US culture, "12.5%"
            // becomes "12.5" and returns 12.5. NumberStyles.Any also accepts currency symbols,
            // group separators and parentheses for negatives, so "(5)" gives -5. Null, empty or
            // unparsable text returns zero.
            string val = AmountText.Text;
            if (!string.IsNullOrEmpty(val))
            {
                val = val.Replace(NumberFormatInfo.CurrentInfo.PercentSymbol, string.Empty);
                decimal amount;
                var fmt = NumberStyles.Any;
                var culture = System.Globalization.CultureInfo.CurrentCulture;
                if (decimal.TryParse(val, fmt, culture, out amount))
                {
                    return amount;
                }
            } return decimal.Zero;
        }
        #endregion
    }
}

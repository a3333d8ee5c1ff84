/*
 * An ASP.NET Web Forms page that lists, adds, edits and deletes daily carrier pickup schedules for
 * the current site. The grid reads rows through PickupTimesDataSource, which gets the site name
 * and filter text. Selecting a row loads one record into the edit panel. The add, save and delete
 * handlers write through DailyPickupHelper, then clear the panel, point the grid back at the data
 * source, rebind and refresh the site's cached settings. Dropdown contents are built only on the
 * first request and come back from view state on postbacks. Add mode briefly binds the grid to a
 * single placeholder row instead of the data source.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Plugins;
using WeltaZo.Plugins.DailyPickup;
using WeltaZo.Web.Components;


namespace WeltaZo.Web.DailyPickup
{
    /// <summary>
    /// Code-behind for the daily pickup page; the inherited CurrentSiteName scopes every read,
    /// write, ownership check and cache key to one site.
    /// </summary>
    [ViewableForm("Daily Pickup", "DailyPickup/DailyPickupView", true)]
    public class DailyPickupView : BasePage
    {
        /// <summary>
        /// Control fields are matched by ID to the page markup; each weekday has a pickup-time list
        /// and an action list, and the methods below always fill, reset, load and read them as
        /// seven parallel pairs.
        /// </summary>
        protected HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected TextBox filter;
        protected Button filterButton;
        protected GridView PickupTimesGrid;
        protected ObjectDataSource PickupTimesDataSource;
        protected Panel EditPanel;
        protected TextBox TXTSite;
        protected DropDownList DDLCarriers;
        protected DropDownList DDLServices;
        protected DropDownList DDLTimeZone;
        protected DropDownList DDLPickupTimeSunday;
        protected DropDownList DDLOptionsSunday;
        protected DropDownList DDLPickupTimeMonday;
        protected DropDownList DDLOptionsMonday;
        protected DropDownList DDLPickupTimeTuesday;
        protected DropDownList DDLOptionsTuesday;
        protected DropDownList DDLPickupTimeWednesday;
        protected DropDownList DDLOptionsWednesday;
        protected DropDownList DDLPickupTimeThursday;
        protected DropDownList DDLOptionsThursday;
        protected DropDownList DDLPickupTimeFriday;
        protected DropDownList DDLOptionsFriday;
        protected DropDownList DDLPickupTimeSaturday;
        protected DropDownList DDLOptionsSaturday;
        protected DropDownList DDLEnabled;
        protected Button BTNCancelPickupTime;
        protected Button BTNAddPickupTime;
        protected Button BTNDeletePickupTime;
        protected Button BTNDeleteCommand;
        protected Button BTNSaveCommand;
        protected Button BTNSavePickupTime;
        protected Label LBLErrorMessage;

        /// <summary>
        /// Static, so the supported time zone names are fetched once and shared by every request
        /// rather than once per page load.
        /// </summary>
        private static readonly string[] timeZones = TimezoneHelper.GetSupportedTimezones();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled only on the first request; on postbacks their items come back from
            // view state, and refilling them would add duplicate entries.
            if (Page.IsPostBack == false)
            {
                foreach (var time in TimeOfDay.TimeOfDayIncrements(TimeOfDay.TimeInterval.QuarterHour))
                {
                    var item = new ListItem(time, time);
                    // Only the display text changes, so the item's value stays "00:00", which
                    // ClearEditPane and BindToSelected use to select it.
                    if (time.Equals("00:00")) item.Text = "00:00 (no pickup)";
                    DDLPickupTimeSunday.Items.Add(item);
                    DDLPickupTimeMonday.Items.Add(item);
                    DDLPickupTimeTuesday.Items.Add(item);
                    DDLPickupTimeWednesday.Items.Add(item);
                    DDLPickupTimeThursday.Items.Add(item);
                    DDLPickupTimeFriday.Items.Add(item);
                    DDLPickupTimeSaturday.Items.Add(item);
                }

                // Each action item uses the enum name as both text and value, so GetTimeFromPage
                // can parse SelectedValue back and BindToSelected can match by ToString text.
                foreach (var action in Enum.GetNames(typeof(PickupTimeSetting.Action)))
                {
                    DDLOptionsSunday.Items.Add(action);
                    DDLOptionsMonday.Items.Add(action);
                    DDLOptionsTuesday.Items.Add(action);
                    DDLOptionsWednesday.Items.Add(action);
                    DDLOptionsThursday.Items.Add(action);
                    DDLOptionsFriday.Items.Add(action);
                    DDLOptionsSaturday.Items.Add(action);
                }

                DDLTimeZone.DataSource = timeZones;
                DDLTimeZone.DataBind();

                // Carriers must be bound before SetAvailableServiceGroups, which builds the
                // service list from DDLCarriers.SelectedValue.
                DDLCarriers.DataSource = DailyPickupHelper.GetCarrierAbbreviations(CurrentSiteName);
                DDLCarriers.DataBind();

                SetAvailableServiceGroups();
                ClearEditPane();
            }
        }

        /// <summary>
        /// Rebuilds the service list for the selected carrier and appends "All" last, so the list
        /// is never empty even when the carrier has no service types.
        /// </summary>
        private void SetAvailableServiceGroups()
        {
            DDLServices.Items.Clear();

            foreach (var service in CarrierServiceTypeEvaluator.GetCarrierServiceTypes(DDLCarriers.SelectedValue))
            {
                DDLServices.Items.Add(service);
            }
            DDLServices.Items.Add("All");
        }

        /// <summary>
        /// Resets the editor to defaults: weekdays 18:30, Saturday and Sunday 00:00 ("no pickup"),
        /// first action and first enabled option, panel disabled, error hidden and all action
        /// buttons hidden.
        /// </summary>
        private void ClearEditPane()
        {
            // Display placeholder only; GetTimeFromPage takes the site from CurrentSiteName, not
            // from this box.
            TXTSite.Text = "'Site'";
            DDLCarriers.SelectedIndex = 0;
            // Requires Session["SiteTimezone"] to be set, because calling ToString on a missing
            // entry throws NullReferenceException.
            DDLTimeZone.Text = Session["SiteTimezone"].ToString();
            // A disabled select is not posted by the browser, so the server-side selection kept in
            // view state is what GetTimeFromPage later reads.
            DDLTimeZone.Enabled = false;

            AppHelper.SetListSelectionByValue(DDLPickupTimeSunday, "00:00");
            AppHelper.SetListSelectionByValue(DDLPickupTimeMonday, "18:30");
            AppHelper.SetListSelectionByValue(DDLPickupTimeTuesday, "18:30");
            AppHelper.SetListSelectionByValue(DDLPickupTimeWednesday, "18:30");
            AppHelper.SetListSelectionByValue(DDLPickupTimeThursday, "18:30");
            AppHelper.SetListSelectionByValue(DDLPickupTimeFriday, "18:30");
            AppHelper.SetListSelectionByValue(DDLPickupTimeSaturday, "00:00");

            DDLOptionsSunday.SelectedIndex = 0;
            DDLOptionsMonday.SelectedIndex = 0;
            DDLOptionsTuesday.SelectedIndex = 0;
            DDLOptionsWednesday.SelectedIndex = 0;
            DDLOptionsThursday.SelectedIndex = 0;
            DDLOptionsFriday.SelectedIndex = 0;
            DDLOptionsSaturday.SelectedIndex = 0;

            DDLEnabled.SelectedIndex = 0;
            EditPanel.Enabled = false;

            LBLErrorMessage.Style["visibility"] = "hidden";
            LBLErrorMessage.Text = String.Empty;

            SetNoButtons();
            // Runs after the carrier is reset to index 0 so the service list matches the first
            // carrier, not the one previously selected.
            SetAvailableServiceGroups();
        }

        /// <summary>
        /// Binds to whatever DataSource or DataSourceID is currently set; callers clear DataSource
        /// and restore DataSourceID first so the grid reads from the ObjectDataSource again.
        /// </summary>
        private void Bind()
        {
            PickupTimesGrid.DataBind();
        }
        /// <summary>
        /// The record ID comes from the PickupTimeID query-string value, not from the grid row. If
        /// the value is missing, non-numeric, unknown or owned by another site, the panel keeps its
        /// current values.
        /// </summary>
        private void BindToSelected()
        {
            if (PickupTimesGrid.SelectedIndex < 0) return;
            int index;
            if (Int32.TryParse(Request.QueryString.Get("PickupTimeID"), out index))
            {
                PickupTimeSetting pickupTime = GetSitePickupTime(index);
                if (pickupTime == null) return;

                TXTSite.Text = pickupTime.SiteName;
                AppHelper.SetListSelectionByText(DDLCarriers, pickupTime.CarrierAbbreviation);
                // The carrier must be selected and the service list rebuilt before the service is
                // chosen, or the record's service might not be in the list yet.
                SetAvailableServiceGroups();
                AppHelper.SetListSelectionByText(DDLServices, pickupTime.PickupService.ToString());
                AppHelper.SetListSelectionByText(DDLTimeZone, pickupTime.TimeZone);

                AppHelper.SetListSelectionByValue(DDLPickupTimeSunday, pickupTime.SundayPickupTime);
                AppHelper.SetListSelectionByValue(DDLPickupTimeMonday, pickupTime.MondayPickupTime);
                AppHelper.SetListSelectionByValue(DDLPickupTimeTuesday, pickupTime.TuesdayPickupTime);
                AppHelper.SetListSelectionByValue(DDLPickupTimeWednesday, pickupTime.WednesdayPickupTime);
                AppHelper.SetListSelectionByValue(DDLPickupTimeThursday, pickupTime.ThursdayPickupTime);
                AppHelper.SetListSelectionByValue(DDLPickupTimeFriday, pickupTime.FridayPickupTime);
                AppHelper.SetListSelectionByValue(DDLPickupTimeSaturday, pickupTime.SaturdayPickupTime);

                AppHelper.SetListSelectionByText(DDLEnabled, pickupTime.Enabled.ToString());

                AppHelper.SetListSelectionByText(DDLOptionsSunday, pickupTime.SundayAction.ToString());
                AppHelper.SetListSelectionByText(DDLOptionsMonday, pickupTime.MondayAction.ToString());
                AppHelper.SetListSelectionByText(DDLOptionsTuesday, pickupTime.TuesdayAction.ToString());
                AppHelper.SetListSelectionByText(DDLOptionsWednesday, pickupTime.WednesdayAction.ToString());
                AppHelper.SetListSelectionByText(DDLOptionsThursday, pickupTime.ThursdayAction.ToString());
                AppHelper.SetListSelectionByText(DDLOptionsFriday, pickupTime.FridayAction.ToString());
                AppHelper.SetListSelectionByText(DDLOptionsSaturday, pickupTime.SaturdayAction.ToString());
            }
        }

        /// <summary>
        /// Returns the record only if it belongs to the current site, compared case-insensitively
        /// (so "north" matches "NORTH"); otherwise it returns null. Load, save and delete all go
        /// through this check.
        /// </summary>
        private PickupTimeSetting GetSitePickupTime(int id)
        {
            PickupTimeSetting pickupTime = DailyPickupHelper.GetPickupTime(id);
            if (pickupTime == null ||
                !String.Equals(pickupTime.SiteName, CurrentSiteName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return pickupTime;
        }

        /// <summary>
        /// Builds an unsaved setting from the controls with ID left at its default. Unparsable
        /// service values fall back to All, unparsable actions fall back to Undefined, and
        /// Boolean.Parse throws FormatException unless the enabled value is "True" or "False".
        /// </summary>
        private PickupTimeSetting GetTimeFromPage()
        {
            return new PickupTimeSetting
                       {
                           SiteName = CurrentSiteName,
                           CarrierAbbreviation = DDLCarriers.SelectedValue,
                           PickupService =
                               EnumHelper.ParseEnum(DDLServices.SelectedValue, PickupTimeSetting.ServiceGroup.All),
                           TimeZone = DDLTimeZone.SelectedValue,
                           SundayPickupTime = DDLPickupTimeSunday.SelectedValue,
                           MondayPickupTime = DDLPickupTimeMonday.SelectedValue,
                           TuesdayPickupTime = DDLPickupTimeTuesday.SelectedValue,
                           WednesdayPickupTime = DDLPickupTimeWednesday.SelectedValue,
                           ThursdayPickupTime = DDLPickupTimeThursday.SelectedValue,
                           FridayPickupTime = DDLPickupTimeFriday.SelectedValue,
                           SaturdayPickupTime = DDLPickupTimeSaturday.SelectedValue,
                           SundayAction =
                               EnumHelper.ParseEnum(DDLOptionsSunday.SelectedValue, PickupTimeSetting.Action.Undefined),
                           MondayAction =
                               EnumHelper.ParseEnum(DDLOptionsMonday.SelectedValue, PickupTimeSetting.Action.Undefined),
                           TuesdayAction =
                               EnumHelper.ParseEnum(DDLOptionsTuesday.SelectedValue, PickupTimeSetting.Action.Undefined),
                           WednesdayAction =
                               EnumHelper.ParseEnum(DDLOptionsWednesday.SelectedValue, PickupTimeSetting.Action.Undefined),
                           ThursdayAction =
                               EnumHelper.ParseEnum(DDLOptionsThursday.SelectedValue, PickupTimeSetting.Action.Undefined),
                           FridayAction =
                               EnumHelper.ParseEnum(DDLOptionsFriday.SelectedValue, PickupTimeSetting.Action.Undefined),
                           SaturdayAction =
                               EnumHelper.ParseEnum(DDLOptionsSaturday.SelectedValue, PickupTimeSetting.Action.Undefined),
                           Enabled = Boolean.Parse(DDLEnabled.SelectedValue),
                           
                       };
        }

        /// <summary>
        /// Idle mode: the add, cancel, save and delete buttons are all hidden until a row is
        /// selected or add mode starts.
        /// </summary>
        private void SetNoButtons()
        {
            BTNAddPickupTime.Visible = false;
            BTNCancelPickupTime.Visible = false;
            BTNSavePickupTime.Visible = false;
            BTNDeletePickupTime.Visible = false;
        }
        /// <summary>
        /// Edit mode, used for an existing row: cancel, save and delete are shown and add is
        /// hidden.
        /// </summary>
        private void SetEditButtons()
        {
            BTNAddPickupTime.Visible = false;
            BTNCancelPickupTime.Visible = true;
            BTNSavePickupTime.Visible = true;
            BTNDeletePickupTime.Visible = true;
        }
        /// <summary>
        /// Add mode: only add and cancel are shown, because the placeholder row has no stored
        /// record to save over or delete.
        /// </summary>
        private void SetAddButtons()
        {
            BTNAddPickupTime.Visible = true;
            BTNCancelPickupTime.Visible = true;
            BTNSavePickupTime.Visible = false;
            BTNDeletePickupTime.Visible = false;
        }
        protected void PickupTimesGrid_PreRender(object sender, EventArgs e)
        {
            // GridView hides the pager when there is a single page, so this forces the bottom
            // pager row to show whenever it exists.
            var row = PickupTimesGrid.BottomPagerRow;
            if (row != null) row.Visible = true;
        }
        protected void PickupTimesGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads the record before showing edit buttons and enabling the panel; if loading
            // fails, the panel still opens with its previous values.
            BindToSelected();
            SetEditButtons();
            EditPanel.Enabled = true;
        }
        protected void PickupTimesGrid_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {}
        /// <summary>
        /// Starts add mode by clearing the editor and binding the grid to one placeholder row with
        /// ID -1. DataSourceID is cleared so the ObjectDataSource does not replace that row.
        /// </summary>
        protected void AddNewPickupTime_Click(object sender, EventArgs e)
        {
            ClearEditPane();
            PickupTimesGrid.DataSource = new List<PickupTimeSetting> { new PickupTimeSetting
            {
                SiteName = "SITE",
                CarrierAbbreviation = "CARRIER",
                PickupService = PickupTimeSetting.ServiceGroup.UNSPECIFIED,
                TimeZone = "TIME ZONE",
                ID = -1
            }}; 
            PickupTimesGrid.DataSourceID = null;
            PickupTimesGrid.DataBind();
            ((Button)PickupTimesGrid.Rows[0].FindControl("editButton")).Style.Add("visibility", "hidden");
            PickupTimesGrid.SelectedIndex = 0;
            SetAddButtons();
            // Must follow ClearEditPane, which disables the panel and overwrites TXTSite with its
            // placeholder.
            EditPanel.Enabled = true;
            TXTSite.Text = CurrentSiteName;
        }
        /// <summary>
        /// Supplies the select method's parameters so the grid only lists the current site's rows
        /// matching the filter text.
        /// </summary>
        protected void PickupTimesDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters["siteName"] = CurrentSiteName;
            e.InputParameters["filterText"] = filter.Text;
        }
        protected void filterButton_Click(object sender, EventArgs e)
        {
            ClearEditPane();
            // Restores the data source in case add mode replaced it, then resets the selection and
            // returns to page 0 before rebinding.
            PickupTimesGrid.DataSourceID = "PickupTimesDataSource";
            PickupTimesGrid.SelectedIndex = -1;
            PickupTimesGrid.SetPageIndex(0);
            PickupTimesGrid.DataBind();
        }

        protected void DDLCarriers_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetAvailableServiceGroups();
        }
        protected void BTNAddPickupTime_Click(object sender, EventArgs e)
        {
            // Built outside the try, so a parse failure in GetTimeFromPage is not turned into an
            // on-page message.
            PickupTimeSetting pickupTime = GetTimeFromPage();
            try
            {
                DailyPickupHelper.AddPickupTime(pickupTime);
            }
            catch (ArgumentException)
            {
                LBLErrorMessage.Text = "Save failed: Daily Pickup already exists for this site, carrier, and service type.";
                LBLErrorMessage.Style["visibility"] = "visible";
                return;
            }
            catch (Exception)
            {
                LBLErrorMessage.Text = "Failed to save daily pickup. An unexpected error has occurred";
                LBLErrorMessage.Style["visibility"] = "visible";
                return;
            }
            ClearEditPane();
            // DataSource is cleared before DataSourceID is set, because GridView throws when both
            // are set.
            PickupTimesGrid.DataSource = null;
            PickupTimesGrid.DataSourceID = "PickupTimesDataSource";
            PickupTimesGrid.SelectedIndex = -1;
            Bind();
            ResetCache();
        }
        /// <summary>
        /// Leaves add or edit mode without writing anything, so the cache is not refreshed.
        /// </summary>
        protected void BTNCancelPickupTime_Click(object sender, EventArgs e)
        {
            ClearEditPane();
            PickupTimesGrid.DataSource = null;
            PickupTimesGrid.DataSourceID = "PickupTimesDataSource";
            PickupTimesGrid.SelectedIndex = -1;
            Bind();
            
        }
        /// <summary>
        /// Deletes only when the query-string ID parses and belongs to the current site; otherwise
        /// it just resets the view. The cache is refreshed in both cases.
        /// </summary>
        protected void BTNDeleteCommand_Click(object sender, EventArgs e)
        {
            int index;
            if (Int32.TryParse(Request.QueryString.Get("PickupTimeID"), out index) && GetSitePickupTime(index) != null)
            {
                DailyPickupHelper.DeletePickupTime(index);
            }
            ClearEditPane();
            PickupTimesGrid.DataSource = null;
            PickupTimesGrid.DataSourceID = "PickupTimesDataSource";
            PickupTimesGrid.SelectedIndex = -1;
            Bind();
            ResetCache();
        }
        /// <summary>
        /// Updates the record named by the query-string ID only if it belongs to the current site;
        /// if not, nothing is written, but the panel is still cleared and the cache rebuilt.
        /// </summary>
        protected void BTNSaveCommand_Click(object sender, EventArgs e)
        {
            PickupTimeSetting settings = GetTimeFromPage();
            int index;
            if (Int32.TryParse(Request.QueryString.Get("PickupTimeID"), out index) && GetSitePickupTime(index) != null)
            {
                settings.ID = index;
                DailyPickupHelper.UpdatePickupTime(settings);
            }

            ClearEditPane();
            PickupTimesGrid.DataSource = null;
            PickupTimesGrid.DataSourceID = "PickupTimesDataSource";
            Bind();
            PickupTimesGrid.SelectedIndex = -1;
            ResetCache();
        }
        /// <summary>
        /// Removes the site's cached settings and reloads them straight away through LoadSettings,
        /// so the cache is refilled now rather than on the next read.
        /// </summary>
        private void ResetCache()
        {
            CacheManager.Remove<IEnumerable<PickupTimeSetting>>(new CacheKey("DailyPickupSettings", CurrentSiteName));
            CacheManager.Get<IEnumerable<PickupTimeSetting>>(new CacheKey("DailyPickupSettings", CurrentSiteName), LoadSettings);
        }
        /// <summary>
        /// Ignores the key and loads by CurrentSiteName, which is the same site name the key was
        /// built from in ResetCache.
        /// </summary>
        private IEnumerable<PickupTimeSetting> LoadSettings(CacheKey key)
        {
            return DailyPickupHelper.GetAllPickupTimes(CurrentSiteName);
        }
    }
}

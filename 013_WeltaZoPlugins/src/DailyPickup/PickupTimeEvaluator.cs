/*
 * Works from a per-carrier pickup setting. It checks whether a moment is at or past that day's
 * pickup cutoff, looks up a day's action, and finds the next ship date. GetSettingOfService
 * chooses the setting, and the other methods take it and return defaults when it is null.
 * IsPastPickupTime reads the site time zone from the current HTTP session, so it needs a live
 * request with session state.
 */
using WeltaZo.Plugins.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Plugins.DailyPickup {
    public static class PickupTimeEvaluator {
        /// <summary>
        /// Skips conversion when the site zone equals the setting's zone ignoring case, or starts
        /// with it; "Eastern Standard Time" versus "Eastern" counts as a match. A null or empty
        /// site zone, or any other zone, is converted through FacilityTimeHelper.
        /// </summary>
        static DateTime SelectFacilityDate(string siteTimeZone, string settingTimeZone, DateTime date){
            if (!String.IsNullOrEmpty(siteTimeZone)) {
                if (String.Compare(siteTimeZone, settingTimeZone, true) == 0) {
                    return date;
                }
                if (siteTimeZone.StartsWith(settingTimeZone, StringComparison.OrdinalIgnoreCase)) {
                    return date;
                }
            }
            return FacilityTimeHelper.ConvertToFacilityTime(date, settingTimeZone);
        }
        public static bool IsPastPickupTime(PickupTimeSetting setting, DateTime date) {
            if (setting == null) {
                return false;
            }
            // A missing or non-string session value becomes null, which forces conversion.
            var siteTimeZone = System.Web.HttpContext.Current.Session["SiteTimezone"] as string;
            var editedDate = SelectFacilityDate(siteTimeZone, setting.TimeZone, date);

            var pastPickupTime = false;
            if (setting != null) {
                // The weekday comes from the unconverted date, while the time of day comes from
                // the converted one. Each cutoff string is parsed with DateTime.Parse, which
                // throws on unparseable text. Only its time part is compared, and a time equal to
                // the cutoff counts as past.
                switch (date.DayOfWeek) {
                    case DayOfWeek.Sunday:
                        pastPickupTime = editedDate.TimeOfDay >= DateTime.Parse(setting.SundayPickupTime).TimeOfDay;
                        break;
                    case DayOfWeek.Monday:
                        pastPickupTime = editedDate.TimeOfDay >= DateTime.Parse(setting.MondayPickupTime).TimeOfDay;
                        break;
                    case DayOfWeek.Tuesday:
                        pastPickupTime = editedDate.TimeOfDay >= DateTime.Parse(setting.TuesdayPickupTime).TimeOfDay;
                        break;
                    case DayOfWeek.Wednesday:
                        pastPickupTime = editedDate.TimeOfDay >= DateTime.Parse(setting.WednesdayPickupTime).TimeOfDay;
                        break;
                    case DayOfWeek.Thursday:
                        pastPickupTime = editedDate.TimeOfDay >= DateTime.Parse(setting.ThursdayPickupTime).TimeOfDay;
                        break;
                    case DayOfWeek.Friday:
                        pastPickupTime = editedDate.TimeOfDay >= DateTime.Parse(setting.FridayPickupTime).TimeOfDay;
                        break;
                    case DayOfWeek.Saturday:
                        pastPickupTime = editedDate.TimeOfDay >= DateTime.Parse(setting.SaturdayPickupTime).TimeOfDay;
                        break;
                }
            }
            return pastPickupTime;
        }
        public static PickupTimeSetting GetSettingOfService(IEnumerable<PickupTimeSetting> settings, string carrier, PickupTimeSetting.ServiceGroup serviceType) {
            // An exact service-group match wins, and the carrier's All entry is only a fallback.
            // If neither exists, the result is null. A setting with a null CarrierAbbreviation can
            // throw while the list is scanned.
            var setting = settings.FirstOrDefault(x => x.CarrierAbbreviation.Equals(carrier, StringComparison.InvariantCultureIgnoreCase) && x.PickupService == serviceType);
            if (setting == null) {
                setting = settings.FirstOrDefault(x => x.CarrierAbbreviation.Equals(carrier, StringComparison.InvariantCultureIgnoreCase) && x.PickupService == PickupTimeSetting.ServiceGroup.All);
            }
            return setting;
        }
        public static PickupTimeSetting.Action GetAction(PickupTimeSetting setting, DayOfWeek day) {
            if (setting != null) {
                switch (day) {
                    case DayOfWeek.Sunday:
                        return setting.SundayAction;
                    case DayOfWeek.Monday:
                        return setting.MondayAction;
                    case DayOfWeek.Tuesday:
                        return setting.TuesdayAction;
                    case DayOfWeek.Wednesday:
                        return setting.WednesdayAction;
                    case DayOfWeek.Thursday:
                        return setting.ThursdayAction;
                    case DayOfWeek.Friday:
                        return setting.FridayAction;
                    case DayOfWeek.Saturday:
                        return setting.SaturdayAction;
                }
            }
            // A null setting or an unmatched day gives None.
            return PickupTimeSetting.Action.None;
        }
        public static DateTime GetFutureShipDate(PickupTimeSetting setting, DateTime startDate) {
            var shipDate = startDate.Date;
            // Tries at most six midnight-based days, starting the day after startDate, and stops
            // at the first one not past cutoff. A null setting always yields the next day. If all
            // six days are past, the sixth is returned; for example, a Monday start gives Sunday.
            for (int i = 0; i < 6; i++) {//Go through a week's worth of dates.
                shipDate = shipDate.AddDays(1);
                if (!PickupTimeEvaluator.IsPastPickupTime(setting, shipDate)) {
                    break;
                }
            }
            return shipDate;
        }
    }
}

/*
 * Holds one pickup schedule record for a site, carrier and service group. It stores a time zone,
 * one pickup time string per weekday, one action per weekday and an Enabled flag. The class only
 * stores these values and does no parsing or checking of the time strings.
 */
using System;

namespace WeltaZo.Plugins
{
    public class PickupTimeSetting
    {
        public enum Action
        {
            None,
            Warn,
            Future,
            Custom,
            /// <summary>
            /// These are second names for the first four values: Undefined is 0, ShowMsg 1,
            /// ApplyNextDayShipDate 2 and UseCustomPlugin 3. Where two names share a value,
            /// ToString may return either one, so compare by value rather than by name text.
            /// </summary>
            Undefined = None, ShowMsg = Warn, ApplyNextDayShipDate = Future, UseCustomPlugin = Custom
        }

        public enum ServiceGroup
        {
            Ground,
            Air,
            International,
            /// <summary>
            /// All is a member like the others, with value 3.
            /// </summary>
            All
        }

        public Int32 ID { get; set; }
        public String SiteName { get; set; }
        public String CarrierAbbreviation { get; set; }
        public PickupTimeSetting.ServiceGroup PickupService { get; set; }
        public String TimeZone { get; set; }

        public String SundayPickupTime { get; set; }
        public String MondayPickupTime { get; set; }
        public String TuesdayPickupTime { get; set; }
        public String WednesdayPickupTime { get; set; }
        public String ThursdayPickupTime { get; set; }
        public String FridayPickupTime { get; set; }
        public String SaturdayPickupTime { get; set; }

        public PickupTimeSetting.Action SundayAction { get; set; }
        public PickupTimeSetting.Action MondayAction { get; set; }
        public PickupTimeSetting.Action TuesdayAction { get; set; }
        public PickupTimeSetting.Action WednesdayAction { get; set; }
        public PickupTimeSetting.Action ThursdayAction { get; set; }
        public PickupTimeSetting.Action FridayAction { get; set; }
        public PickupTimeSetting.Action SaturdayAction { get; set; }

        public Boolean Enabled { get; set; }
    }
}

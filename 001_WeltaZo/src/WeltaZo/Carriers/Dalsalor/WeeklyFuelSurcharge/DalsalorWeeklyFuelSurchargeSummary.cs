/*
 * Holds one ISO year-week's four surcharge values. Each value stays null until a matching stored
 * row is found, and the updater treats any null as missing data.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dalsalor.WeeklyFuelSurcharge
{
    [DataContract]
    class DalsalorWeeklyFuelSurchargeSummary
    {
        public string Week { get; set; }

        public double? AirLimitedQuantity { get; set; } // domestic 2DA

        public double? GroundLimitedQuantity { get; set; } // domestic GND

        public double? GroundInternational { get; set; } // international GND

        public double? AirInternational { get; set; } // international XPD
    }
}

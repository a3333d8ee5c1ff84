/*
 * Root of the carrier's fuel surcharge JSON, deserialized into the list under the
 * FuelSurchargePercent key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dalsalor.WeeklyFuelSurcharge
{
    [DataContract]
    class DalsalorWeeklyFuelSurcharges
    {
        [DataMember(Name = "FuelSurchargePercent")]
        public List<FuelSurchargePercent> FuelSurchargePercent { get; set; }
    }
}

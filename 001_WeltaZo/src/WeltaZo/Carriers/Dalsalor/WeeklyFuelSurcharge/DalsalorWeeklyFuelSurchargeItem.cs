/*
 * One stored surcharge row, as read back from the database and written by the updater, with its
 * category, amount and effective date.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dalsalor.WeeklyFuelSurcharge
{
    [DataContract]
    class DalsalorWeeklyFuelSurchargeItem
    {
        public string Category { get; set; }

        public double Amount { get; set; }

        public DateTime DateTime { get; set; }

        public string LastModifiedID { get; set; }

    }

}

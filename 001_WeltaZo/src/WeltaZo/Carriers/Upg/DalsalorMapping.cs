using System;
using System.Collections.Generic;

namespace WeltaZo.Carriers.Upg
{
    internal sealed class DalsalorMapping
    {
        /// <summary>
        /// Maps DALSALOR surcharge codes to the accessory names they cover. Lookup ignores case, so
        /// "cod" finds "COD". Add throws on a duplicate key, including keys that differ only by
        /// case.
        /// </summary>
        public static Dictionary<string, string[]> CreateSurchargeMap()
        {
            Dictionary<string, string[]> result = new Dictionary<string, string[]>(StringComparer.InvariantCultureIgnoreCase);
            result.Add("2", new string[]{ "Fuel Surcharge" });
            // One code can cover several names, for example both inside delivery and inside
            // pickup.
            result.Add("INSD_PU_DEL", new string[] { "Inside Delivery", "Inside Pickup" });
            result.Add("HOL_WE_PU_DEL", new string[] { "Holiday Delivery", "Weekend Delivery", "Holiday Pickup", "Weekend Pickup" });
            result.Add("LIM_ACC_PU_DEL", new string[] { "Limited Access Delivery", "Limited Access Pickup" });
            result.Add("LIFTGATE", new string[] { "Liftgate Service Delivery", "Liftgate Service Pickup" });
            result.Add("RESI_PU_DEL", new string[] { "Residential Delivery" });
            result.Add("EXC_LEN", new string[] { "Extreme Length" });
            result.Add("SORTSEG", new string[] { "Sorting and Segregating Pieces" });
            result.Add("FREEZE_PROT", new string[] { "Freezable Protection" });
            result.Add("COD", new string[] { "Collect On Delivery" });
            result.Add("HAZMAT", new string[] { HazmatDescriptions.DryIce });
            return result;
        }
    }
}

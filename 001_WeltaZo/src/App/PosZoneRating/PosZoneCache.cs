/*
 * Holds a fixed table of destination postal codes that carry a preset zone, built by the
 * constructor for each instance. Lookups depend only on an exact match of the destination postal
 * code.
 */
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using RatingLookups;
using Bx;
using System.Collections.Generic;
using CarrierIntegration = WeltaZo.Integration;
using Fz;


namespace App.PosZoneRating
{
    /// <summary>
    /// An helper class responsible for obtaining zones for POS
    /// </summary>
    internal class PosZoneCache
    {
        /// <summary>
        /// Maps a full destination postal code string to its zone; every entry shown maps to zone
        /// 9.
        /// </summary>
        private Dictionary<string, int> specialZones;

        public PosZoneCache()
        {
            Initialize();
        }

        public bool Contains(CarrierServiceInfo info, string originPostalCode, string destinationPostalCode)
        {            
            return specialZones.ContainsKey(destinationPostalCode);
        }

        /// <summary>
        /// Returns 0 when the code is not in the table, so callers check Contains first to tell a
        /// miss from a real zone.
        /// </summary>
        public int GetZone(CarrierServiceInfo info, string originPostalCode, string destinationPostalCode)
        {
            if (Contains(info, originPostalCode, destinationPostalCode))
            { 
                return specialZones[destinationPostalCode];
            }

            return 0;
        }

        private void Initialize()
        {
            // Skips rebuilding when the table is already filled, since Add would throw on a
            // duplicate key.
            if (specialZones != null && specialZones.Count > 0)
            {
                return;
            }

            specialZones = new Dictionary<string, int>();
            specialZones.Add("96939", 9);
            specialZones.Add("96940", 9);
            specialZones.Add("96941", 9);
            specialZones.Add("96942", 9);
            specialZones.Add("96943", 9);
            specialZones.Add("96944", 9);
            specialZones.Add("96960", 9);
            specialZones.Add("96970", 9);
        }
    }
}

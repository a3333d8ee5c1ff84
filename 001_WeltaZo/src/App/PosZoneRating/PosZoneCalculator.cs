/*
 * Assigns a zone from the origin and destination postal codes. Destinations outside US
 * jurisdiction go to the inherited database lookup. For US jurisdiction, listed special services
 * get zone 0, destination codes found in PosZoneCache get their preset zone, and all others are
 * read from the embedded matrix through ZoneMatrixLookup. Every failure, including postal codes
 * the matrix rejects, is rethrown as a service-not-available-to-destination exception.
 */
using Bx;
using WeltaZo.Integration.DataObjects.Rating;
using RatingLookups;
using App.ZoneRating;
using System;
using Fz;
using App.Shipping.Support;

namespace App.PosZoneRating
{
    /// <summary>
    /// Extends BaseZoneCalculator, reusing its fields and its QueryZoneId-based GetZone for
    /// destinations outside US jurisdiction.
    /// </summary>
    internal class PosZoneCalculator : BaseZoneCalculator
    {
        /// <summary>
        /// Created for each calculator instance, so the special postal code table is rebuilt for
        /// each one.
        /// </summary>
        protected readonly PosZoneCache ZoneCache = new PosZoneCache();

        public PosZoneCalculator(CarrierServiceInfo info, OriginAddress origin, string shipToCountry, CountryIsoType countryIsoType, string shipToZip)
             : base(info, origin, shipToCountry, countryIsoType, shipToZip)
        { }

        public override Zone GetZone(DateTime? shipDate)
        {
            try
            {
                // The resolved destination CountryName decides the path; this is the same
                // IsUsJurisdiction test that BaseZoneCalculator.NormalizeZip uses for padding.
                if (!CountryLookup.IsUsJurisdiction(DestinationCountry.CountryName))
                {
                    return base.GetZone(shipDate);
                }


                return new Zone
                {
                    ZoneNumber = GetPosZone()
                };
            }
            catch (Exception e)
            {
                // The original exception is passed along, so a message such as an invalid zip code
                // from the matrix is not lost.
                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, CarrierService.ServiceCode, e);
            }
        }

        /// <summary>
        /// The order matters. The special-service check comes first, so those services get 0 even
        /// for a postal code in the cache, and cached zones override matrix values. The matrix
        /// takes the origin row for the first three digits of Origin.IA; for destination prefix p
        /// it reads the hex character at index 2p+1, so prefix 100 reads index 201.
        /// </summary>
        protected int GetPosZone()
        {
            if (IsSpecialPosService)
            {
                // PosteM-X PosteM-XP PosteM PosteM Flow Courier And Ad-Hoc (EMS)                
                return 0;// EMS services do not have domestic (same country) calculation
            }

            if (ZoneCache.Contains(CarrierService, Origin.IA, ShipToZip))
            {
                // Zone is calculated from the Pos special ZIP matrix
                return ZoneCache.GetZone(CarrierService, Origin.IA, ShipToZip);
            }

            // PosteM-X PosteM-XP PosteM PosteM Flow Courier And Ad-Hoc Priority
            return ZoneMatrixLookup.GetMatrixZone(Origin.IA, ShipToZip);
        }

        /// <summary>
        /// True when the service code equals one of the listed codes, ignoring case, so "pos1l"
        /// matches "POS1L".
        /// </summary>
        protected bool IsSpecialPosService
        {
            get
            {
                if (string.Compare(CarrierService.ServiceCode, "POS1L", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS1LE", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2B", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2BCP", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2BL", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2BLA", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2BLACP", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2BLAR", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2BLDCP", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2BLR", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2BR", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2BSC", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2L", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2LCP", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2LFC", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2LFCP", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2LFR", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2PFC", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2PFCP", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2PFR", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POS2LR", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSEMAF", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSEMAFR", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSEMALF", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSEMALFCP", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSEMALFR", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSEMFRCP", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSEMPFC", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSEMPFCP", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSEMPFR", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSLM", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSMM", true) == 0) { return true; }
                if (string.Compare(CarrierService.ServiceCode, "POSPSLW", true) == 0) { return true; }
                // Any code not listed falls through to the cache and matrix lookups.
                return false;
            }
        }
    }
}

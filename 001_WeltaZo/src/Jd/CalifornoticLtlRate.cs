/*
 * Zone calculators built on App.ZoneRating.BaseZoneCalculator, each supplying a zone number in its
 * own way. Jc looks up an origin and destination ZIP pair in the Zones_Cal tables and picks the
 * zone column from the service code. Jo reads rstRouteGso and also gives transit days. Jk and Jm
 * always give zone 0 without touching the database.
 */
using WeltaZo.Integration.DataObjects.Rating;
using Fz;
using System;
using System.Data;
using RatingLookups;
using WeltaZo.Integration.Resources;

namespace Jd
{
    /// <summary>
    /// Zone calculator whose zone comes from Jh; a lane with no usable route maps to zone 99.
    /// </summary>
    internal class Jc : App.ZoneRating.BaseZoneCalculator
    {
        public Jc(CarrierServiceInfo info, OriginAddress origin, string shipToCountry, CountryIsoType countryIsoType, string shipToZip)
            : base(info, origin, shipToCountry, countryIsoType, shipToZip)
        {
        }

        /// <summary>
        /// Returns the route's Nm, or 99 when Jh returns null: no matching row, an unhandled
        /// service code, or zero transit days.
        /// </summary>
        protected override int QueryZoneId(CarrierServiceInfo info, OriginAddress origin, Country shipToCountry, string shipToZip,
            DateTime? shipDate)
        {
            var route = Jh(info, origin, shipToCountry, shipToZip);
            return route == null ? 99 : route.Nm;
        }

        public CarrierServiceInfo Jf
        {
            get { return CarrierService; }
        }

        /// <summary>
        /// Runs the lookup with the service, origin, country and ZIP held by the base calculator
        /// from construction.
        /// </summary>
        public virtual MK.ZoneLookupResult Jh()
        {
            return Jh(CarrierService, Origin, DestinationCountry, ShipToZip);
        }

        /// <summary>
        /// Only the first matching row is read, and only origins flagged IsPickup = 1 can match.
        /// Service codes are compared case-insensitively. CAL1A and CAL1AL use GoldZone, and CAL1,
        /// CAL1L and CAL1H use SunZone, both with SunGoldTransitDays. CALG uses CalZone with
        /// CalTransitDays. Any other code returns null. For example, "cal1" with SunZone 3 and
        /// SunGoldTransitDays 1 gives Nm 3 and Np 1.
        /// </summary>
        public virtual MK.ZoneLookupResult Jh(CarrierServiceInfo info, OriginAddress origin, Country shipToCountry, string shipToZip)
        {
            const string cmdText = @"
                            select 
	                            d.SortCode,
                                d.SunZone,
                                d.GoldZone,
                                d.CalZone,
                                d.SatDelivery,
                                d.SunGoldTransitDays,
                                d.CalTransitDays
                            from 
	                            Zones_Cal_Destination d
	                            inner join Zones_Cal_Origin o on o.SortCode = d.OriginSortCode and o.IsPickup = 1
                            where 
	                            o.ZipCode = @originZip and 
	                            d.zipCode = @destinationZip
                            ";

            // Both ZIPs are cut to five characters so ZIP+4 values match the five-digit keys in
            // the tables.
            var parameters = new WeltaZo.Data.StatementParameters()
                .Add("@originZip", NormalizeZip(origin.IA))
                .Add("@destinationZip", NormalizeZip(shipToZip));

            using (var data = new Bx.DatabaseClient(DataSources.WeltaZo))
            using (var r = data.ExecuteReader(cmdText, parameters))
                if (r.Read())
                {
                    if (info.ServiceCode.Equals("CAL1A", StringComparison.InvariantCultureIgnoreCase)
                        || info.ServiceCode.Equals("CAL1AL", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Zero transit days returns null, so the lane counts as unserved and
                        // QueryZoneId gives 99.
                        if (Convert.ToInt32(r["SunGoldTransitDays"]) == 0)
                        {
                            return null;
                        }
                        // origin.IA and shipToZip are stored as passed, not in their
                        // five-character normalized form.
                        return new MK.ZoneLookupResult {Jf = info, GD = origin.IA, Nj = shipToZip, Nm = Convert.ToInt32(r["GoldZone"]), Np = Convert.ToInt32(r["SunGoldTransitDays"]), Ns = r["SortCode"].ToString(), Nv = Convert.ToBoolean(r["SatDelivery"])};
                    }

                    if (info.ServiceCode.Equals("CAL1", StringComparison.InvariantCultureIgnoreCase)
                        || info.ServiceCode.Equals("CAL1L", StringComparison.InvariantCultureIgnoreCase)
                        || info.ServiceCode.Equals("CAL1H", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (Convert.ToInt32(r["SunGoldTransitDays"]) == 0)
                        {
                            return null;
                        }
                        return new MK.ZoneLookupResult { Jf = info, GD = origin.IA, Nj = shipToZip, Nm = Convert.ToInt32(r["SunZone"]), Np = Convert.ToInt32(r["SunGoldTransitDays"]), Ns = r["SortCode"].ToString(), Nv = Convert.ToBoolean(r["SatDelivery"])};
                    }

                    if (info.ServiceCode.Equals("CALG", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (Convert.ToInt32(r["CalTransitDays"]) == 0)
                        {
                            return null;
                        }
                        return new MK.ZoneLookupResult { Jf = info, GD = origin.IA, Nj = shipToZip, Nm = Convert.ToInt32(r["CalZone"]), Np = Convert.ToInt32(r["CalTransitDays"]), Ns = r["SortCode"].ToString(), Nv = Convert.ToBoolean(r["SatDelivery"])};
                    }

                }

            return null;
        }

        /// <summary>
        /// "90210-1234" becomes "90210", "123" stays "123", and null or empty becomes "00000".
        /// </summary>
        private static string NormalizeZip(string zipcode)
        {
            if (!string.IsNullOrEmpty(zipcode))
            {
                if (zipcode.Length > 5)
                {
                    return zipcode.Substring(0, 5);
                }

                return zipcode;
            }

            return "00000";
        }
    }

    /// <summary>
    /// Placeholder calculator built with null service and origin, empty country and ZIP, and
    /// country type 0.
    /// </summary>
    internal class Jk : App.ZoneRating.BaseZoneCalculator
    {

        public Jk()
            : base(null, null, string.Empty, 0, string.Empty)
        {
        }


        /// <summary>
        /// Skips the base zone logic entirely and always returns zone 0, whatever the ship date.
        /// </summary>
        public override Zone GetZone(DateTime? shipDate)
        {
            return new Zone { ZoneNumber = 0 };
        }
    }


    internal class Jm : App.ZoneRating.BaseZoneCalculator
    {
        public Jm(CarrierServiceInfo info, OriginAddress origin, string shipToCountry, CountryIsoType countryIsoType, string shipToZip)
            : base(info, origin, shipToCountry, countryIsoType, shipToZip)
        {
        }

        /// <summary>
        /// Always zone 0, with no database lookup.
        /// </summary>
        protected override int QueryZoneId(CarrierServiceInfo info, OriginAddress origin, Country shipToCountry, string shipToZip,
            DateTime? shipDate)
        {
            return 0;
        }
    }

    /// <summary>
    /// Gso Ground Service
    /// </summary>
    internal class Jo : App.ZoneRating.BaseZoneCalculator
    {
        public Jo(CarrierServiceInfo info, OriginAddress origin, string shipToCountry, CountryIsoType countryIsoType, string shipToZip)
            : base(info, origin, shipToCountry, countryIsoType, shipToZip)
        {
        }

        /// <summary>
        /// The second select adds a constant fallback row with Zone 0 and pos 2. Ordering by pos
        /// puts a real route row first when one exists, otherwise the fallback. Only pos is
        /// ordered, so when several route rows match, which one is read is not determined.
        /// </summary>
        protected override int QueryZoneId(CarrierServiceInfo info, OriginAddress origin, Country shipToCountry, string shipToZip,
            DateTime? shipDate)
        {

            const string cmdText = @"
select 
	Zone,
	1 pos  
from 
	rstRouteGso 
where 
	OriginZip = left(@originZip,5) and 
	DeliveryZip = left(@shipToZip,5) 
union 
	select 
		0 as Zone,
		2 as pos 
order by pos;
";
            var parameters = new WeltaZo.Data.StatementParameters().Add("@originZip", origin.IA).Add("@shipToZip", shipToZip);

            using (var data = new Bx.DatabaseClient(DataSources.WeltaZo))
            using (var r = data.ExecuteReader(cmdText, parameters))
                if (r.Read())
                    return r.GetInt32(0);

            // Reached only when the reader returns no row at all.
            return 0;
        }


        /// <summary>
        /// Returns the transit time in days for the lane.
        /// </summary>
        /// <returns></returns>
        public int Jp()
        {
            const string cmdText = @"select Transit from rstRouteGso where 	OriginZip = left(@originZip,5) and 	DeliveryZip = left(@destinationZip,5)";

            var parameters = new WeltaZo.Data.StatementParameters()
                .Add("@originZip", Origin.IA)
                .Add("@destinationZip", ShipToZip);

            using (var data = new Bx.DatabaseClient(DataSources.WeltaZo))
            {
                var result = data.ExecuteScalar(cmdText, parameters);
                return Bx.DatabaseClient.IsNull(result) ? 0 : (int)result;
            }
        }
    }
}

using WeltaZo.Integration.DataObjects.Rating;
using Fz;
using System;
using System.Data;

namespace Jd
{
    internal class Jc : KU
    {
        public Jc(IC info, In origin, string shipToCountry, CountryIsoType countryIsoType, string shipToZip)
            : base(info, origin, shipToCountry, countryIsoType, shipToZip)
        {
        }

        /// <summary>
        /// Zone for the lane. When no route is found, it returns 99 instead of failing.
        /// </summary>
        protected override int Jg(IC info, In origin, Country shipToCountry, string shipToZip,
            DateTime? shipDate)
        {
            var route = Jh(info, origin, shipToCountry, shipToZip);
            return route == null ? 99 : route.Nm;
        }

        public IC Jf
        {
            get { return ki; }
        }

        /// <summary>
        /// Route for the origin, country and ZIP this instance was built with.
        /// </summary>
        public virtual MK.MX Jh()
        {
            return Jh(ki, KV, KW, KX);
        }

        /// <summary>
        /// Looks up the sort code, zones, transit days and Saturday delivery for a pickup origin
        /// ZIP and destination ZIP. Only the first row read is used.
        /// </summary>
        public virtual MK.MX Jh(IC info, In origin, Country shipToCountry, string shipToZip)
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

            var parameters = new Bx.CO()
                .bi("@originZip", NormalizeZip(origin.IA))
                .bi("@destinationZip", NormalizeZip(shipToZip));

            using (var data = new Bx.DI(DataSources.WeltaZo))
            using (var r = data.Cn(cmdText, parameters))
                if (r.Read())
                {
                    // The CAL1A and CAL1AL services use GoldZone. A SunGoldTransitDays value of 0
                    // means the lane is not served, so the method returns null.
                    if (info.kq.Equals("CAL1A", StringComparison.InvariantCultureIgnoreCase)
                        || info.kq.Equals("CAL1AL", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (Convert.ToInt32(r["SunGoldTransitDays"]) == 0)
                        {
                            return null;
                        }
                        return new MK.MX {Jf = info, GD = origin.IA, Nj = shipToZip, Nm = Convert.ToInt32(r["GoldZone"]), Np = Convert.ToInt32(r["SunGoldTransitDays"]), Ns = r["SortCode"].ToString(), Nv = Convert.ToBoolean(r["SatDelivery"])};
                    }

                    // The CAL1, CAL1L and CAL1H services use SunZone with the same transit-day
                    // test.
                    if (info.kq.Equals("CAL1", StringComparison.InvariantCultureIgnoreCase)
                        || info.kq.Equals("CAL1L", StringComparison.InvariantCultureIgnoreCase)
                        || info.kq.Equals("CAL1H", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (Convert.ToInt32(r["SunGoldTransitDays"]) == 0)
                        {
                            return null;
                        }
                        return new MK.MX { Jf = info, GD = origin.IA, Nj = shipToZip, Nm = Convert.ToInt32(r["SunZone"]), Np = Convert.ToInt32(r["SunGoldTransitDays"]), Ns = r["SortCode"].ToString(), Nv = Convert.ToBoolean(r["SatDelivery"])};
                    }

                    // The CALG service uses CalZone and CalTransitDays.
                    if (info.kq.Equals("CALG", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (Convert.ToInt32(r["CalTransitDays"]) == 0)
                        {
                            return null;
                        }
                        return new MK.MX { Jf = info, GD = origin.IA, Nj = shipToZip, Nm = Convert.ToInt32(r["CalZone"]), Np = Convert.ToInt32(r["CalTransitDays"]), Ns = r["SortCode"].ToString(), Nv = Convert.ToBoolean(r["SatDelivery"])};
                    }

                }

            // Also reached when no row matched or the service code fits none of the branches
            // above.
            return null;
        }

        /// <summary>
        /// Keeps the first five characters, so "12345-6789" becomes "12345". A null or empty ZIP
        /// becomes "00000".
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
    /// Placeholder zone provider built with no service or addresses. Its zone is always 0.
    /// </summary>
    internal class Jk : KU
    {

        public Jk()
            : base(null, null, string.Empty, 0, string.Empty)
        {
        }


        public override Zone HO(DateTime? shipDate)
        {
            return new Zone { ZoneNumber = 0 };
        }
    }


    internal class Jm : KU
    {
        public Jm(IC info, In origin, string shipToCountry, CountryIsoType countryIsoType, string shipToZip)
            : base(info, origin, shipToCountry, countryIsoType, shipToZip)
        {
        }

        /// <summary>
        /// This carrier has no zoning; the zone is always 0.
        /// </summary>
        protected override int Jg(IC info, In origin, Country shipToCountry, string shipToZip,
            DateTime? shipDate)
        {
            return 0;
        }
    }

    /// <summary>
    /// Gso Ground Service
    /// </summary>
    internal class Jo : KU
    {
        public Jo(IC info, In origin, string shipToCountry, CountryIsoType countryIsoType, string shipToZip)
            : base(info, origin, shipToCountry, countryIsoType, shipToZip)
        {
        }

        protected override int Jg(IC info, In origin, Country shipToCountry, string shipToZip,
            DateTime? shipDate)
        {

            // The unioned constant row (zone 0, pos 2) sorts after any real route, so a read
            // always succeeds and an unknown lane gives zone 0. Both ZIPs are cut to five
            // characters in SQL.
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
            var parameters = new Bx.CO().bi("@originZip", origin.IA).bi("@shipToZip", shipToZip);

            using (var data = new Bx.DI(DataSources.WeltaZo))
            using (var r = data.Cn(cmdText, parameters))
                if (r.Read())
                    return r.GetInt32(0);

            return 0;
        }


        /// <summary>
        /// Returns the transit time in days for the lane.
        /// </summary>
        /// <returns></returns>
        public int Jp()
        {
            // Transit days for the lane built into this instance.
            const string cmdText = @"select Transit from rstRouteGso where 	OriginZip = left(@originZip,5) and 	DeliveryZip = left(@destinationZip,5)";

            var parameters = new Bx.CO()
                .bi("@originZip", KV.IA)
                .bi("@destinationZip", KX);

            using (var data = new Bx.DI(DataSources.WeltaZo))
            {
                var result = data.Cm(cmdText, parameters);
                // Returns 0 when no row matched.
                return Bx.DI.Co(result) ? 0 : (int)result;
            }
        }
    }
}

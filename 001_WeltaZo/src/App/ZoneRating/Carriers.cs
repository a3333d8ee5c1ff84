/*
 * Resolves a shipping zone for a carrier service through several subclasses of BaseZoneCalculator,
 * each using its own source: stored procedures, inline SQL over the rst tables, wrapped
 * PosZoneCalculator or PosCanadaZone instances, or hard-coded three-character ZIP prefix tables.
 * Some classes override only QueryZoneId and leave GetZone to the base class. Others override
 * GetZone and call base.GetZone, a wrapped calculator, or their own query. Every database step
 * opens a new DatabaseClient on DataSources.WeltaZo inside a using block and disposes it before
 * returning. Failures are raised as exceptions built by ShipmentHelpers.CreateException, with
 * NotFound or CarrierServiceNotAvailableToDestination as the key.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using App.PosZoneRating;
using Bx;
using RatingLookups;
using Fz;
using App.Shipping.Support;
using WeltaZo.Data;


namespace App.ZoneRating
{
    /// <summary>
    /// Looks up the LSO zone by origin and destination ZIP through pelreto_SelectLsoZone, with extra
    /// rules for the LSOM and LSOEC services.
    /// </summary>
    internal class LsoZoneResolver : BaseZoneCalculator
    {
        public LsoZoneResolver(CarrierServiceInfo info,
                               OriginAddress origin,
                               string shipToCountry,
                               CountryIsoType countryIsoType,
                               string shipToZip)
            : base(info,
                   origin,
                   shipToCountry,
                   countryIsoType,
                   shipToZip)
        {
        }

        /// <summary>
        /// Returns the zone as an int in one of three ways. LSOM to MX short-circuits to 0, a
        /// missing row throws, and LSOEC accepts only rows flagged EC. In every other case it
        /// returns the Nm value that LookupZone filled from the Zone column.
        /// </summary>
        protected override int QueryZoneId(CarrierServiceInfo info,
                                            OriginAddress origin,
                                            Country shipToCountry,
                                            string shipToZip,
                                            DateTime? shipDate)
        {
            // Both comparisons are exact and case-sensitive, so a service code of "lsom" or a
            // country of "mx" falls through to the database lookup. On a match, zone 0 is returned
            // without opening any connection.
            if (
                info.ServiceCode == "LSOM"
                && shipToCountry.IsoAlpha2 == "MX"
                )
            {
                return 0;
            }

            MK.ZoneLookupResult
                zone = LookupZone(info,
                                  origin,
                                  shipToCountry,
                                  shipToZip);

            // Null means pelreto_SelectLsoZone returned no row at all. A row with an empty Zone
            // column has already thrown inside LookupZone, so both cases end as NotFound "Zone",
            // just from different places.
            if (zone == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound,
                                          "Zone");
            }

            // LookupZone sets NB to "EC" only when the EC column reads YES and to an empty string
            // otherwise. For example, EC = "no" gives NB = "", and an LSOEC request then throws
            // even though a zone was found. The comparison ignores case.
            if (
                info.ServiceCode == "LSOEC"
                && string.Compare(zone.NB, "EC", true) != 0
                )
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound,
                                          "Zone");
            }

            return zone.Nm;
        }

        /// <summary>
        /// Read-only view of the CarrierService the instance was built with. It lets callers see
        /// which service the lookups run for.
        /// </summary>
        public CarrierServiceInfo Service
        {
            get
            {
                return CarrierService;
            }
        }

        /// <summary>
        /// Convenience overload that feeds the instance's own constructor state into the
        /// four-argument LookupZone. It is virtual, so a subclass can replace either overload on
        /// its own.
        /// </summary>
        public virtual MK.ZoneLookupResult LookupZone()
        {
            return LookupZone(CarrierService,
                              Origin,
                              DestinationCountry,
                              ShipToZip);
        }

        /// <summary>
        /// Runs pelreto_SelectLsoZone and maps only the first result row into an
        /// MK.ZoneLookupResult; any further rows are ignored. It returns null when there is no row,
        /// which lets callers tell "no row" apart from "row without zone" (the latter throws here).
        /// </summary>
        public virtual MK.ZoneLookupResult LookupZone(CarrierServiceInfo info,
                                                      OriginAddress origin,
                                                      Country shipToCountry,
                                                      string shipToZip)
        {
            StatementParameters
                parameters = new StatementParameters();

            // Both ZIP values pass through ShipmentHelpers.fd before binding. The returned result,
            // however, stores the unprocessed origin.IA and shipToZip in GD and Nj.
            parameters.Add("@originZip",
                          ShipmentHelpers.fd(origin.IA));
            parameters.Add("@destinationZip",
                          ShipmentHelpers.fd(shipToZip));
            // The configuration flag is sent as the integer 1 or 0 rather than as a bool.
            parameters.Add("@allowThreeDigitMatch",
                          AllowThreeDigitMatch ? 1 : 0);

            using (DatabaseClient
                   dataManager = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = dataManager.ExecuteReaderProcedure("pelreto_SelectLsoZone",
                                                           parameters))
                {
                    // An empty result yields null instead of an exception; QueryZoneId converts
                    // that null into NotFound.
                    if (!reader.Read())
                    {
                        return null;
                    }

                    // DBNull.ToString() returns an empty string, so a NULL Zone column and an
                    // empty one both throw NotFound "Zone" here.
                    if (string.IsNullOrEmpty(reader["Zone"].ToString()))
                    {
                        throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound,
                                                  "Zone");
                    }

                    // Zone and GroundTransit go through ShipmentHelpers.fr with 0 and 2 as second
                    // arguments. SaturdayAllowed and EarlyAllowed become true for any value except
                    // "NO" in any case, so NULL or blank columns count as true. EC becomes "EC"
                    // only for "YES" in any case.
                    return new MK.ZoneLookupResult
                    {
                        Jf = info,
                        GD = origin.IA,
                        Nj = shipToZip,
                        Nm = ShipmentHelpers.fr(reader["Zone"],
                                                 0),
                        Ns = reader["SortCode"].ToString(),
                        Np = ShipmentHelpers.fr(reader["GroundTransit"],
                                                 2),
                        Nv = !reader["SaturdayAllowed"].ToString().Equals("NO",
                                                                          StringComparison.OrdinalIgnoreCase),
                        Ny = !reader["EarlyAllowed"].ToString().Equals("NO",
                                                                       StringComparison.OrdinalIgnoreCase),
                        NB = reader["EC"].ToString().Equals("YES",
                                                            StringComparison.OrdinalIgnoreCase) ? "EC" : string.Empty
                    };
                }
            }
        }

        /// <summary>
        /// Re-read from AppSettings on every access, so a configuration change takes effect on the
        /// next lookup. A missing or empty LsoAllowThreeDigitZoneMatch gives false. Other text goes
        /// through Convert.ToBoolean, which accepts only true or false in any case; a value such as
        /// "1" throws FormatException.
        /// </summary>
        private static bool AllowThreeDigitMatch
        {
            get
            {
                string
                    allowThreeDigitStringSelectValue = ConfigurationManager.AppSettings["LsoAllowThreeDigitZoneMatch"];

                return
                    !string.IsNullOrEmpty(allowThreeDigitStringSelectValue)
                    && Convert.ToBoolean(allowThreeDigitStringSelectValue);
            }
        }
    }

    /// <summary>
    /// Does not compute a zone. It confirms that both endpoints appear in rstRoutePmd and then
    /// reports zone 0; otherwise it throws NotFound "Zone".
    /// </summary>
    internal class RoutePairValidator : BaseZoneCalculator
    {
        public RoutePairValidator(CarrierServiceInfo info,
                                  OriginAddress origin,
                                  string shipToCountry,
                                  CountryIsoType countryIsoType,
                                  string shipToZip)
            : base(info,
                   origin,
                   shipToCountry,
                   countryIsoType,
                   shipToZip)
        {
        }

        protected override int QueryZoneId(CarrierServiceInfo info,
                                            OriginAddress origin,
                                            Country shipToCountry,
                                            string shipToZip,
                                            DateTime? shipDate)
        {
            // Returns a single 1 or 0. Each value is truncated to its first five characters in
            // SQL, so "12345-6789" is checked as "12345". Only the destination check also requires
            // a row for the service's ServiceTypeCode; the origin may appear under any service
            // type.
            const string
                sql = @"if exists(select 1 from rstRoutePmd where ZipCode = left(@originZip,5)) and exists(select 1 from rstRoutePmd where ServiceTypeCode = @stc and ZipCode = left(@shipToZip,5)) begin select 1 end else begin select 0 end";

            StatementParameters
                parameters = new StatementParameters();

            // Values are bound raw; the five-character truncation happens inside the SQL through
            // left(..., 5).
            parameters.Add("@originZip",
                          origin.IA);
            parameters.Add("@stc",
                          info.ServiceTypeCode);
            parameters.Add("@shipToZip",
                          shipToZip);

            using (DatabaseClient
                   dataManager = new DatabaseClient(DataSources.WeltaZo))
            {
                object result = dataManager.ExecuteScalar(sql,
                                             parameters);

                // A null result or 0 means at least one endpoint is missing from rstRoutePmd,
                // which is reported as a missing zone.
                if (DatabaseClient.IsNull(result) || (int)result == 0)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound,
                                              "Zone");
                }

                // The route check passed; the zone number is always 0 for this class.
                return 0;
            }
        }
    }

    /// <summary>
    /// Ignores the caller's service for zoning and answers every GetZone call with a
    /// PosZoneCalculator built for a fixed POS2 Priority Mail service. The original service info
    /// still reaches the base constructor.
    /// </summary>
    internal class PosDelegatingZoneRate : BaseZoneCalculator
    {
        /// <summary>
        /// Created once in the constructor and never replaced. Only the destination, origin and ZIP
        /// come from the caller; the service is the fixed record below.
        /// </summary>
        protected readonly BaseZoneCalculator WrappedRate;

        public PosDelegatingZoneRate(CarrierServiceInfo info,
                                     OriginAddress origin,
                                     string shipToCountry,
                                     CountryIsoType countryIsoType,
                                     string shipToZip) : base(info,
                                                              origin,
                                                              shipToCountry,
                                                              countryIsoType,
                                                              shipToZip)
        {
            // Fixed service record used only for the wrapped lookup. Fields not listed in the
            // initializer keep CarrierServiceInfo's defaults.
            CarrierServiceInfo
                usps = new CarrierServiceInfo
                {
                    CarrierAbbreviation = "POS",
                    ServiceCode = "POS2",
                    ServiceIndicator = "D",
                    ServiceLevel = 0,
                    IsGenericCarrier = false,
                    ServiceName = "USPS Priority Mail Package - Commercial",
                    ServiceType = "PKG",
                    ServiceTypeCode = "PM"
                };

            WrappedRate = new PosZoneCalculator(usps,
                                                origin,
                                                shipToCountry,
                                                countryIsoType,
                                                shipToZip);
        }

        /// <summary>
        /// Delegates completely, including exceptions, and passes shipDate through unchanged.
        /// </summary>
        public override Zone GetZone(DateTime? shipDate)
        {
            return WrappedRate.GetZone(shipDate);
        }
    }

    /// <summary>
    /// Looks up a ZoneRegionID from rstZonesRegion by matching the origin at three levels of
    /// precision. It also keeps the destination city and state for subclasses.
    /// </summary>
    internal class CityStateZoneRate : BaseZoneCalculator
    {
        /// <summary>
        /// Not read by this class's GetZone. DalsalorWorldwideExportZoneRate uses both values to
        /// pick between multiple worldwide export rows.
        /// </summary>
        protected readonly string CityName;
        protected readonly string StateName;

        public CityStateZoneRate(CarrierServiceInfo info,
                                 OriginAddress origin,
                                 string shipToCity,
                                 string shipToState,
                                 string shipToZip,
                                 string shipToCountry,
                                 CountryIsoType countryIsoType)
            : base(info,
                   origin,
                   shipToCountry,
                   countryIsoType,
                   shipToZip)
        {
            CityName = shipToCity;
            StateName = shipToState;
        }

        /// <summary>
        /// Runs the three-branch query and returns the ZoneRegionID of the first row as ZoneNumber.
        /// When no branch matches, it throws CarrierServiceNotAvailableToDestination.
        /// </summary>
        public override Zone GetZone(DateTime? shipDate)
        {
            Zone
                result = new Zone();

            // Pos 1 matches the origin by ZIP range, Pos 2 by origin state (a NULL or '*'
            // OriginState acts as a wildcard), and Pos 3 by origin country only. Each branch
            // accepts a country-wide destination ('C') or a destination inside a ZIP range ('Z').
            // In SQL, "and" binds tighter than "or", so the range test applies only to 'Z' rows.
            // Ordering by Pos makes the most specific origin match come first; rows with the same
            // Pos have no defined order.
            const string
                sql = @"
                    select 
                         ZoneRegionID,
                         'Zip' as RatingOriginType,
                         ShipToZoneType as ZoneType,
                         1 as Pos
                    from 
                        rstCarriers 
                        inner join rstCarrierServices on CarrierId = Carrier_Id and CarrierAbbreviation = @carrierAbbreviationZ and ServiceCode = @ServiceCodeZ
                        inner join rstZonesRegion on CarrierServiceId = rstZonesRegion.CarrierService_Id 
                        inner join rstCountries Origin on Origin.CountryId = OriginCountry_Id and Origin.CountryName = @originCountryZ
                        inner join rstCountries ShipTo on ShipTo.CountryId = ShipToCountry_Id and ShipTo.CountryName = @shipToCountryZ
                    where 
	                    OriginZoneType = 'Z' and @originZipZ between OriginZipStart and OriginZipEnd and 
                        (ShipToZoneType='C' or ShipToZoneType='Z' and @shipToZipZ between ShipToZipStart and ShipToZipEnd)
                    union
                    select 
                         ZoneRegionID,
                         'State' as RatingOriginType,
                         ShipToZoneType as ZoneType,
                         2 as Pos
                    from 
                        rstCarriers 
                        inner join rstCarrierServices on CarrierId = Carrier_Id and CarrierAbbreviation = @carrierAbbreviationS and ServiceCode = @ServiceCodeS
                        inner join rstZonesRegion on CarrierServiceId = rstZonesRegion.CarrierService_Id 
                        inner join rstCountries Origin on Origin.CountryId = OriginCountry_Id and Origin.CountryName = @originCountryS
                        inner join rstCountries ShipTo on ShipTo.CountryId = ShipToCountry_Id and ShipTo.CountryName = @shipToCountryS
                    where 
	                    OriginZoneType = 'S' and (IsNull(OriginState,'*') = '*' or OriginState = @originStateS) and
                        (ShipToZoneType='C' or ShipToZoneType='Z' and @shipToZipS between ShipToZipStart and ShipToZipEnd)
                    union 
                       select 
                         ZoneRegionID,
                         'Country' as RatingOriginType,
                         ShipToZoneType as ZoneType,
                         3 as Pos
                    from 
                        rstCarriers 
                        inner join rstCarrierServices on CarrierId = Carrier_Id and CarrierAbbreviation = @carrierAbbreviationC and ServiceCode = @ServiceCodeC
                        inner join rstZonesRegion on CarrierServiceId = rstZonesRegion.CarrierService_Id 
                        inner join rstCountries Origin on Origin.CountryId = OriginCountry_Id and Origin.CountryName = @originCountryC
                        inner join rstCountries ShipTo on ShipTo.CountryId = ShipToCountry_Id and ShipTo.CountryName = @shipToCountryC
                    where 
	                    OriginZoneType = 'C' and
                        (ShipToZoneType='C' or ShipToZoneType='Z' and @shipToZipC between ShipToZipStart and ShipToZipEnd)
                    order by Pos
                    ";

            string
                zip = ShipToZip;

            // Canadian destinations are matched on their first three characters only. For example,
            // "K1A 0B1" becomes "K1A". The comparison ignores case and uses the invariant culture.
            if (DestinationCountry.CountryName.Equals("Canada", System.StringComparison.InvariantCultureIgnoreCase))
            {
                zip = ShipToZip.Substring(0, 3);
            }

            StatementParameters
                parameters = new StatementParameters();

            // Each union branch uses its own suffixed copies (Z, S, C) of the same values, so
            // every named parameter is bound separately even where the values are identical.
            parameters.Add("@carrierAbbreviationZ",
                          CarrierService.CarrierAbbreviation);
            parameters.Add("@ServiceCodeZ",
                          CarrierService.ServiceCode);
            // Origin.cq is compared in SQL with rstCountries.CountryName for the origin, and
            // DestinationCountry.CountryName likewise for the destination. Both are matched by
            // name, not by ISO code.
            parameters.Add("@originCountryZ",
                          Origin.cq);
            parameters.Add("@shipToCountryZ",
                          DestinationCountry.CountryName);
            parameters.Add("@originZipZ",
                          Origin.IA);
            parameters.Add("@shipToZipZ",
                          zip);
            parameters.Add("@carrierAbbreviationS",
                          CarrierService.CarrierAbbreviation);
            parameters.Add("@ServiceCodeS",
                          CarrierService.ServiceCode);
            parameters.Add("@originCountryS",
                          Origin.cq);
            parameters.Add("@shipToCountryS",
                          DestinationCountry.CountryName);
            // Origin.Ix is compared with OriginState in the Pos 2 branch only.
            parameters.Add("@originStateS",
                          Origin.Ix);
            parameters.Add("@shipToZipS",
                          zip);
            parameters.Add("@carrierAbbreviationC",
                          CarrierService.CarrierAbbreviation);
            parameters.Add("@ServiceCodeC",
                          CarrierService.ServiceCode);
            parameters.Add("@originCountryC",
                          Origin.cq);
            parameters.Add("@shipToCountryC",
                          DestinationCountry.CountryName);
            parameters.Add("@shipToZipC",
                          zip);

            using (DatabaseClient
                   dataManager = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = dataManager.ExecuteReader(sql,
                                                           parameters))
                {
                    // Only the first row is used. Because of the order by Pos, that row comes from
                    // the most specific branch that matched.
                    if (reader.Read())
                    {
                        result.ZoneNumber = Convert.ToInt32(reader["ZoneRegionId"]);
                    }
                    else
                    {
                        // The NotFound "Region" exception is passed as the third argument, nested
                        // inside the service-not-available exception.
                        throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
                                                  CarrierService.ServiceCode,
                                                  ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound,
                                                                      "Region"));
                    }
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Gets the zone id from pelreto_SelectSddZone using the origin, the destination and the ship
    /// date.
    /// </summary>
    internal class SameDayZoneRate : BaseZoneCalculator
    {
        public SameDayZoneRate(CarrierServiceInfo info,
                               OriginAddress origin,
                               string shipToCountry,
                               CountryIsoType countryIsoType,
                               string shipToZip)
            : base(info,
                   origin,
                   shipToCountry,
                   countryIsoType,
                   shipToZip)
        {
        }

        protected override int QueryZoneId(CarrierServiceInfo info,
                                            OriginAddress origin,
                                            Country shipToCountry,
                                            string shipToZip,
                                            DateTime? shipDate)
        {
            StatementParameters
                parameters = new StatementParameters();

            parameters.Add("@originZip",
                          origin.IA);
            parameters.Add("@shipToZip",
                          shipToZip);
            // A null shipDate is replaced with DateTime.Today, which is midnight on the local
            // date.
            parameters.Add("@shipDate",
                          shipDate ?? DateTime.Today);

            using (DatabaseClient
                   dataManager = new DatabaseClient(DataSources.WeltaZo))
            {
                object result = dataManager.ExecuteScalarProcedure("pelreto_SelectSddZone",
                                             parameters);

                // A NULL or DBNull scalar means the procedure found no zone. Convert.ToInt32 then
                // accepts any numeric type the procedure returns, such as a long or a decimal.
                if(DatabaseClient.IsNull(result))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound,
                                              "Zone ID");
                }

                return Convert.ToInt32(result);
            }
        }
    }

    internal class ZoneFallbackRate : BaseZoneCalculator
    {
        public ZoneFallbackRate(CarrierServiceInfo info,
                                OriginAddress origin,
                                string shipToCountry,
                                CountryIsoType countryIsoType,
                                string shipToZip)
            : base(info,
                   origin,
                   shipToCountry,
                   countryIsoType,
                   shipToZip)
        {
        }

        /// <summary>
        /// Any WeltaZoException from the base lookup, including not found, yields zone 0
        /// instead of failing. Other exception types still propagate.
        /// </summary>
        public override Zone GetZone(DateTime? shipDate)
        {
            try
            {
                return base.GetZone(shipDate);
            }
            catch (WeltaZoException)
            {
            }

            // Reached only after a WeltaZoException was caught. The new Zone sets only ZoneNumber,
            // and its other members keep Zone's defaults.
            return
                new Zone
                {
                    ZoneNumber = 0
                };
        }
    }

    /// <summary>
    /// Routes meter services with service indicator "I" to a PosCanadaZone built for a fixed
    /// international Priority Mail service. Every other request goes to a PosZoneCalculator that
    /// uses the caller's own service.
    /// </summary>
    internal class InternationalZoneRate : BaseZoneCalculator
    {
        protected readonly BaseZoneCalculator WrappedRate;

        public InternationalZoneRate(CarrierServiceInfo info,
                                     OriginAddress origin,
                                     string shipToCountry,
                                     CountryIsoType countryIsoType,
                                     string shipToZip) : base(info,
                                                              origin,
                                                              shipToCountry,
                                                              countryIsoType,
                                                              shipToZip)
        {
            // Unlike PosDelegatingZoneRate, the wrapped calculator keeps the caller's own service
            // info.
            WrappedRate = new PosZoneCalculator(info,
                                                origin,
                                                shipToCountry,
                                                countryIsoType,
                                                shipToZip);
        }

        public override Zone GetZone(DateTime? shipDate)
        {
            // Both conditions must hold: ServiceTypeCode must be one of M2 to M6, compared
            // exactly, and ServiceIndicator must equal "I" ignoring case.
            if (IsMeterService &&
                string.Compare(CarrierService.ServiceIndicator, "I", true) == 0
                )
            {
                // A new PosCanadaZone is built on every call. City and state are passed as empty
                // strings, and the destination is always passed as IsoAlpha2 with
                // CountryIsoType.Iso2, whatever ISO type the caller used.
                return new PosCanadaZone(CreateInternationalService(),
                                         Origin,
                                         string.Empty,
                                         string.Empty,
                                         ShipToZip,
                                         DestinationCountry.IsoAlpha2,
                                         CountryIsoType.Iso2).GetZone(shipDate);
            }
            
            return WrappedRate.GetZone(shipDate);
        }

        /// <summary>
        /// Exact, case-sensitive match against five codes. Anything else, including null or "m2",
        /// gives false.
        /// </summary>
        protected bool IsMeterService
        {
            get
            {
                string
                    mailService = CarrierService.ServiceTypeCode;

                if (mailService == "M2" ||
                    mailService == "M3" ||
                    mailService == "M4" ||
                    mailService == "M5" ||
                    mailService == "M6"
                    )
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Builds a fresh record on each call, so callers can change it without affecting later
        /// calls. The CarrierId and CarrierServiceId values are fixed here, unlike the record in
        /// PosDelegatingZoneRate, which leaves them unset.
        /// </summary>
        protected CarrierServiceInfo CreateInternationalService()
        {
            CarrierServiceInfo
                international = new CarrierServiceInfo
                {
                    CarrierAbbreviation = "POS",
                    CarrierId = 6,
                    CarrierServiceId = 640,
                    IsGenericCarrier = false,
                    ServiceCode = "POSI2",
                    ServiceIndicator = "I",
                    ServiceLevel = 0,
                    ServiceName = "USPS International Priority Mail",
                    ServiceType = "PKG",
                    ServiceTypeCode = "PM"
                };

            return
                international;
        }
    }

    /// <summary>
    /// Adjusts the base zone using three tables keyed by the first three ZIP characters. It rejects
    /// AK or HI values of Origin.Ix and any resulting zone that IsDeliverableZone refuses.
    /// </summary>
    internal class DalsalorSurepostZoneRate : BaseZoneCalculator
    {
        /// <summary>
        /// Instance dictionaries filled in the constructor. Keys are three-character ZIP prefixes.
        /// RegionNames values are only labels; ResolveZone tests the keys alone.
        /// </summary>
        protected Dictionary<string, string> RegionNames;
        protected Dictionary<string, int> ZipPrefixZones;
        protected Dictionary<string, int> ExtendedZoneOverrides;
        
        /// <summary>
        /// Static, so they are shared by all instances. Values are copied into ZipPrefixZones and
        /// ExtendedZoneOverrides when each instance is constructed, so entries already added do not
        /// follow later changes to these fields.
        /// </summary>
        protected static int RegionZoneNumber = 13;
        protected static int ExtendedZoneTrigger = 45;
        protected static int PrimaryExtendedZone = 44;
        protected static int SecondaryExtendedZone = 46;
        protected static int DefaultRemoteZone = 9;
        protected static int PrefixMidZone = 10;
        protected static int ReassignedZone = 11;
        protected static int ExtendedOverrideZone = 12;
        
        public DalsalorSurepostZoneRate(CarrierServiceInfo info,
                                   OriginAddress origin,
                                   string shipToCountry,
                                   CountryIsoType countryIsoType,
                                   string shipToZip)
            : base(info,
                   origin,
                   shipToCountry,
                   countryIsoType,
                   shipToZip)
        {
            InitRegionNames();
            InitPrefixZones();
            InitExtendedZones();
        }

        /// <summary>
        /// Steps run in a fixed order. The origin check comes first and needs no database.
        /// ResolveZone follows and may query through base.GetZone. The deliverability check comes
        /// last. Each failure throws CarrierServiceNotAvailableToDestination.
        /// </summary>
        public override Zone GetZone(DateTime? shipDate)
        {
            // String.Compare with true ignores case, so "ak" and "Hi" are rejected too, before any
            // zone lookup runs.
            if (string.Compare(Origin.Ix, "AK", true) == 0 ||
                string.Compare(Origin.Ix, "HI", true) == 0
                )
            {
                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
                                          CarrierService.ServiceCode);
            }

            Zone
                zone = ResolveZone(shipDate);

            // For example, a base zone of 5 passes. A "090" prefix resolves to 13, which passes
            // only if DalsalorSurepostExtendedZones lists 13.
            if (!IsDeliverableZone(zone.ZoneNumber))
            {
                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
                                          CarrierService.ServiceCode);
            }

            return zone;
        }

        /// <summary>
        /// Zones 8 and below are always deliverable. Every zone ResolveZone produces by remapping
        /// (9 to 13) is above 8, so each one is rejected unless it appears in the
        /// DalsalorSurepostExtendedZones setting.
        /// </summary>
        protected virtual bool IsDeliverableZone(int zone)
        {
            if (zone <= 8)
            {
                return true;
            }

            // Read on every call, so configuration changes apply to the next request. A missing or
            // empty setting allows nothing above 8.
            string
                zonesAllowedStringSelectValue = ConfigurationManager.AppSettings["DalsalorSurepostExtendedZones"];

            if (string.IsNullOrEmpty(zonesAllowedStringSelectValue))
            {
                return false;
            }

            // The setting is comma-separated, and empty entries such as those in "9,,12" are
            // dropped. int.Parse tolerates surrounding spaces but throws FormatException on other
            // text. With "9,12", zones 9 and 12 are allowed and 13 is not.
            HashSet<int>
                zonesAllowed = zonesAllowedStringSelectValue
                                   .Split(new string[] {","},
                                          StringSplitOptions.RemoveEmptyEntries)
                                   .Select(int.Parse)
                                   .ToHashSet();

            return
                zonesAllowed.Contains(zone);
        }

        /// <summary>
        /// Throws CarrierServiceNotAvailableToDestination unless rstRouteDalsalorFMD has at least
        /// one SPDNonUS48 row for the destination's five-character ZIP. It returns nothing on
        /// success.
        /// </summary>
        protected virtual void ValidateFmdDestination()
        {
            const string
                sql = @"select Count(1) from rstRouteDalsalorFMD where SourceKey = 'SPDNonUS48' and ConsigneeZIPCode = @ShipToZip";

            StatementParameters
                parameters = new StatementParameters();

            // Left-pads the value with zeros to at least five characters and keeps the first five.
            // For example, "123" becomes "00123", "123456789" becomes "12345", and null becomes
            // "00000".
            parameters.Add("@ShipToZip",
                          (ShipToZip ?? string.Empty).PadLeft(5,
                                                              '0')
                                                     .Substring(0,
                                                                5));

            using (DatabaseClient
                   dataManager = new DatabaseClient(DataSources.WeltaZo))
            {
                object result = dataManager.ExecuteScalar(sql,
                                             parameters);

                if (DatabaseClient.IsNull(result) || (int)result < 1)
                {
                    throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
                                              CarrierService.ServiceCode);
                }
            }
        }

        /// <summary>
        /// Table lookups run before any database access, and the base zone is remapped only for 44,
        /// 45 and 46. The prefix comes from the same padding rule as elsewhere: "8" becomes "008",
        /// and "96701" becomes "967".
        /// </summary>
        protected virtual Zone ResolveZone(DateTime? shipDate)
        {
            string
                zoneCode = (ShipToZip ?? string.Empty).PadLeft(3,'0').Substring(0,3);

            // Every prefix in RegionNames resolves to RegionZoneNumber (13) without a database
            // call.
            if (RegionNames.ContainsKey(zoneCode))
            {
                return new Zone
                {
                    ZoneNumber = RegionZoneNumber
                };
            }

            // Checked before the base lookup and before ZipPrefixZones. A prefix in both tables,
            // such as 967, therefore resolves to ExtendedOverrideZone (12) here.
            if (ExtendedZoneOverrides.ContainsKey(zoneCode))
            {
                return new Zone
                {
                    ZoneNumber = ExtendedOverrideZone
                };
            }

            // The base lookup runs only when neither table above matched the prefix.
            Zone
                result = base.GetZone(shipDate);

            // A base zone of 45 becomes ReassignedZone (11) whatever the prefix.
            if (result.ZoneNumber == ExtendedZoneTrigger)
            {
                result.ZoneNumber = ReassignedZone;

                return result;
            }

            // Base zones 44 and 46 are remapped by prefix. For example, "99501" gives prefix 995
            // and zone 9, "96801" gives 968 and zone 10, and any prefix not in the table falls
            // back to DefaultRemoteZone (9).
            if (result.ZoneNumber == PrimaryExtendedZone ||
                result.ZoneNumber == SecondaryExtendedZone
                )
            {
                if (ZipPrefixZones.ContainsKey(zoneCode))
                {
                    result.ZoneNumber = ZipPrefixZones[zoneCode];

                    return result;
                }

                result.ZoneNumber = DefaultRemoteZone;

                return result;
            }

            // Every other base zone is returned unchanged.
            return result;
        }

        /// <summary>
        /// Allocates the table only when it is null and fills it only when it is empty. Calling it
        /// again therefore never hits Dictionary.Add's duplicate-key exception.
        /// </summary>
        protected void InitRegionNames()
        {
            if (RegionNames == null)
            {
                RegionNames = new Dictionary<string, string>();
            }

            if (RegionNames.Count == 0)
            {
                // Prefixes 090 to 099 are all keys. 093 carries a different label from the others,
                // but every key maps to zone 13 alike.
                RegionNames.Add("090",
                                "EUROPE / ATLANTIC");
                RegionNames.Add("091",
                                "EUROPE / ATLANTIC");
                RegionNames.Add("092",
                                "EUROPE / ATLANTIC");
                RegionNames.Add("094",
                                "EUROPE / ATLANTIC");
                RegionNames.Add("095",
                                "EUROPE / ATLANTIC");
                RegionNames.Add("096",
                                "EUROPE / ATLANTIC");
                RegionNames.Add("097",
                                "EUROPE / ATLANTIC");
                RegionNames.Add("098",
                                "EUROPE / ATLANTIC");
                RegionNames.Add("099",
                                "EUROPE / ATLANTIC");

                RegionNames.Add("093",
                                "IRAQ / AFGHANISTAN / MIDDLE EAST");

                RegionNames.Add("962",
                                "JAPAN / KOREA / PACIFIC ISLANDS / FAR EAST");
                RegionNames.Add("963",
                                "JAPAN / KOREA / PACIFIC ISLANDS / FAR EAST");
                RegionNames.Add("964",
                                "JAPAN / KOREA / PACIFIC ISLANDS / FAR EAST");
                RegionNames.Add("965",
                                "JAPAN / KOREA / PACIFIC ISLANDS / FAR EAST");
                RegionNames.Add("966",
                                "JAPAN / KOREA / PACIFIC ISLANDS / FAR EAST");

                RegionNames.Add("340",
                                "CENTRAL AMERICA / SOUTH AMERICA / CARIBBEAN");
            }
        }

        /// <summary>
        /// Uses the same null-and-empty guard as InitRegionNames. Values are read from the static
        /// zone fields at the moment this runs.
        /// </summary>
        protected void InitPrefixZones()
        {
            if (ZipPrefixZones == null)
            {
                ZipPrefixZones = new Dictionary<string, int>();
            }

            if (ZipPrefixZones.Count == 0)
            {
                ZipPrefixZones.Add("995",
                                   DefaultRemoteZone);
                ZipPrefixZones.Add("996",
                                   DefaultRemoteZone);
                ZipPrefixZones.Add("997",
                                   DefaultRemoteZone);
                ZipPrefixZones.Add("998",
                                   DefaultRemoteZone);
                ZipPrefixZones.Add("999",
                                   DefaultRemoteZone);

                ZipPrefixZones.Add("967",
                                   PrefixMidZone);
                ZipPrefixZones.Add("968",
                                   PrefixMidZone);
            }
        }

        /// <summary>
        /// Uses the same null-and-empty guard as the other initializers. All three entries map to
        /// ExtendedOverrideZone.
        /// </summary>
        protected void InitExtendedZones()
        {
            if (ExtendedZoneOverrides == null)
            {
                ExtendedZoneOverrides = new Dictionary<string, int>();
            }

            if (ExtendedZoneOverrides.Count == 0)
            {
                ExtendedZoneOverrides.Add("967",
                                          ExtendedOverrideZone);
                ExtendedZoneOverrides.Add("969",
                                          ExtendedOverrideZone);
                ExtendedZoneOverrides.Add("008",
                                          ExtendedOverrideZone);
            }
        }
    }

    /// <summary>
    /// Uses the city/state region query for service "11" and for North America, and
    /// pelreto_SelectDalsalorWorldwideExportZone for everything else.
    /// </summary>
    internal class DalsalorWorldwideExportZoneRate : CityStateZoneRate
    {
        public DalsalorWorldwideExportZoneRate(CarrierServiceInfo info,
                                          OriginAddress origin,
                                          string shipToCity,
                                          string shipToState,
                                          string shipToZip,
                                          string shipToCountry,
                                          CountryIsoType countryIsoType)
            : base(info,
                   origin,
                   shipToCity,
                   shipToState,
                   shipToZip,
                   shipToCountry,
                   countryIsoType)
        {
        }

        /// <summary>
        /// Service type "11" is checked first with an exact match. Then, when
        /// CountryLookup.IsNorthAmericanCountry returns true for the destination's IsoAlpha2, the
        /// inherited region query is used. Only the remaining cases reach the export procedure.
        /// </summary>
        public override Zone GetZone(DateTime? shipDate)
        {
            if (CarrierService.ServiceTypeCode == "11")
            {
                return base.GetZone(shipDate);
            }

            if (CountryLookup.IsNorthAmericanCountry(DestinationCountry.IsoAlpha2))
            {
                return base.GetZone(shipDate);
            }

            return GetWorldwideExportZone();
        }

        /// <summary>
        /// Reads every row returned by pelreto_SelectDalsalorWorldwideExportZone and picks one zone
        /// in this order: the single row, the one shared value, the first state prefix match, the
        /// first city prefix match, and finally the highest non-null zone.
        /// </summary>
        protected Zone GetWorldwideExportZone()
        {
            StatementParameters
                parameters = new StatementParameters();

            parameters.Add("@originState",
                          Origin.Ix);
            parameters.Add("@originZip",
                          Origin.IA);
            parameters.Add("@stc",
                          CarrierService.ServiceTypeCode);
            parameters.Add("@destinationCountry",
                          DestinationCountry.IsoAlpha2);

            using (DatabaseClient
                   dataManager = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = dataManager.ExecuteReaderProcedure("pelreto_SelectDalsalorWorldwideExportZone",
                                                           parameters))
                {
                    var
                        zones = new List<KeyValuePair<string, int?>>();

                    while (reader.Read())
                    {
                        // The "as int?" cast yields null for DBNull and also for any boxed value
                        // that is not an Int32, such as a short or a decimal column, so such rows
                        // count as having no zone.
                        zones.Add(new KeyValuePair<string, int?>(reader["DESTINATION_COUNTRY"].ToString(),
                                                                 reader["ZONE"] as int?));
                    }

                    // No rows means the destination is not served.
                    if (zones.Count == 0)
                    {
                        throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
                                                  CarrierService.ServiceCode);
                    }

                    // Rows exist but none carries a zone. This check ensures that at least one
                    // non-null value remains for every later branch.
                    if (zones.All(x => !x.Value.HasValue))
                    {
                        throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
                                                  CarrierService.ServiceCode);
                    }

                    // A single row must hold a value, because the all-null check above has already
                    // thrown otherwise.
                    if (zones.Count == 1)
                    {
                        return new Zone
                        {
                            ZoneNumber = zones.ElementAt(0).Value.Value
                        };
                    }

                    if (zones.Count > 1)
                    {
                        // All rows share one value, so that value is returned with no need for
                        // name matching.
                        if (zones.Select(x => x.Value)
                                 .Distinct()
                                 .Count() == 1)
                        {
                            if (zones.ElementAt(0)
                                     .Value.HasValue)
                            {
                                return new Zone
                                {
                                    ZoneNumber = zones.ElementAt(0)
                                                      .Value.Value
                                };
                            }

                            throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
                                                      CarrierService.ServiceCode);
                        }

                        // Chooses the first row whose DESTINATION_COUNTRY starts with StateName,
                        // ignoring case. For example, StateName "North" matches "North Region". If
                        // that row's zone is null, it throws instead of trying the city.
                        if (!string.IsNullOrEmpty(StateName))
                        {
                            IEnumerable<KeyValuePair<string, int?>>
                                matchingStateResults = zones.Where(x => x.Key.StartsWith(StateName,
                                                                                         StringComparison.OrdinalIgnoreCase));

                            if (matchingStateResults != null &&
                                matchingStateResults.Count() > 0
                                )
                            {
                                int?
                                    matchingStateResult = matchingStateResults.ElementAt(0)
                                                                              .Value;

                                if (matchingStateResult.HasValue)
                                {
                                    return new Zone
                                    {
                                        ZoneNumber = matchingStateResult.Value
                                    };
                                }

                                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
                                                          CarrierService.ServiceCode);
                            }
                        }

                        // Reached only when StateName is empty or matched no row. It applies the
                        // same first-prefix-match rule to CityName.
                        if (!string.IsNullOrEmpty(CityName))
                        {
                            IEnumerable<KeyValuePair<string, int?>>
                                matchingCityResults = zones.Where(x => x.Key.StartsWith(CityName,
                                                                                        StringComparison.OrdinalIgnoreCase));

                            if (matchingCityResults != null &&
                                matchingCityResults.Count() > 0
                                )
                            {
                                int?
                                    matchingCityResult = matchingCityResults.ElementAt(0)
                                                                            .Value;

                                if (matchingCityResult.HasValue)
                                {
                                    return new Zone
                                    {
                                        ZoneNumber = matchingCityResult.Value
                                    };
                                }

                                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
                                                          CarrierService.ServiceCode);
                            }
                        }
                    }

                    // Reached when several rows differ and no name matched. It returns the highest
                    // non-null zone. For example, rows (A, 3), (B, null) and (C, 7) give 7.
                    return new Zone
                    {
                        ZoneNumber = zones.Where(x => x.Value.HasValue).OrderByDescending(x => x.Value).Select(x => x.Value).First().Value
                    };
                }
            }
        }
    }
}

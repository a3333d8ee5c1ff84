/*
 * Finds the route code for a shipment's destination ZIP code under one carrier service. The
 * constructor saves the shipment details and resolves the service from the site name and site
 * service code. GetZone first asks HasRoutes, which reads a cached yes/no answer per carrier
 * service and loads it through LoadHasRoutes on a miss. Only when routes exist does it run the ZIP
 * and date range query. An empty string comes back when the service has no routes or when no range
 * matches.
 */
using WeltaZo.Integration.Resources;
using Bx;
using Fz;
using System;
using System.Data;
using System.Linq;
using WeltaZo.Data;
using WeltaZo.Carriers.Rating.Zones;
using RatingLookups;
using App.Shipping.Support;

namespace MK
{
    internal class RouteLookup : IZoneCalculator
    {
        #region Fields
        protected string carrierAbbreviation;        
        protected string siteName;
        protected string siteServiceCode;
        protected string siteAccountName;
        protected string siteAccountNumber;
        protected DateTime shipDate;
        protected string shipToCity;
        protected string shipToState;
        protected string shipToZip;
        protected string shipToCountry;
        protected string originCountry;
        protected string countryIsoCode;        

        protected readonly CarrierServiceInfo service;
        #endregion Fields

        #region Constructors
        public RouteLookup(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, 
            string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, 
            WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType, DateTime shipDate)
        {
            this.countryIsoCode = CountryLookup.IsoTypeToCode(countryIsoType);
            this.carrierAbbreviation = carrierAbbreviation;
            this.siteName = siteName;
            this.siteServiceCode = siteServiceCode;
            this.siteAccountName = siteAccountName;
            this.siteAccountNumber = siteAccountNumber;
            this.shipDate = shipDate;
            this.shipToCity = shipToCity;
            this.shipToState = shipToState;
            this.shipToZip = shipToZip;
            this.shipToCountry = shipToCountry;
            this.originCountry = originCountry;
            // The service is resolved once per instance, and both GetZone and HasRoutes read its
            // carrier service ID.
            this.service = CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode);
        }
        #endregion Constructor

        #region Routing
        public virtual string GetZone()
        {
            // The cached check skips the range query entirely for services that have no route rows
            // at all.
            if(!this.HasRoutes())
            {
                return string.Empty;
            }
            // Only the first five characters of the ZIP are compared. A NULL EndZip makes the
            // range open above BeginZip, because the ZIP is then compared with itself. A NULL
            // ExpirationDate keeps a row in effect from its EffectiveDate onward.
            string query = @"select 
	RouteCode,
	SaturdayDelivery
from 
	rstRoutes (nolock) 
where 
	CarrierService_ID = @CarrierServiceID and 
	left(@shipToZip,5) between rstRoutes.BeginZip and ISNULL(rstRoutes.EndZip,left(@shipToZip,5)) and 
	@ShipDate between rstRoutes.EffectiveDate and ISNULL(rstRoutes.ExpirationDate,@ShipDate)
;";
            StatementParameters param = new StatementParameters();
            // The ZIP goes through ShipmentHelpers.fd before it is bound, and the query then trims
            // that result to five characters.
            string shipToZip = ShipmentHelpers.fd(this.shipToZip);
            param.Add("@CarrierServiceID", service.CarrierServiceId);
            param.Add("@ShipToZip", shipToZip);
            param.Add("@ShipDate", shipDate);
            using (DatabaseClient conn = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = conn.ExecuteReader(query, param))
                {
                    // Only the first matching row is read, and only its RouteCode is returned.
                    if(reader.Read())
                    {
                        return reader["RouteCode"].ToString();
                    }
                    return string.Empty;
                }
            }
        }
        
        public virtual bool HasRoutes()
        {
            // The key combines carrier abbreviation and carrier service ID, so a cached answer
            // belongs to exactly one service.
            return CacheAccessor.GetOrLoad<bool>(new CarrierServiceIdCacheKey(service.CarrierAbbreviation, service.CarrierServiceId), LoadHasRoutes);
        }
        public static bool LoadHasRoutes(CacheKey key)
        {
            CarrierServiceIdCacheKey k = key as CarrierServiceIdCacheKey;
            if(k == null)
            {
                // The key must be a CarrierServiceIdCacheKey; any other key type throws.
                throw new Exception("Invalid cache key for carrier service info");
            }
            // The query always yields exactly one row, 1 when any route row exists for the service
            // and 0 otherwise, so the int cast below receives a value rather than NULL.
            string query = @"if exists(select top 1 1 from rstRoutes (nolock) where CarrierService_ID = @CarrierServiceID) begin select 1 end else begin select 0 end;";            
            StatementParameters param = new StatementParameters();
            param.Add("@CarrierServiceID", k.CarrierServiceId);
            using (DatabaseClient conn = new DatabaseClient(DataSources.WeltaZo))
            {
                return (int)conn.ExecuteScalar(query, param) > 0;
            }
        }
        #endregion Routing
    }
}

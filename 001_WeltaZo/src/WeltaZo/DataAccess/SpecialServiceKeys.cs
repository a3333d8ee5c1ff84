/*
 * Looks up the carrier-service ID and special-service ID, and optionally a special-service type
 * ID, for a carrier abbreviation, service code and special-service name. Without a type value the
 * lookup goes through CacheAccessor.GetOrLoad, keyed by a SpecialServiceKeysCacheKey whose loader
 * reads the three strings back and runs the plain query. With a type value a second query, with
 * the types table joined in, runs directly on every call and bypasses the cache. Both queries read
 * with nolock hints, take only the first row returned, and give null when no row matches.
 */
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using at;
using Bx;
using System;
using WeltaZo.Data;

using App.Shipping.Support;

namespace WeltaZo.DataAccess
{
    internal sealed class SpecialServiceKeysRepository
    {
        /// <summary>
        /// Shorthand for the cached lookup with no type value.
        /// </summary>
        public static SpecialServiceKeys GetSpecialServiceKeys(string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            return GetSpecialServiceKeys(carrierAbbreviation, serviceCode, specialServiceName, null);
        }

        /// <summary>
        /// An empty type value counts as none, so "" and null both take the cached path.
        /// </summary>
        public static SpecialServiceKeys GetSpecialServiceKeys(string carrierAbbreviation, string serviceCode, string specialServiceName, string specialServiceTypeValue)
        {
            if (string.IsNullOrEmpty(specialServiceTypeValue))
            {
                return CacheAccessor.GetOrLoad(new SpecialServiceKeysCacheKey(carrierAbbreviation, serviceCode, specialServiceName), LoadSpecialServiceKeys);
            }
            return QuerySpecialServiceKeysByType(carrierAbbreviation, serviceCode, specialServiceName, specialServiceTypeValue);
        }

        /// <summary>
        /// Loader handed to GetOrLoad. Any other CacheKey type throws InvalidCastException instead
        /// of querying.
        /// </summary>
        private static SpecialServiceKeys LoadSpecialServiceKeys(CacheKey key)
        {
            var casted = key as SpecialServiceKeysCacheKey;
            if (casted == null)
            {
                throw new System.InvalidCastException("CacheKey is not a valid SpecialServiceKeysCacheKey");
            }

            return QuerySpecialServiceKeys(casted.CarrierAbbreviation, casted.ServiceCode, casted.SpecialServiceName);
        }

        private static SpecialServiceKeys QuerySpecialServiceKeysByType(string carrierAbbreviation, string serviceCode, string specialServiceName, string specialServiceTypeValue)
        {
            // Joins carrier, carrier service and special service through the link table and, in
            // this query, narrows the result by TypeValue. Nolock reads may see uncommitted rows.
            const string qry = @"
select 
	CarrierServiceId,
	SpecialServiceId,
	SpecialServiceTypeId
from 
	rstCarriers (nolock)
	inner join rstCarrierServices (nolock) on rstCarriers.CarrierID = rstCarrierServices.Carrier_ID 
	inner join rstSpecialServices (nolock) on rstCarriers.CarrierID = rstSpecialServices.Carrier_ID
	inner join rstCarrierServicesSpecialServices (nolock) on rstCarrierServices.CarrierServiceID = rstCarrierServicesSpecialServices.CarrierService_ID and rstSpecialServices.SpecialServiceID = rstCarrierServicesSpecialServices.SpecialService_ID
	inner join rstSpecialServicesTypes (nolock) on rstSpecialServices.SpecialServiceID = rstSpecialServicesTypes.SpecialService_ID
where 
	CarrierAbbreviation = ? and 
	ServiceCode = ? and 
	SpecialServiceName = ? and 
    TypeValue = ?
";
            // Parameters follow the order of the ? markers in the where clause: carrier, service
            // code, special-service name, type value.
            var parameters = new StatementParameters();
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            parameters.Add("@serviceCode", serviceCode);
            parameters.Add("@specialServiceName", specialServiceName);
            parameters.Add("@specialServiceTypeValue", specialServiceTypeValue);

            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, qry, parameters))
            {
                // Only the first row is read. The int casts need non-null integer columns, because
                // casting DBNull to int throws.
                if (reader.Read())
                {
                    return new SpecialServiceKeys
                    {
                        CarrierServiceId = (int) reader["CarrierServiceId"],
                        SpecialServiceId = (int) reader["SpecialServiceId"],
                        SpecialServiceTypeId = (int) reader["SpecialServiceTypeId"],
                    };
                }

                return null;
            }
        }

        private static SpecialServiceKeys QuerySpecialServiceKeys(string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            // Uses the same joins without the types table, so the result leaves
            // SpecialServiceTypeId null.
            const string qry = @"
select 
	CarrierServiceId,
	SpecialServiceId
from 
	rstCarriers (nolock)
	inner join rstCarrierServices (nolock) on rstCarriers.CarrierID = rstCarrierServices.Carrier_ID 
	inner join rstSpecialServices (nolock) on rstCarriers.CarrierID = rstSpecialServices.Carrier_ID
	inner join rstCarrierServicesSpecialServices (nolock) on rstCarrierServices.CarrierServiceID = rstCarrierServicesSpecialServices.CarrierService_ID and rstSpecialServices.SpecialServiceID = rstCarrierServicesSpecialServices.SpecialService_ID
where 
	CarrierAbbreviation = ? and 
	ServiceCode = ? and 
	SpecialServiceName = ?
";
            var parameters = new StatementParameters();
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            parameters.Add("@serviceCode", serviceCode);
            parameters.Add("@specialServiceName", specialServiceName);

            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, qry, parameters))
            {
                if (reader.Read())
                {
                    return new SpecialServiceKeys
                    {
                        CarrierServiceId = (int) reader["CarrierServiceId"],
                        SpecialServiceId = (int) reader["SpecialServiceId"],
                    };
                }

                return null;
            }
        }
    }

    /// <summary>
    /// Holds the looked-up IDs. SpecialServiceTypeId is nullable because only the type-value query
    /// fills it.
    /// </summary>
    internal class SpecialServiceKeys
    {
        private int carrierServiceId;
        private int specialServiceId;
        private int? specialServiceTypeId;

        public int CarrierServiceId
        {
            get
            {
                return carrierServiceId;
            }
            set
            {
                carrierServiceId = value;
            }
        }

        public int SpecialServiceId
        {
            get
            {
                return specialServiceId;
            }
            set
            {
                specialServiceId = value;
            }
        }

        public int? SpecialServiceTypeId
        {
            get
            {
                return specialServiceTypeId;
            }
            set
            {
                specialServiceTypeId = value;
            }
        }
    }

    /// <summary>
    /// Cache key built from the three lookup strings, which are passed to the CacheKey base. It
    /// keeps its own copies so LoadSpecialServiceKeys can read them back to run the query.
    /// </summary>
    internal class SpecialServiceKeysCacheKey : CacheKey
    {
        private readonly string carrierAbbreviation;

        private readonly string serviceCode;

        private readonly string specialServiceName;

        public SpecialServiceKeysCacheKey(string carrierAbbreviation, string serviceCode, string specialServiceName) : base(new[] { carrierAbbreviation, serviceCode, specialServiceName })
        {
            this.carrierAbbreviation = carrierAbbreviation;
            this.serviceCode = serviceCode;
            this.specialServiceName = specialServiceName;
        }

        public string CarrierAbbreviation
        {
            get
            {
                return carrierAbbreviation;
            }
        }

        public string ServiceCode
        {
            get
            {
                return serviceCode;
            }
        }

        public string SpecialServiceName
        {
            get
            {
                return specialServiceName;
            }
        }
    }
}

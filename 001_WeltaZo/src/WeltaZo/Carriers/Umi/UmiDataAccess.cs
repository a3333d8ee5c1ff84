/*
 * Static database lookups against the WeltaZo data source for the carrier module. One resolves a
 * package's numeric ID from site name, order, shipment and package number by joining sites,
 * orders, shipments and packages. Another loads the whole service map table into a dictionary
 * keyed by service code. A third answers whether a peak season surcharge applies to a service on a
 * ship date. The private constructor means callers use only the static methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WeltaZo.Carriers.Umi.Services;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.Umi
{
    /// <summary>
    /// Database lookups used when processing shipments for the carrier.
    /// </summary>
    internal sealed class UmiDataAccess
    {
        #region Constructors

        /// <summary>
        /// Prevents a default instance of the <see cref="UmiDataAccess"/> class from being created.
        /// </summary> 
        private UmiDataAccess()
        { }
        #endregion Constructors

        #region Internal Methods

        /// <summary>
        /// Gets the package ID.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns>The package ID.</returns>
        public static Int32 GetPackageID(PackageIdentifier identifier)
        {
            // Unpacks the identifier and delegates to the four-argument overload, which throws if
            // no package matches.
            return GetPackageID(identifier.SiteName, identifier.OrderNumber, identifier.ShipmentNumber, identifier.PackageNumber);
        }

        /// <summary>
        /// Gets the package ID.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <param name="packageNumber">The package number.</param>
        /// <returns>The package ID.</returns>
        public static Int32 GetPackageID(String siteName, String orderNumber, String shipmentNumber, Int32 packageNumber)
        {
            // The query uses positional "?" markers, and the four Add calls below follow the order
            // in which they appear.
            String query = @"select
	                            PackageID
                            From
	                            rstSites
	                            inner join rstOrders on SiteID = Site_ID
	                            inner join rstShipments on OrderID = Order_ID
	                            inner join rstPackages on ShipmentID = Shipment_ID
                            where
	                            SiteName = ? and
	                            OrderNumber = ? and
	                            ShipmentNumber = ? and
	                            PackageNumber = ?";

            StatementParameters args = new StatementParameters();

            args.Add("@SiteName", siteName);
            args.Add("@OrderNumber", orderNumber);
            args.Add("@ShipmentNumber", shipmentNumber);
            args.Add("@PackageNumber", packageNumber);

            // ExecuteScalar returns the PackageID of the first matching row, or null when no row
            // matches.
            Object result = Database.ExecuteScalar(DataSources.WeltaZo, query, args);

            if (result != null)
            {
                // The unboxing cast only succeeds if the column comes back as a 32-bit integer.
                return (Int32)result;
            }
            else
            {
                // A missing package is a hard failure for callers, not a default value.
                throw new CarrierModuleException("Unable to retrieve Package ID");
            }
        }

        /// <summary>
        /// Gets the service maps.
        /// </summary>
        /// <returns>The service maps keyed by service code.</returns>
        public static Dictionary<String, ServiceCodeInfo> GetServiceMaps()
        {
            String query = @"
                        select 
	                        ServiceCode,
	                        ServiceTypeCode,
	                        PackagingTypeCode,
	                        ProcessingCategoryDataMatrix,
	                        ProcessingCategoryPLD,
	                        UspsIndiciaImprint,
	                        UspsService,
	                        UspsServiceDCR
                        from 
	                        rstServiceMapUmi
                            ";

            // The using block disposes the reader even if a row fails to map or Add throws.
            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query))
            {

                // Add throws ArgumentException if two rows share a ServiceCode, so that column
                // must be unique in the table.
                Dictionary<String, ServiceCodeInfo> serviceMaps = new Dictionary<String, ServiceCodeInfo>();

                while (reader.Read())
                {
                    ServiceCodeInfo serviceCode = new ServiceCodeInfo();
                    // On a DBNull column, ToString yields an empty string, so null columns become
                    // "" rather than null.
                    serviceCode.BaseServiceCode = reader["ServiceCode"].ToString();
                    serviceCode.ServiceType = reader["ServiceTypeCode"].ToString();
                    serviceCode.PackageType = reader["PackagingTypeCode"].ToString();
                    serviceCode.ProcessingCategoryDataMatrix = reader["ProcessingCategoryDataMatrix"].ToString();
                    serviceCode.ProcessingCategoryLabel = reader["ProcessingCategoryPLD"].ToString();
                    serviceCode.UspsIndicium = reader["UspsIndiciaImprint"].ToString();
                    serviceCode.UspsService = reader["UspsService"].ToString();
                    serviceCode.UspsServiceDCR = reader["UspsServiceDCR"].ToString();

                    serviceMaps.Add(serviceCode.BaseServiceCode, serviceCode);
                }

                return serviceMaps;

            }

        }

        /// <summary>
        /// Determines whether a peak season surcharge applies to the service on the ship date.
        /// </summary>
        /// <param name="serviceCode">The service code.</param>
        /// <param name="shipDate">The ship date.</param>
        /// <returns><c>true</c> if a peak season surcharge is in effect; otherwise <c>false</c>.</returns>
        public static Boolean HasPeakSeasonSurcharge(String serviceCode, DateTime shipDate)
        {
            // The batch checks the negotiated-rate table first and then the corporate-rate table,
            // returning 1 from whichever matches first and 0 otherwise. A row counts only if the
            // carrier service has no expiration date, the special service name starts with "Peak
            // Season", the fee is above zero and the ship date falls within the rate's dates. An
            // open-ended rate takes its expiration as the ship date through coalesce: a rate
            // effective a week before shipping with no expiration passes both date tests.
            String query = @"if exists(
select 
	r.CarrierServiceSpecialService_ID 
from 
	rstCarriers c 
	inner join rstCarrierServices cs on c.CarrierID = cs.Carrier_ID and cs.ExpirationDate is null
	inner join rstSpecialServices ss on c.CarrierID = ss.Carrier_ID 
	inner join rstCarrierServicesSpecialServices t on cs.CarrierServiceID = t.CarrierService_ID and ss.SpecialServiceID = t.SpecialService_ID 
	inner join rstSpecialServicesNegRates r on t.CarrierServiceSpecialServiceID= r.CarrierServiceSpecialService_ID 
where 
	c.CarrierAbbreviation  = 'UMI' and 
	cs.ServiceCode = @serviceCode and 
	cs.ExpirationDate is null and 
	r.EffectiveDate <= @shipDate AND coalesce(r.ExpirationDate,@shipDate) > = @shipDate and
	ss.SpecialServiceName like 'Peak Season%' and 
	r.ChargeFee > 0
) begin 
	select 1 as InEffect
end else if exists(
select 
	r.CarrierServiceSpecialService_ID 
from 
	rstCarriers c 
	inner join rstCarrierServices cs on c.CarrierID = cs.Carrier_ID and cs.ExpirationDate is null
	inner join rstSpecialServices ss on c.CarrierID = ss.Carrier_ID 
	inner join rstCarrierServicesSpecialServices t on cs.CarrierServiceID = t.CarrierService_ID and ss.SpecialServiceID = t.SpecialService_ID 
	inner join rstSpecialServicesCorpRates r on t.CarrierServiceSpecialServiceID= r.CarrierServiceSpecialService_ID 
where 
	c.CarrierAbbreviation  = 'UMI' and 
	cs.ServiceCode = @serviceCode and 
	cs.ExpirationDate is null and 
	r.EffectiveDate <= @shipDate AND coalesce(r.ExpirationDate,@shipDate) > = @shipDate and
	ss.SpecialServiceName like 'Peak Season%' and 
	r.ChargeFee > 0
) begin 
	select 1 as InEffect
end else begin 
	select 0 as InEffect
end";

            StatementParameters args = new StatementParameters();

            args.Add("@serviceCode", serviceCode);
            args.Add("@shipDate", shipDate);

            // Unlike the other lookups, this one runs through a disposable Bx.DatabaseClient and
            // binds named @ parameters instead of "?" markers.
            using (Bx.DatabaseClient db = new Bx.DatabaseClient(DataSources.WeltaZo))
            {
                Object result = db.ExecuteScalar(query, args);

                // A null or DBNull result is treated as no surcharge.
                if (Database.IsNull(result)) return false;

                // The batch yields only 0 or 1 as an integer, so any positive value means a
                // surcharge applies.
                return (Int32)result > 0;
            }

        }
    }

    #endregion Internal Methods
}

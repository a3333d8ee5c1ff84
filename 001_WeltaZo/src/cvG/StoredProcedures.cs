/*
 * Reads and resets special-service charges and reads carrier-service facts for one shipment, each
 * found by site name, order number and shipment number through a chain of site, order and shipment
 * joins. Every query uses unnamed ? markers and never mentions the names passed to bi, so each
 * value reaches its marker only by the order of the bi calls on the Bx.CO collection.
 * SpecialServiceCharges zeroes charges on packages that are still open and sums the charges of one
 * named special service. ShipmentServiceQueries fills a ShipmentServiceInfo, and that object's
 * IsShipToCanada test depends on the country code the query supplies.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

namespace cvG
{
    internal sealed class SpecialServiceCharges
    {
        static SpecialServiceCharges()
        {
        }

        private SpecialServiceCharges()
        {
        }

        /// <summary>
        /// Sets SSPubCharge and SSNegCharge to zero on the special-service rows of every package in
        /// the identified shipment whose Status is not CLOSE, HOLD or SHIP; packages in those
        /// states keep their charges, and a shipment that matches no row changes nothing.
        /// </summary>
        public static void ResetOpenPackageCharges(ShipmentIdentifier identifier)
        {
            // The final join has no name filter, so rows for every special service are reset,
            // provided the matching rstSpecialServices row exists.
            string sql = @"
                           update rstPackageSpecialServices set SSPubCharge = 0, SSNegCharge = 0
                            from 
	                            rstSites 
	                            inner join rstOrders on SiteId = Site_Id and SiteName = ?
	                            inner join rstShipments on OrderId = Order_Id and OrderNumber = ? and ShipmentNumber = ?
	                            inner join rstPackages on ShipmentId = Shipment_Id  and [Status] not in ('CLOSE','HOLD','SHIP')
	                            inner join rstPackageSpecialServices on PackageId = Package_Id 
	                            inner join rstSpecialServices on SpecialServiceId = SpecialService_ID
                            ;
                            ";
            Bx.CO parameters = new Bx.CO();
            // Bound in the order of the three markers: site, order number, shipment number.
            // Swapping two of these calls would swap the values, because the names play no part in
            // matching.
            parameters.bi("@PackageSiteName", identifier.SiteName);
            parameters.bi("@PackageOrderNumber", identifier.OrderNumber);
            parameters.bi("@PackageShipmentNumber", identifier.ShipmentNumber);
            
            Bx.BY.Ck(DataSources.WeltaZo, sql, parameters);
        }
        /// <summary>
        /// Returns null when neither the package half nor the shipment half of the query finds the
        /// named special service.
        /// </summary>
        public static at.ms GetCharges(ShipmentIdentifier identifier, string specialServiceName)
        {
            // Each half fixes every grouping column to one value, so each half yields at most one
            // row and the union at most two. The literal 'P' or 'S' keeps UNION from merging a
            // package row with a shipment row. VOID packages are left out of the sums, so two
            // other packages carrying the service at 5.00 and 7.50 give TotalPubCharge 12.50.
            string sql = @"
                           select 
	                            SiteName,
	                            OrderNumber,
	                            ShipmentNumber,
	                            SpecialServiceName,
	                            Sum(SSPubCharge) as TotalPubCharge,
	                            Sum(SSNegCharge) as TotalNegCharge,
                                'P' as ChargeType
                            from 
	                            rstSites 
	                            inner join rstOrders on SiteId = Site_Id and SiteName = ?
	                            inner join rstShipments on OrderId = Order_Id and OrderNumber = ? and ShipmentNumber = ?
	                            inner join rstPackages on ShipmentId = Shipment_Id  and [Status] <> 'VOID'
	                            inner join rstPackageSpecialServices on PackageId = Package_Id 
	                            inner join rstSpecialServices on SpecialServiceId = SpecialService_ID and SpecialServiceName = ?
                            group by 
	                            SiteName,
	                            OrderNumber,
	                            ShipmentNumber,
	                            SpecialServiceName 
                            union
                            select 
	                            SiteName,
	                            OrderNumber,
	                            ShipmentNumber,
	                            SpecialServiceName,
	                            Sum(SSPubCharge) as TotalPubCharge,
	                            Sum(SSNegCharge) as TotalNegCharge,
                                'S' as ChargeType
                            from 
	                            rstSites 
	                            inner join rstOrders on SiteId = Site_Id and SiteName = ?
	                            inner join rstShipments on OrderId = Order_Id and OrderNumber = ? and ShipmentNumber = ?
	                            inner join rstShipmentSpecialServices on  ShipmentId = Shipment_Id 
	                            inner join rstSpecialServices on SpecialServiceId = SpecialService_ID and SpecialServiceName = ?
                            group by 
	                            SiteName,
	                            OrderNumber,
	                            ShipmentNumber,
	                            SpecialServiceName 
                            ";
            Bx.CO parameters = new Bx.CO();
            // The first four values fill the package half's markers and the last four fill the
            // shipment half's, each in SQL order (site, order, shipment, service name), so every
            // value is bound twice.
            parameters.bi("@SiteNamePkg", identifier.SiteName);
            parameters.bi("@OrderNumberPKg", identifier.OrderNumber);
            parameters.bi("@ShipmentNumberPkg", identifier.ShipmentNumber);
            parameters.bi("@SpecialServiceNamePkg", specialServiceName);
            parameters.bi("@SiteName", identifier.SiteName);
            parameters.bi("@OrderNumber", identifier.OrderNumber);
            parameters.bi("@ShipmentNumber", identifier.ShipmentNumber);
            parameters.bi("@SpecialServiceName", specialServiceName);

            using (IDataReader dr = Bx.BY.Cn(DataSources.WeltaZo, sql, parameters))
            {
                at.ms rs = new at.ms(specialServiceName);
                if (!dr.Read())
                {
                    return null;
                }
                // Only the first row is read. A package ('P') row puts TotalPubCharge into mx and
                // TotalNegCharge into mA; a shipment ('S') row leaves both unset here, and the
                // object is still returned.
                if (dr["ChargeType"].ToString() == "P")
                {
                    rs.mx = dr.GetDecimal(dr.GetOrdinal("TotalPubCharge"));
                    rs.mA = dr.GetDecimal(dr.GetOrdinal("TotalNegCharge"));
                }
                return rs;

            }

        }
    }

    internal sealed class ShipmentServiceQueries
    {
        static ShipmentServiceQueries()
        {
        }

        private ShipmentServiceQueries()
        {
        }
        /// <summary>
        /// A shipment that matches no row yields an object rather than null, with TotalPackages 0
        /// and IsInternational false, ServiceCode and ShipToCountryCode null and ServiceLevel 0.
        /// </summary>
        public static ShipmentServiceInfo GetShipmentServiceInfo(string siteName, string orderNumber, string shipmentNumber)
        {
            string sql = @"
                            select 
                                rstShipments.TotalPackages,
                                rstCarrierServices.ServiceCode,
                                rstCarrierServices.ServiceLevel,
                                rstCarrierServices.ServiceIndicator,
                                rstCountries.IsoAlpha2
                            from 
	                            rstSites 
	                            inner join rstOrders on SiteId = Site_Id and SiteName = ?
	                            inner join rstShipments on OrderId = Order_Id and OrderNumber = ? and ShipmentNumber = ?
                                inner join rstCarrierServices on CarrierServiceId = CarrierService_Id
                                inner join rstCountries on CountryId = ShipToCountry_Id 
                            ;
                            ";
            Bx.CO parameters = new Bx.CO();
            parameters.bi("@SiteName", siteName);
            parameters.bi("@OrderNumber", orderNumber);
            parameters.bi("@ShipmentNumber", shipmentNumber);
            
            using (IDataReader dr = Bx.BY.Cn(DataSources.WeltaZo, sql, parameters))
            {
                if (!dr.Read())
                {
                    return new ShipmentServiceInfo(siteName, orderNumber, shipmentNumber)
                           {
                               TotalPackages = 0,
                               IsInternational = false
                           };
                }

                // Ordinals 0 to 4 follow the select list, so reordering its columns means changing
                // these reads. IsInternational is true only for a ServiceIndicator of "I" in
                // either case.
                return new ShipmentServiceInfo(siteName, orderNumber, shipmentNumber)
                       {
                           TotalPackages = dr.GetInt32(0),
                           ServiceCode = dr.GetString(1),
                           ServiceLevel = dr.GetInt32(2),
                           IsInternational = dr.GetString(3).Equals("I", StringComparison.InvariantCultureIgnoreCase),
                           ShipToCountryCode = dr.GetString(4)
                       };
            }
        }
    }

    /// <summary>
    /// Site, order and shipment number are set once through private setters; any caller may set the
    /// other properties, as the initializers in GetShipmentServiceInfo do.
    /// </summary>
    internal class ShipmentServiceInfo
    {
        private string siteName;
        private string orderNumber;
        private string shipmentNumber;
        private string shipToCountryCode;
        private string serviceCode;
        private int serviceLevel;
        private int totalPackages;
        private bool isInternational;

        public ShipmentServiceInfo(string siteName, string orderNumber, string shipmentNumber)
        {
            this.SiteName = siteName;
            this.OrderNumber = orderNumber;
            this.ShipmentNumber = shipmentNumber;
        }

        public string SiteName
        {
            get
            {
                return this.siteName;
            }
            private set
            {
                this.siteName = value;
            }
        }
        public string OrderNumber
        {
            get
            {
                return this.orderNumber;
            }
            private set
            {
                this.orderNumber = value;
            }
        }
        public string ShipmentNumber
        {
            get
            {
                return this.shipmentNumber;
            }
            private set
            {
                this.shipmentNumber = value;
            }
        }
        public string ShipToCountryCode
        {
            get
            {
                return this.shipToCountryCode;
            }
            set
            {
                this.shipToCountryCode = value;
            }
        }
        public string ServiceCode
        {
            get
            {
                return this.serviceCode;
            }
            set
            {
                this.serviceCode = value;
            }
        }
        public int ServiceLevel
        {
            get
            {
                return this.serviceLevel;
            }
            set
            {
                this.serviceLevel = value;
            }
        }
        public int TotalPackages
        {
            get
            {
                return this.totalPackages;
            }
            set
            {
                this.totalPackages = value;
            }
        }
        public bool IsInternational
        {
            get
            {
                return this.isInternational;
            }
            set
            {
                this.isInternational = value;
            }
        }
        /// <summary>
        /// Compares without regard to case, so "ca" counts as Canada and "CAN" does not.
        /// </summary>
        public bool IsShipToCanada()
        {
            if (string.IsNullOrEmpty(this.ShipToCountryCode))
            {
                return false;
            }
            if (this.ShipToCountryCode.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

    }
}

namespace Zd
{
    using WeltaZo.Data;
    using WeltaZo.Integration.DataObjects.Rating;
    using LN;
    using Bx;
    using at;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using aAN;
#endif
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
    using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
    using WeltaZo.Integration.Exceptions;
    using System;
    using System.Linq;
    using System.Data;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// Rates by actual weight alone, rounded up to a whole pound (12.1 becomes 13). All dimensional
    /// fields are zero.
    /// </summary>
    internal class ActualWeightCalculator : WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator
    {
        public PackageWeight CalculateShipWeight(DateTime shipDateTime, decimal actualWeight, int length, int width, int height, int zone, bool? packageIsUnboxed)
        {
            return new PackageWeight
            {
                ActualWeight = actualWeight,
                DimHeight = 0,
                DimLength = 0,
                DimWeight = decimal.Zero,
                DimWeightFactor = 0,
                DimWidth = 0,
                ShipWeight = Math.Ceiling(actualWeight)
            };
        }
    }

    internal class DalsalorShippingRules : ShippingBindingInformation
    {
        private readonly WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode serviceConfig;

        public DalsalorShippingRules(Shipment shipment) : base(shipment)
        {
            var dsService = shipment.RequestedService.Item as SiteService;
            if (dsService != null)
            {
                serviceConfig = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(shipment.ShipmentIdentifier.SiteName, dsService.SiteServiceCode);
            }
        }

        /// <summary>
        /// An access-point destination is zoned by the access point's address only when it has both
        /// country and postal code. Otherwise the ship-to address is used.
        /// </summary>
        public override string GetDefaultManifestType()
        {
            App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(Shipment);

            if (specialServices.ContainsName("DALSALOR Access Point"))
            {
                if (Shipment.ReferenceAddresses != null)
                {
                    var accessPointAddress =
                        Shipment.ReferenceAddresses
                        .FirstOrDefault(x => x.AddressType == AddressType.AccessPoint);

                    if (accessPointAddress != null
                        && !string.IsNullOrEmpty(accessPointAddress.CountryName)
                        && !string.IsNullOrEmpty(accessPointAddress.PostalCode))
                    {
                        return WeltaZo.Carriers.Dalsalor.Routing.DalsalorRoutes.GetDalsalorRouteCode(accessPointAddress.CountryName, accessPointAddress.PostalCode, GetDefaultShipDate());
                    }
                }
            }

            return WeltaZo.Carriers.Dalsalor.Routing.DalsalorRoutes.GetDalsalorRouteCode(Shipment.ShipToAddress.CountryName, Shipment.ShipToAddress.PostalCode, GetDefaultShipDate());
        }

        /// <summary>
        /// Uses the service type code for a domestic service. Otherwise it falls back
        /// to the commit table query.
        /// </summary>
        public bool IsSaturdayDeliveryAvailable()
        {
            if (serviceConfig != null && !serviceConfig.IsInternational)
            {
                return HasSaturdayCommit(serviceConfig.ServiceCode, Shipment.ShipToAddress.PostalCode, Shipment.ShipToAddress.City);
            }

            return this.HasSaturdayCommitTime();
        }

        bool HasSaturdayCommit(string serviceTypeCode, string destinationZip, string destinationArea)
        {
            return WeltaZo.Carriers.Dalsalor.Routing.DalsalorRoutes.AllowsSaturdayCommitment(serviceTypeCode, destinationZip, destinationArea);
        }

        /// <summary>
        /// The positional ? markers are bound in the order the parameters are added, so the names
        /// are labels only. Reordering the adds breaks the query. Branch 1 matches the city or ALL
        /// POINTS; branch 2 matches ALL OTHER POINTS, and order by 1 puts an exact match first.
        /// </summary>
        bool HasSaturdayCommitTime()
        {
            const
            string
                sqlSatCommitTime = @"
                            select 
                                1 as pos, v.SatCommitTime
                            from 
                            (select 
                                BeginZip, EndZip, City, CommitTime,SatCommitTime
                            FROM
                                rstCarriers
                                inner join rstCarrierServices on CarrierId = Carrier_ID and CarrierAbbreviation = 'DALSALOR'  
                                inner join rstRouteDALSALORAirCommit on CarrierServiceID = CarrierService_Id  and ServiceCode = ?
                                inner join rstCountries on CountryName = ? and ShipToCountry_ID = CountryID 
                            where 
                                rstRouteDALSALORAirCommit.EffectiveDate <= ? and case when rstRouteDALSALORAirCommit.ExpirationDate is null then ? else rstRouteDALSALORAirCommit.ExpirationDate end >= ? and
                                EndZip >= ?
                            ) v
                            where 
                                    ? between BeginZip and EndZip and 
	                                case when City = 'ALL POINTS' then ? else City end = ?
                            union 
                            select 
                                2 as pos, v.SatCommitTime
                            from 
                            (select 
                                BeginZip, EndZip, City, CommitTime,SatCommitTime
                            FROM
                                rstCarriers
                                inner join rstCarrierServices on CarrierId = Carrier_ID and CarrierAbbreviation = 'DALSALOR'  
                                inner join rstRouteDALSALORAirCommit on CarrierServiceID = CarrierService_Id  and ServiceCode = ?
                                inner join rstCountries on CountryName = ? and ShipToCountry_ID = CountryID 
                            where 
                                rstRouteDALSALORAirCommit.EffectiveDate <= ? and case when rstRouteDALSALORAirCommit.ExpirationDate is null then ? else rstRouteDALSALORAirCommit.ExpirationDate end >= ? and
                                EndZip >= ?
                            ) v
                            where 
                                    ? between BeginZip and EndZip and 
	                                City = 'ALL OTHER POINTS'
                            order by 1

                    ";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@ServiceCode", (object)this.ServiceCode);
            parameters.Add("@ShipToCountry", this.Shipment.ShipToAddress.CountryName);
            parameters.Add("@Date", (object)DateTime.Today);
            parameters.Add("@Date2", (object)DateTime.Today);
            parameters.Add("@Date3", (object)DateTime.Today);
            parameters.Add("@EndZipCode", (object)TruncateZip(this.Shipment.ShipToAddress.PostalCode, 5));
            parameters.Add("@BeginZipCode", (object)TruncateZip(this.Shipment.ShipToAddress.PostalCode, 5));
            parameters.Add("@CityA", (object)this.Shipment.ShipToAddress.City);
            parameters.Add("@CityB", (object)this.Shipment.ShipToAddress.City);
            parameters.Add("@ServiceCodeB", (object)this.ServiceCode);
            parameters.Add("@ShipToCountryB", this.Shipment.ShipToAddress.CountryName);
            parameters.Add("@DateB", (object)DateTime.Today);
            parameters.Add("@Date2B", (object)DateTime.Today);
            parameters.Add("@Date3B", (object)DateTime.Today);
            parameters.Add("@EndZipCodeB", (object)TruncateZip(this.Shipment.ShipToAddress.PostalCode, 5));
            parameters.Add("@BeginZipCodeB", (object)TruncateZip(this.Shipment.ShipToAddress.PostalCode, 5));
            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, sqlSatCommitTime, parameters))
            {
                // No matching route counts as Saturday delivery being available. A blank
                // SatCommitTime on the first row counts as unavailable.
                if (!reader.Read())
                    return true;
                return reader["SatCommitTime"].ToString().Trim().Length > 0;
            }
        }


        /// <summary>
        /// Prefers the carrier code, and falls back to the site code only when the carrier code is
        /// null. It throws if the requested service is not a SiteService.
        /// </summary>
        string ServiceCode
        {
            get
            {
                SiteService dsService = Shipment.RequestedService.Item as SiteService;
                if (dsService != null)
                {
                    return dsService.CarrierServiceCode == null
                            ? dsService.SiteServiceCode
                            : dsService.CarrierServiceCode;
                }

                throw new WeltaZoException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "RequestedService"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
        }

        /// <summary>
        /// Keeps the first five characters, so "12345-6789" becomes "12345". Shorter, null or empty
        /// input is returned unchanged.
        /// </summary>
        private static string TruncateZip(string zip, int length)
        {
            if (string.IsNullOrEmpty(zip))
                return zip;
            if (zip.Length < length)
                return zip;
            return zip.Substring(0, length);
        }

    }
}

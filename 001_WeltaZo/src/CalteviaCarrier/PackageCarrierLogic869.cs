using System;
using System.Collections.Generic;
using System.Linq;
using App.ServiceCaching;
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using RatingLookups;

namespace CalteviaCarrier
{
    class PackageServiceResolver : CarrierShipperBase
    {
        public PackageServiceResolver(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
        {
        }

        protected override string BuildTrackingNumber()
        {
            return (new CalteviaTrackingNumberGenerator(gC, gE)).BuildTrackingNumber();
        }

        protected override List<SpecialService> GetAvailableSpecialServices()
        {
            List<SpecialService> availableServices = new List<SpecialService>();

            foreach (SpecialService item in new SiteServiceData(gC.SiteName, gQ(gC)).aeX(gC, gE))
            {
                // Services this package already has are left out.
                if (!gC.HasPackageSpecialService(gE.PackageIdentifier.PackageNumber, item.SpecialServiceName))
                {
                    availableServices.Add(item);
                }
            }

            return availableServices;
        }

        protected override string GetServiceCode()
        {
            if (gC.ShipmentInfo.RequestedService.Item is SiteService siteService)
            {
                SiteServiceData serviceData = new SiteServiceData(gC.SiteName, siteService.SiteServiceCode);
                if (serviceData != null)
                {
                    bor.PostalRules.PostalCodeRule postalCodeRule = bor.PostalRules.gZ(serviceData.kw, gC.ShipmentInfo.ShipToAddress.PostalCode);
                    if (postalCodeRule != null)
                    {
                        return postalCodeRule.cbq;
                    }
                }
            }

            // This is reached when there is no site service or no postal rule matches the ship-to
            // postal code.
            return base.GetServiceCode();
        }
    }


    class SiteServiceRate : CarrierSiteBase
    {
        public SiteServiceRate(string siteName, string siteServiceCode, string siteAccountNumber) : base(siteName, siteServiceCode, siteAccountNumber)
        {
        }

        public SiteServiceRate(CarrierServiceInfo info) : base(info)
        {
        }

        protected override decimal GetRate(DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            return base.MF(shipDate, serviceCode, actualWeight);
        }
    }

    class CalteviaTrackingNumberGenerator : ShipmentPackageBase
    {
        public CalteviaTrackingNumberGenerator(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
        {
        }

        public override string BuildTrackingNumber()
        {
            // A null billing account becomes "000"; shorter values are left-padded to three digits
            // and longer ones are kept whole, so the prefix can exceed three characters.
            string accountNumber = (this.bo<WeltaZo.Integration.DataObjects.Management.PmdAccountProperties>().BillingAccountNumber  ?? string.Empty).PadLeft(3, '0');
            // The last digit of the year plus a three-digit day of year. For a year ending in 7
            // and day 45, this gives "7045".
            string datePart = string.Format("{0}{1:d3}", gE.ShipDateTime.Date.Year % 10, gE.ShipDateTime.Date.DayOfYear);
            // Left-padded to ten digits but never truncated. Account "12", date part "7045" and
            // sequence 123 give "01270450000000123".
            string sequence = Ex.IdentifierGenerator.EW().ToString().PadLeft(10, '0');
            string trackingNumber = accountNumber + datePart + sequence;

            // Uniqueness is checked only against packages on the same shipping day. A collision
            // throws and is not retried.
            if (TrackingNumberExists(gE.ShipDateTime.Date, trackingNumber))
            {
                throw new CarrierModuleException("Unable to allocate tracking number for Caltevia package");
            }

            return trackingNumber;
        }

        protected bool TrackingNumberExists(DateTime shipDate, string trackingNumber)
        {
            // Style 112 turns the date into yyyymmdd, which is compared as an integer shipping day
            // ID.
            string sql = @"if exists(
	select 
			1
		from 
			rstShipments (nolock)  
			inner join rstPackages (nolock) on ShipmentID = Shipment_ID
			inner join rstShippingDay (nolock) on ShippingDayID = ShippingDay_ID     
		where 
			ShippingDayID = cast(convert(varchar,?,112) as int) 
			and TrackingNumber = ?
) begin 
	select 1 
end else begin 
	select 0 
end 
                    ";

            // The query uses positional "?" markers, so the ship date must be added before the
            // tracking number.
            WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
            parameters.Add("@ShipDate", shipDate);
            parameters.Add("@TrackingNumber", trackingNumber);

            object records = WeltaZo.Data.Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);
            // A null or DBNull result counts as "not found".
            return ((records != null) && (records != DBNull.Value) && ((int)records > 0));

        }

    }
}

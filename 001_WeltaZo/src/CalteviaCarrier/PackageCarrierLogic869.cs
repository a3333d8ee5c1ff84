/*
 * Supplies carrier-specific overrides for a package shipper, a weight calculator and a
 * tracking-number builder. The shipper hands tracking-number creation to
 * CalteviaTrackingNumberGenerator. It drops special services already on the package, and it takes
 * a route sort code from the requested site service and the ship-to postal code, falling back to
 * the base route. The generator joins account, date and sequence parts, then checks the database
 * for the same number on the same ship day before returning it.
 */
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
    class PackageServiceResolver : WeltaZo.Core.Processing.PackageShipper
    {
        public PackageServiceResolver(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
        {
        }

        protected override string AssignTrackingNumber()
        {
            return (new CalteviaTrackingNumberGenerator(Shipment, Package)).BuildProNumber();
        }

        protected override List<SpecialService> GetSpecialServices()
        {
            List<SpecialService> availableServices = new List<SpecialService>();

            // The qualifier is built from the site name and service code, and any service already
            // recorded on this package number is skipped, so an empty list comes back when every
            // qualifying service is already applied.
            foreach (SpecialService item in new blO.PmdSpecialServiceQualifier(Shipment.SiteName, GetServiceCode(Shipment)).GetSpecialServices(Shipment, Package))
            {
                if (!Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, item.SpecialServiceName))
                {
                    availableServices.Add(item);
                }
            }

            return availableServices;
        }

        protected override string GetRouteCode()
        {
            // Only a SiteService request gets a route lookup; other item types, or a postal code
            // with no matching route, use the base route code.
            if (Shipment.ShipmentInfo.RequestedService.Item is SiteService siteService)
            {
                blO.PmdSpecialServiceQualifier serviceData = new blO.PmdSpecialServiceQualifier(Shipment.SiteName, siteService.SiteServiceCode);
                if (serviceData != null)
                {
                    WeltaZo.Management.PMD.PmdRouteManager.PmdRoute postalCodeRule = WeltaZo.Management.PMD.PmdRouteManager.GetRoute(serviceData.ServiceCode, Shipment.ShipmentInfo.ShipToAddress.PostalCode);
                    if (postalCodeRule != null)
                    {
                        return postalCodeRule.SortCode;
                    }
                }
            }

            return base.GetRouteCode();
        }
    }


    class SiteServiceRate : LN.WeightCalculator
    {
        public SiteServiceRate(string siteName, string siteServiceCode, string siteAccountNumber) : base(siteName, siteServiceCode, siteAccountNumber)
        {
        }

        public SiteServiceRate(Fz.CarrierServiceInfo info) : base(info)
        {
        }

        protected override decimal GetShipWeight(DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            // Ship weight goes through the base class's contract weight calculation instead of the
            // default rule.
            return base.GetContractShipWeight(shipDate, serviceCode, actualWeight);
        }
    }

    class CalteviaTrackingNumberGenerator : ShipmentPackageBase
    {
        public CalteviaTrackingNumberGenerator(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
        {
        }

        public override string BuildProNumber()
        {
            // A null billing account becomes empty and pads to "000"; PadLeft never shortens, so a
            // longer account keeps all its digits and the total length grows.
            string accountNumber = (this.GetVendorProperties<WeltaZo.Integration.DataObjects.Management.PmdAccountProperties>().BillingAccountNumber  ?? string.Empty).PadLeft(3, '0');
            // The last digit of the year is followed by the three-digit day of year, so day 42 of
            // a year ending in 5 gives "5042".
            string datePart = string.Format("{0}{1:d3}", Package.ShipDateTime.Date.Year % 10, Package.ShipDateTime.Date.DayOfYear);
            string sequence = Ex.IdentifierGenerator.EW().ToString().PadLeft(10, '0');
            string trackingNumber = accountNumber + datePart + sequence;

            // A duplicate on the same ship day throws instead of retrying with a new sequence.
            if (TrackingNumberExists(Package.ShipDateTime.Date, trackingNumber))
            {
                throw new CarrierModuleException("Unable to allocate tracking number for Caltevia package");
            }

            return trackingNumber;
        }

        protected bool TrackingNumberExists(DateTime shipDate, string trackingNumber)
        {
            // Style 112 turns the ship date into yyyymmdd, and the cast to int is compared with
            // ShippingDayID, so the check is limited to that one shipping day.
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

            WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
            parameters.Add("@ShipDate", shipDate);
            parameters.Add("@TrackingNumber", trackingNumber);

            object records = WeltaZo.Data.Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);
            // A null or DBNull result counts as not found; any other result is cast to int, and
            // only a positive value means the number exists.
            return ((records != null) && (records != DBNull.Value) && ((int)records > 0));

        }

    }
}

/*
 * Rates one package of a shipment for a site-level service. It reads the requested service, the
 * site account, both addresses and the package measurements from the shipment, passes them to a
 * CwtPackageRateCalculator, and returns that calculator's rate unchanged.
 */
using App.ServiceCaching;
using App.Shipping.Support;
using CwtRating;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace Shipping.SiteRating
{
    internal class SitePackageRater : WeltaZo.Core.Processing.PackageShipper
    {
        ///<inheritdoc/>
        public SitePackageRater(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
        {
        }

        protected override PackageRate GetRate()
        {
            // The as cast gives null both when Item is absent and when it holds another type, so
            // the check below covers both cases.
            SiteService serviceDetail = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            if (serviceDetail == null)
            {
                throw new CarrierModuleException("Shipping Service expected but not found");
            }

            // The constructor arguments are positional, so their order matters. The ship time is
            // cut to its date by .Date. The weight calculator gets the same site name, service
            // code and account number as the rate calculator.
            var rateRequest = new CwtPackageRateCalculator(
                Shipment.SiteName,
                serviceDetail.SiteServiceCode,
                serviceDetail.CarrierAbbreviation,
                Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                Shipment.ShipmentInfo.ShipToAddress.City,
                Shipment.ShipmentInfo.ShipToAddress.State,
                Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                Shipment.ShipmentInfo.ShipToAddress.CountryName,
                Shipment.ShipmentInfo.ShipFromAddress.CountryName,
                CountryIsoType.Alpha2,
                this.Package.ActualWeight,
                this.Package.Length,
                this.Package.Width,
                this.Package.Height,
                this.Package.ShipDateTime.Date,
                new LN.WeightCalculator(
                    this.Shipment.SiteName,
                    serviceDetail.SiteServiceCode,
                    this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber)
            );

            return rateRequest.GetRate();
        }

		/// <summary>
		/// The body is empty, so nothing is added to the shipment or package audit data here.
		/// </summary>
		protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
		{
        }
    }
}

#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Dhl.Proxy.ShipmentRequest;
using WeltaZo.Carriers.Dhl.Proxy.ShipmentResponse;
#endif
using System;
using System.Linq;

namespace DhlCarrierIntegration
{
    using cd = WeltaZo.Core;
    using dm = WeltaZo.Integration.DataObjects.Management;
    using rt = WeltaZo.Integration.DataObjects.Rating;
    using ex = WeltaZo.Integration.Exceptions;
    using sp = WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using ShipmentPackageResultDownload = WeltaZo.Integration.DataObjects.Shipping.ShipmentPackageResultDownload;
#endif

    /// <summary>
    /// Package provider for waybill services, created by DhlCarrierFactory. Rating goes through
    /// CwtRating.CwtPackageRateCalculator.
    /// </summary>
    internal class DhlShipmentRateRequest : WeltaZo.Core.Processing.PackageShipper
    {
        #region Protected members

        protected WeltaZo.Integration.Managers.Site Site;
        protected cd.Shipment RequestShipment;

        protected WeltaZo.Integration.DataObjects.Management.Account CarrierAccount;

        protected WeltaZo.Integration.DataObjects.Rating.AddressInfo OriginAddress;
        protected WeltaZo.Integration.DataObjects.Rating.AddressInfo DestinationAddress;

        protected WeltaZo.Integration.DataObjects.Shipping.SiteService SiteServiceInfo;

        protected Fz.CarrierServiceInfo ServiceInfo;
        protected WeltaZo.Integration.DataObjects.Shipping.Package RequestPackage;

        protected readonly WeltaZo.Integration.DataObjects.Management.DhlAccountProperties AccountProperties;

        #endregion Protected members

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DhlShipmentRateRequest(cd.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
            : base(shipment, package)
        {
            this.Site = at.dD.dK.eA(shipment.SiteName);

            // Precondition: RequestedService.Item must be a SiteService. Otherwise the 'as' cast
            // yields null and the next line throws NullReferenceException.
            WeltaZo.Integration.DataObjects.Shipping.SiteService siteService = shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
            ServiceInfo = Fz.CarrierServiceInfo.GetCarrierService(Site.SiteName, siteService.SiteServiceCode);
            this.SiteServiceInfo = App.Shipping.Support.ShipmentHelpers.fW(Site.FindWSService(siteService.SiteServiceCode));

            // The account is looked up under the carrier abbreviation from the service info, not
            // one taken from the shipment.
            this.CarrierAccount = Site.GetAccountByIdentifier(ServiceInfo.CarrierAbbreviation, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);

            this.AccountProperties = this.CarrierAccount.AccountProperties.Item as dm.DhlAccountProperties;

            // Both addresses come from the shipment and are tagged with the US ISO type.
            OriginAddress = new WeltaZo.Integration.DataObjects.Rating.AddressInfo() { City = shipment.ShipmentInfo.ShipFromAddress.City, Country = shipment.ShipmentInfo.ShipFromAddress.CountryName, State = shipment.ShipmentInfo.ShipFromAddress.State, Zip = shipment.ShipmentInfo.ShipFromAddress.PostalCode, CountryIsoType = WeltaZo.Integration.DataObjects.Rating.CountryIsoType.US };
            DestinationAddress = new WeltaZo.Integration.DataObjects.Rating.AddressInfo() { City = shipment.ShipmentInfo.ShipToAddress.City, State = shipment.ShipmentInfo.ShipToAddress.State, Country = shipment.ShipmentInfo.ShipToAddress.CountryName, CountryIsoType = WeltaZo.Integration.DataObjects.Rating.CountryIsoType.US, Zip = shipment.ShipmentInfo.ShipToAddress.PostalCode };

            // ha and GetPackageCustomsValue read these two fields.
            this.RequestShipment = shipment;
            this.RequestPackage = package;
        }

        #endregion Constructors

        #region Protected members

        /// <summary>
        /// Creates a single rate instance.
        /// </summary>
        /// <returns>Rate</returns>
        protected override WeltaZo.Integration.DataObjects.Rating.PackageRate GetRate()
        {
            // Only the ship-from country name is used from the origin. The ship date is passed
            // without its time of day.
            var controller = new CwtRating.CwtPackageRateCalculator(Site.SiteName,
                                            SiteServiceInfo.SiteServiceCode,
                                            SiteServiceInfo.CarrierAbbreviation,
                                            CarrierAccount.AccountName,
                                            CarrierAccount.AccountNumber,
                                            RequestShipment.ShipmentInfo.ShipToAddress.AddressLine1,
                                            RequestShipment.ShipmentInfo.ShipToAddress.City,
                                            RequestShipment.ShipmentInfo.ShipToAddress.State,
                                            RequestShipment.ShipmentInfo.ShipToAddress.PostalCode,
                                            RequestShipment.ShipmentInfo.ShipToAddress.CountryName,
                                            RequestShipment.ShipmentInfo.ShipFromAddress.CountryName,
                                            rt.CountryIsoType.US,
                                            RequestPackage.ActualWeight,
                                            RequestPackage.Length,
                                            RequestPackage.Width,
                                            RequestPackage.Height,
                                            RequestPackage.ShipDateTime.Date,
                                            null
                            );
            return controller.GetRate();
        }
        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
        }

        #endregion Protected members

        /// <summary>
        /// Uses the "Customs Value" special service amount when it is present and parses. Otherwise
        /// it sums value times quantity over the commodities and rounds to two places, midpoint
        /// away from zero. For example, 3 x 4.25 plus 2 x 1.10 gives 14.95.
        /// </summary>
        private float GetPackageCustomsValue()
        {
            float customsValue = 0;
            App.Shipping.Support.ShipmentReferenceLookup packageSpecialServicesCollection = new App.Shipping.Support.ShipmentReferenceLookup(RequestShipment.ShipmentInfo, RequestPackage);
            if (packageSpecialServicesCollection != null)
            {
                // The service name match ignores case.
                App.Shipping.Support.ReferenceValue customsValueSpecialService = packageSpecialServicesCollection.FirstOrDefault(x => string.Compare(x.ServiceName, "Customs Value", true) == 0);

                // An amount that does not parse falls through to the commodity total.
                if (customsValueSpecialService != null && float.TryParse(customsValueSpecialService.Amount, out customsValue))
                {
                    // Returned as parsed, without the two-place rounding applied to the commodity
                    // total.
                    return customsValue;
                }
            }
            // With no commodities and no usable customs value service, the result is 0.
            if (RequestPackage.PackageCommodityList != null && RequestPackage.PackageCommodityList.Count() > 0)
            {
                foreach (WeltaZo.Integration.DataObjects.Shipping.PackageCommodity commodity in RequestPackage.PackageCommodityList)
                {
                    customsValue += Convert.ToSingle(commodity.CommodityValue * commodity.CommodityQuantity);
                }
            }
            return (float)Math.Round(customsValue, 2, MidpointRounding.AwayFromZero);
        }
    }
}

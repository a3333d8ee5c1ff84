/*
 * Rates and ships ground freight packages through GroundFreightManager, using site, service and
 * account data looked up by site name. GroundFreightRateProvider does every lookup and the
 * ship-weight calculation in its constructor and keeps the results in readonly fields. GetRate
 * then only opens a manager, asks for a rate and maps the response into a PackageRate.
 * GroundFreightShipper resolves GgiAccountProperties and the site service when it is built.
 * ApplyCarrierResults then creates the carrier shipment, recomputes the ship weight and writes
 * weights, tracking number, route code, zone and label into the audit results. Both constructors
 * throw when no GgiAccountProperties is found, so an instance always holds an account.
 */
using System;
using System.Linq;
using WeltaZo.Business.Rating;
using WeltaZo.Business.Shipping;
using WeltaZo.Business.Sites;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using Address = WeltaZo.Integration.DataObjects.Shipping.Address;
using Country = WeltaZo.Integration.DataObjects.Rating.Country;
using AccountIdentifier = WeltaZo.Integration.DataObjects.Rating.AccountIdentifier;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using SiteServiceInfo = WeltaZo.Integration.DataObjects.Management.SiteService;
using SiteServiceEntity = WeltaZo.Integration.DataObjects.Management.SiteService;

namespace WeltaZo.Business.Providers
{
    /// <summary>
    /// Each instance rates one package for one ship-to address, site service and ship date. All its
    /// state is readonly and set in the constructor, so other inputs need a new instance.
    /// </summary>
    internal class GroundFreightRateProvider : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
    {
        #region [[ Constructor ]]

        /// <summary>
        /// Initializes package rating, service lookups and account lookup.
        /// </summary>
        /// <param name="siteName">The site name.</param>
        /// <param name="siteServiceCode">The service code.</param>
        /// <param name="carrierAbbreviation">The carrier abbreviation.</param>
        /// <param name="siteAccountName">The account name.</param>
        /// <param name="siteAccountNumber">The account number.</param>
        /// <param name="shipToStreetAddress">The ship to street address.</param>
        /// <param name="shipToCity">The ship to city.</param>
        /// <param name="shipToState">The ship to state.</param>
        /// <param name="shipToZip">The ship to zip code.</param>
        /// <param name="shipToCountry">The ship to country.</param>
        /// <param name="originCountry">The origin country.</param>
        /// <param name="countryIsoType">Type of the country.</param>
        /// <param name="actualWeight">The package actual weight.</param>
        /// <param name="length">The package length.</param>
        /// <param name="width">The package width.</param>
        /// <param name="height">The package height.</param>
        /// <param name="shipDate">The shipping date.</param>
        /// <param name="declaredValue">The package declare value.</param>
        /// <param name="isResidential">Is the delivery location a residential address.</param>
        /// <param name="isSaturdayDelivery">Is Saturday delivery applicable.</param>
        /// <exception cref="RatingException">The exception thrown when Account.AccountProperties.GgiAccountProperties is null</exception>
        public GroundFreightRateProvider
        (
            string siteName,
            string siteServiceCode,
            string carrierAbbreviation,
            string siteAccountName,
            string siteAccountNumber,
            string shipToStreetAddress,
            string shipToCity,
            string shipToState,
            string shipToZip,
            string shipToCountry,
            string originCountry,
            CountryIsoType countryIsoType,
            decimal actualWeight,
            int length,
            int width,
            int height,
            DateTime shipDate,
            decimal declaredValue,
            bool isResidential,
            bool isSaturdayDelivery
        )
        {
            ShipDate = shipDate;
            // The country is resolved first because ShipTo stores its ISO alpha-2 code. The
            // address is always marked Alpha2, whatever countryIsoType the caller passed.
            ShipToCountry = RatingLookups.CountryLookup.ResolveCountry(shipToCountry, countryIsoType);
            ShipTo = new AddressInfo
            {
                City = shipToCity,
                State = shipToState,
                Zip = shipToZip,
                Country = ShipToCountry.IsoAlpha2,
                CountryIsoType = CountryIsoType.Alpha2,
                IsResidential = isResidential,
                IsSaturdayDelivery = isSaturdayDelivery
            };

            // DeclaredValue is rounded to two places with decimal.Round's default banker's
            // rounding: 12.345 becomes 12.34 and 12.355 becomes 12.36.
            PackageInfo = new PackageInfo
            {
                ActualWeight = actualWeight,
                DimHeight = height,
                DimLength = length,
                DimWidth = width,
                DeclaredValue = decimal.Round(declaredValue, 2)
            };

            // ServiceInfo and SiteService come from the same FindWSService lookup of the site
            // service code. MapRateResult reads the carrier code and description from SiteService
            // and the site code and description from ServiceInfo.
            ServiceInfo = at.dD.dK.eA(siteName).FindWSService(siteServiceCode);
            SiteService = at.dD.dK.eA(siteName).FindWSService(siteServiceCode);
            // This line must follow the PackageInfo assignment because it reads PackageInfo. The
            // ship weight is computed once here with zone 0 and the flag false, and GetShipWeight
            // returns this cached result.
            PackageWeight = new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber).CalculateShipWeight(shipDate, PackageInfo.ActualWeight, PackageInfo.DimLength, PackageInfo.DimWidth, PackageInfo.DimHeight, 0, false);

            var site = at.dD.dK.eA(siteName);
            OriginAddress = site.SiteAddress;

            // AccountIdentifier takes the carrier, name and number from the account the site
            // returns, not from the constructor arguments.
            var account = site.GetAccountByIdentifier(carrierAbbreviation, siteAccountName, siteAccountNumber);
            AccountIdentifier = new AccountIdentifier
            {
                SiteName = siteName,
                CarrierAbbreviation = account.CarrierAbbreviation,
                SiteAccountName = account.AccountName,
                SiteAccountNumber = account.AccountNumber
            };

            // The as cast gives null when the account's properties are of another type. The check
            // below turns that into a RatingException, so construction fails instead of producing
            // a provider without an account.
            Account = account.AccountProperties.Item as GgiAccountProperties;

            if (Account == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GgiAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
        }

        #endregion

        #region ['Methods']


        /// <summary>
        /// Gets the pkg rate.
        /// </summary>
        /// <returns>Rate information for the package.</returns>
        public PackageRate GetRate()
        {
            // A new manager is created on each call and disposed after the response has been
            // mapped, because MapRateResult runs inside the using block.
            using (var manager = new GroundFreightManager(Account))
            {
                var result                  = manager.GetRate(ServiceInfo, OriginAddress, ShipTo, ShipDate, PackageInfo);
                return MapRateResult(result);
            }
        }

        public PackageWeight GetShipWeight()
        {
            return PackageWeight;
        }

        private PackageRate MapRateResult(CalculateRateResponseDetails result)
        {
            // The published and negotiated rates are both set to the response Subtotal. A Subtotal
            // of 85.40 gives a PubRate and a NegRate of 85.40. The zone is fixed at 0 and the
            // route code is empty.
            var rateResult = new PackageRate
            {
                PubRate = result.Subtotal,
                NegRate = result.Subtotal,
                CarrierAbbreviation = ServiceInfo.CarrierAbbreviation,
                CarrierServiceCode = SiteService.CarrierServiceCode,
                CarrierServiceDescription = SiteService.CarrierServiceDescription,
                SiteServiceCode = ServiceInfo.SiteServiceCode,
                SiteServiceDescription = ServiceInfo.SiteServiceDescription,
                SiteName = AccountIdentifier.SiteName,
                ShipDate = ShipDate,
                ServiceLevel = App.Shipping.Support.ShipmentHelpers.fr(SiteService.ServiceLevel),
                Zone = new Zone { ZoneNumber = 0 },
                RouteCode = string.Empty,
                PackageWeight = new PackageWeight
                {
                    ActualWeight = PackageInfo.ActualWeight,
                    DimHeight = PackageInfo.DimHeight,
                    DimLength = PackageInfo.DimLength,
                    DimWidth = PackageInfo.DimWidth,
                    ShipWeight = GetShipWeight().ShipWeight,
                },
                AccountIdentifier = new AccountIdentifier()
            };

            // Each identifier value is copied into a fresh AccountIdentifier, so the returned rate
            // does not share the provider's instance.
            rateResult.AccountIdentifier.SiteName                       = AccountIdentifier.SiteName;
            rateResult.AccountIdentifier.CarrierAbbreviation            = AccountIdentifier.CarrierAbbreviation;
            rateResult.AccountIdentifier.SiteAccountNumber              = AccountIdentifier.SiteAccountNumber;
            rateResult.AccountIdentifier.SiteAccountName                = AccountIdentifier.SiteAccountName;

            return rateResult;
        }

        #endregion

        #region [[ Fields ]]

        /// <summary>
        /// These fields are set only in the constructor and are read by GetRate, GetShipWeight and
        /// MapRateResult.
        /// </summary>
        protected readonly SiteServiceEntity SiteService;
        protected readonly Address OriginAddress;
        protected readonly PackageWeight PackageWeight;
        protected readonly DateTime ShipDate;
        protected readonly AddressInfo ShipTo;
        protected readonly Country ShipToCountry;
        protected readonly SiteServiceInfo ServiceInfo;
        protected readonly PackageInfo PackageInfo;
        protected readonly AccountIdentifier AccountIdentifier;
        protected readonly GgiAccountProperties Account;


        #endregion
    }

    /// <summary>
    /// Overrides ApplyCarrierResults from PackageShipper to fill the shipment and package audit
    /// data from a ground freight shipment.
    /// </summary>
    internal class GroundFreightShipper : WeltaZo.Core.Processing.PackageShipper
    {
        #region [[ Constructor ]]

        public GroundFreightShipper(Shipment shipment, Package package) : base(shipment, package)
        {
            // GetAccountProperties is virtual, so a derived shipper can change how the account is
            // found. A null result, such as when the shipment has no site account, stops
            // construction with a ManagementException.
            accountProperties = GetAccountProperties();

            if (accountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GgiAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // The requested service is read as a shipping SiteService. Its code is then looked up
            // on the shipment's site to get the management service record that CreateShipment
            // receives.
            var siteService             = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            siteServiceInfo             = at.dD.dK.eA(Shipment.SiteName).FindWSService(siteService.SiteServiceCode);
        }

        #endregion

        /// <summary>
        /// The steps run in this order while the manager is open: create the carrier shipment,
        /// compute the weights, fill the results, then apply the label.
        /// </summary>
        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
           using (var manager = new GroundFreightManager(accountProperties))
            {
                var workstation                     = GetWorkstation(Shipment.ShipmentInfo.ShippedAtWorkstation);
                var shipment                        = manager.CreateShipment(siteServiceInfo, Shipment.ShipmentInfo, Package, workstation);
                // The ship weight is recalculated from the package's own ship date, weight and
                // dimensions, with the zone number of Rate and the flag false.
                var packageRating                   = new LN.WeightCalculator(Shipment.SiteName, this.siteServiceInfo.SiteServiceCode, this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
                var packageWeight                   = packageRating.CalculateShipWeight(Package.ShipDateTime.Date, Package.ActualWeight, Package.Length, Package.Width, Package.Height,
                                                            Rate.Zone.ZoneNumber, false);

                packageResults.ShipResult.DimWeightFactor = packageWeight.DimWeightFactor;
                packageResults.ShipResult.DimWeight       = packageWeight.DimWeight;
                packageResults.ShipResult.ShipWeight      = packageWeight.ShipWeight;
                // A null tracking number is stored as an empty string. The route code is copied as
                // it comes, and the shipment zone is always set to 0.
                packageResults.ShipResult.TrackingNumber  = shipment.TrackingNumber ?? string.Empty;

                shipmentResults.ShipResult.RouteCode    = shipment.RouteCode;
                shipmentResults.ShipResult.Zone         = 0;

                // The created shipment's label image bytes and freight details are passed to the
                // label writer together with the package results.
                var labelWriter                             = new GroundFreightLabelWriter();
                labelWriter.ApplyLabel
                (
                    packageResults,
                    shipment.LabelImageBinary,
                    shipment.FreightDetails
                );
            }
        }

        /// <summary>
        /// Chooses the label format from the workstation's first peripheral whose type is Label
        /// Printer, compared without regard to case. The name Png or pdf gives Png or Pdf, and any
        /// other non-empty name, such as Zebra, gives EPL. EPL is also returned when the station,
        /// its peripherals, a label printer or the printer's name is missing.
        /// </summary>
        private LabelType GetWorkstation(string workstation)
        {
            var station = at.dD.dK.ea.dwI(workstation);
            if (station != null && station.Peripherals != null)
            {
                var labelPrinterPeripheral = station.Peripherals.FirstOrDefault(x => x.PeripheralType.Equals("Label Printer", StringComparison.InvariantCultureIgnoreCase));
                if (labelPrinterPeripheral != null && !string.IsNullOrEmpty(labelPrinterPeripheral.PeripheralName))
                {
                    if (labelPrinterPeripheral.PeripheralName.Equals("Png", StringComparison.InvariantCultureIgnoreCase))
                        return LabelType.Png;
                    if (labelPrinterPeripheral.PeripheralName.Equals("Pdf", StringComparison.InvariantCultureIgnoreCase))
                        return LabelType.Pdf;

                    return LabelType.EPL;
                }
            }

            return LabelType.EPL;
        }

        protected virtual GgiAccountProperties GetAccountProperties()
        {
            // in some cases the site account might be not set but the siteservices
            if (Shipment.ShipmentInfo.SiteAccount == null)
                return null;

            // The account is looked up on the site named by the shipment identifier, using the
            // shipment's site account.
            var account = at.dD.dK.eA(Shipment.ShipmentInfo.ShipmentIdentifier.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount);

            // An account with no properties or no Item gets its properties from
            // GgiAccountPropertiesFactory. Otherwise Item is cast with as, so properties of
            // another type give null.
            if (account.AccountProperties == null || account.AccountProperties.Item == null)
            {
                return GgiAccountPropertiesFactory.Instance.Create(account);
            }

            return account.AccountProperties.Item as GgiAccountProperties;
        }

        #region [[ Fields ]]
        /// <summary>
        /// Both fields are set once in the constructor and used by ApplyCarrierResults.
        /// </summary>
        private readonly SiteServiceInfo siteServiceInfo;
        private readonly GgiAccountProperties accountProperties;
        #endregion

    }
}

/*
 * Rates one package for a UHS account. The constructor resolves the site, the account matching the
 * carrier, account name and account number, that account's UhsAccountProperties, and the service
 * record from Fixer. It then copies the shipment details into an UpgRateRequest. GetPackageRate
 * sends that request through an UpgRateRepository built with the account properties. It maps the
 * returned public rate, negotiated rate and weight into a PackageRate, taking identity and service
 * descriptions from the request and its UpgSiteServiceExtension. UpgRateRequest is a plain
 * property bag that carries the data between the two steps.
 */
using System;
using System.ServiceModel;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.RatingService;

namespace WeltaZo
{
    //UPG5694034 - Start - Rating
    /// <summary>
    /// Upg Rate Extension
    /// </summary>
	internal class UpgRateExtension : IUpgRate
	{
        /// <summary>
        /// Service record for the site and service code; GetPackageRate reads only its
        /// ServiceLevel.
        /// </summary>
        protected readonly Fixer siteService;
        /// <summary>
        /// Null when the account's property item is not UhsAccountProperties, because it is cast
        /// with as; the repository is built with whatever this holds.
        /// </summary>
        protected readonly UhsAccountProperties accountProperties;
        protected readonly UpgRateRequest rateRequest;
        protected readonly Core.Site site;

        /// <summary>
        /// Constructor
        /// </summary>
		/// <param name="siteName">string</param>
		/// <param name="siteServiceCode">string</param>
		/// <param name="carrierAbbreviation">string</param>
		/// <param name="siteAccountName">string</param>
        /// <param name="siteAccountNumber">string</param>
        /// <param name="shipToStreetAddress">string</param>
        /// <param name="shipToCity">string</param>
        /// <param name="shipToState">string</param>
        /// <param name="shipToZip">string</param>
        /// <param name="shipToCountry">string</param>
        /// <param name="originCountry">string</param>
        /// <param name="countryIsoType">CountryIsoType</param>
        /// <param name="actualWeight">decimal</param>
        /// <param name="length">int</param>
        /// <param name="width">int</param>
        /// <param name="height">int</param>
        /// <param name="shipDate">DateTime</param>
        /// <param name="shipWeightCalculator">WeightCalculator</param>
        /// <param name="declaredValue">decimal</param>
        /// <param name="isResidential">bool</param>
        /// <param name="isSaturdayDelivery">bool</param>
        public UpgRateExtension(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber,
			string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, 
          CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, System.DateTime shipDate, Integrator.WeightCalculator shipWeightCalculator,
			decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState,
            shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, 
			                   shipDate, shipWeightCalculator, declaredValue, isResidential, isSaturdayDelivery)
        {
            // The site is looked up first because the account is resolved through it.
            this.site = Core.Site.GetBySiteName(siteName);
            // The account is matched on carrier abbreviation, account name and account number. Its
            // AccountProperties is read directly on the next line.
            var account = this.site.GetUpgAccount(carrierAbbreviation, siteAccountName, siteAccountNumber);
            this.accountProperties = account.AccountProperties.Item as UhsAccountProperties;
            // this is needed for rating service; we are not using the original
            this.siteService = Fixer.GetBySiteServiceCode(siteName, siteServiceCode);
            // The request holds the address, weight, dimensions, declared value, the residential
            // and Saturday flags, the resolved account and a service extension for the service
            // code. shipDate, originCountry, countryIsoType and shipWeightCalculator go only to
            // the base constructor.
            this.rateRequest = new UpgRateRequest()
            {
                siteName = siteName,
                carrierAbbreviation = carrierAbbreviation,
                siteServiceCode = siteServiceCode,
                shipToStreetAddress = shipToStreetAddress,
                shipToCity = shipToCity,
                shipToState = shipToState,
                shipToZip = shipToZip,
                shipToCountry = shipToCountry,
                actualWeight = actualWeight,
                length = length,
                width = width,
                height = height,
				declaredValue = declaredValue,
                isResidential = isResidential,
                isSaturdayDelivery = isSaturdayDelivery,
                Account = account,
                SiteServiceExtension = new UpgSiteServiceExtension(siteName, siteServiceCode),
            };
        }

        // no route code; no require 
        /// <summary>
        /// Implement GetRouteCode
        /// </summary>
        /// <returns>Returns route code</returns>
        public override string GetRouteCode()
        {
            // Always empty, matching the empty RouteCode placed in the PackageRate below.
            return string.Empty;
        }

        // get negRate for this object; this is our work horse
        /// <summary>
        /// Implement GetPackageRate
        /// </summary>
        /// <returns>Returns pkg rate</returns>
        public override PackageRate GetPackageRate()
        {
            // The repository is disposed once the rate is built, so each rating call uses a fresh
            // one.
            using (UpgRateRepository ipsRepository = new UpgRateRepository(accountProperties))
            {
                // Only PublicRateTotal, NegotiatedRateTotal and Weight of this result are used
                // below.
                var result = ipsRepository.GetNegRate(rateRequest);
                // The carrier service code and descriptions come from the UpgSiteServiceExtension
                // built for the service code. The account identifier uses the resolved account's
                // name and number instead of the constructor arguments. ShipDate is the moment of
                // rating. ShipWeight is the weight returned by the service, which is kept
                // alongside the actual weight as entered. Zone comes from the base class.
                return new PackageRate
                {
                    CarrierAbbreviation = rateRequest.carrierAbbreviation,
                    CarrierServiceCode = rateRequest.SiteServiceExtension.CarrierServiceCode,
                    AccountIdentifier = new AccountIdentifier
                    {
                        CarrierAbbreviation = rateRequest.carrierAbbreviation,
                        SiteAccountName = rateRequest.Account.AccountName,
                        SiteAccountNumber = rateRequest.Account.AccountNumber,
                        SiteName = rateRequest.siteName
                    },
                    CarrierServiceDescription = rateRequest.SiteServiceExtension.CarrierServiceDescription,
                    RouteCode = string.Empty,
                    ServiceLevel = siteService.ServiceLevel,
                    SiteServiceCode = rateRequest.SiteServiceExtension.SiteServiceCode,
                    SiteServiceDescription = rateRequest.SiteServiceExtension.SiteServiceDescription,
                    SiteName = rateRequest.siteName,
                    ShipDate = DateTime.Now,
                    PubRate = result.PublicRateTotal,
                    NegRate = result.NegotiatedRateTotal,
                    PackageWeight = new PackageWeight()
                    {
                        ActualWeight = rateRequest.actualWeight,
                        DimHeight = rateRequest.height,
                        DimWidth = rateRequest.width,
                        DimLength = rateRequest.length,
                        ShipWeight = result.Weight,
                    },
                    IsFreightRate = false,
                    Zone = Zone,
                };
            }
        }
	}

    // this is our payload for rating service
    internal class UpgRateRequest
    {
		/// <summary>
		/// Account resolved in the constructor; GetPackageRate reads its AccountName and
		/// AccountNumber.
		/// </summary>
		private Account account;
		/// <summary>
		/// Gives GetPackageRate the carrier service code and the carrier and site service
		/// descriptions.
		/// </summary>
		private UpgSiteServiceExtension siteServiceExtension;
        /// <summary>
        /// Site name, used both in the account identifier and as the rate's SiteName.
        /// </summary>
        private string uphSiteName;
        private string uphSiteServiceCode;
        /// <summary>
        /// Carrier abbreviation, reported both on the rate and in its account identifier.
        /// </summary>
        private string uphCarrierAbbreviation;
        private string uphShipToStreetAddress;
        private string uphShipToCity;
        private string uphShipToState;
        private string uphShipToZip;
        private string uphShipToCountry;
        /// <summary>
        /// Weight as entered, reported back unchanged as ActualWeight.
        /// </summary>
        private decimal uphActualWeight;
        /// <summary>
        /// Package dimensions, copied into DimLength, DimWidth and DimHeight of the returned
        /// PackageWeight.
        /// </summary>
        private int intUphLength;
        private int intUphWidth;
        private int intUphHeight;
        /// <summary>
        /// Declared value taken from the constructor argument of the same name.
        /// </summary>
        private decimal uphDeclaredValue;
        private bool uphIsResidential;
        private bool uphIsSaturdayDelivery;

        /// <summary>
        /// The properties below only read and write their backing fields, with no validation;
        /// several use lower-case names.
        /// </summary>
        public Account Account
        {
            get { return account; }
            set { account = value; }
        }

        public UpgSiteServiceExtension SiteServiceExtension
        {
            get { return siteServiceExtension; }
            set { siteServiceExtension = value; }
        }

        public string siteName
        {
            get { return uphSiteName; }
            set { uphSiteName = value; }
        }

        public string siteServiceCode
        {
            get { return uphSiteServiceCode; }
            set { uphSiteServiceCode = value; }
        }

        public string carrierAbbreviation
        {
            get { return uphCarrierAbbreviation; }
            set { uphCarrierAbbreviation = value; }
        }

        public string shipToStreetAddress
        {
            get { return uphShipToStreetAddress; }
            set { uphShipToStreetAddress = value; }
        }

        public string shipToCity
        {
            get { return uphShipToCity; }
            set { uphShipToCity = value; }
        }

        public string shipToState
        {
            get { return uphShipToState; }
            set { uphShipToState = value; }
        }

        public string shipToZip
        {
            get { return uphShipToZip; }
            set { uphShipToZip = value; }
        }

        public string shipToCountry
        {
            get { return uphShipToCountry; }
            set { uphShipToCountry = value; }
        }

        public decimal actualWeight
        {
            get { return uphActualWeight; }
            set { uphActualWeight = value; }
        }

        public int length
        {
            get { return intUphLength; }
            set { intUphLength = value; }
        }

        public int width
        {
            get { return intUphWidth; }
            set { intUphWidth = value; }
        }

        public int height
        {
            get { return intUphHeight; }
            set { intUphHeight = value; }
        }

        public decimal declaredValue
        {
            get { return uphDeclaredValue; }
            set { uphDeclaredValue = value; }
        }

        public bool isResidential
        {
            get { return uphIsResidential; }
            set { uphIsResidential = value; }
        }

        public bool isSaturdayDelivery
        {
            get { return uphIsSaturdayDelivery; }
            set { uphIsSaturdayDelivery = value; }
        }
    }
    //UPG5694034 - End - Rating
}

using System;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;

namespace aGK
{
    /// <summary>
    /// A package to rate with the UHS rate service: the request is built from these values
    /// (DalsalorRateRequest) and the rate comes back from the carrier (DalsalorRateClient).
    /// </summary>
    internal class UhsPackageRateInformation : IPackageRateCalculator
    {
        private readonly string carrierAbbreviation;
        private readonly string siteAccountName;
        private readonly string siteAccountNumber;
        private readonly DateTime shipDate;
        private readonly LN.WeightCalculator dalsalorService;

        public UhsPackageRateInformation(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber,
            string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountryISOCode, string shipToCountry,
            CountryIsoType countryIsoType, decimal actualWeightWParam, int actualLengthParam, int actualWidthParam, int actualHeightParam,
            DateTime shipDate, LN.WeightCalculator dalsalorService, decimal packageDeclaredValue, bool isResidentialAddress, bool isSaturdayDelivery)
        {
            this.SiteName = siteName;
            this.SiteService = siteServiceCode;
            this.carrierAbbreviation = carrierAbbreviation;
            this.siteAccountName = siteAccountName;
            this.siteAccountNumber = siteAccountNumber;
            this.ShipToStreetAddress = shipToStreetAddress;
            this.ShipToCity = shipToCity;
            this.ShipToState = shipToState;
            this.ShipToZip = shipToZip;
            this.ShipToCountryIsoCode = string.IsNullOrEmpty(shipToCountryISOCode) ? shipToCountry : shipToCountryISOCode;
            this.ActualWeightParam = actualWeightWParam;
            this.ActualLengthParam = actualLengthParam;
            this.ActualWidthParam = actualWidthParam;
            this.ActualHeightParam = actualHeightParam;
            this.shipDate = shipDate;
            this.dalsalorService = dalsalorService;
            this.PackageDeclaredValue = packageDeclaredValue;
            this.IsResidentialAddress = isResidentialAddress;
            this.SaturdayDel = isSaturdayDelivery;
        }

        public string SiteName { get; private set; }

        /// <summary>The site service code.</summary>
        public string SiteService { get; private set; }

        /// <summary>
        /// The carrier the rate is asked for: the request is billed to the site's default account
        /// of this carrier.
        /// </summary>
        public string ShipFromCountry { get { return this.carrierAbbreviation; } }

        public string ShipToStreetAddress { get; private set; }
        public string ShipToCity { get; private set; }
        public string ShipToState { get; private set; }
        public string ShipToZip { get; private set; }
        public string ShipToCountryIsoCode { get; private set; }
        public decimal ActualWeightParam { get; private set; }
        public int ActualLengthParam { get; private set; }
        public int ActualWidthParam { get; private set; }
        public int ActualHeightParam { get; private set; }
        public decimal PackageDeclaredValue { get; private set; }
        public bool IsResidentialAddress { get; private set; }
        public bool SaturdayDel { get; private set; }

        public PackageRate GetRate()
        {
            DalsalorRateResult result;
            using (var client = new DalsalorRateClient(this.GetAccountProperties()))
            {
                result = client.RequestRate(this);
            }
            PackageWeight weight = this.GetShipWeight();
            if (result.BillingWeight > 0)
            {
                weight.ShipWeight = result.BillingWeight;
            }
            return new PackageRate
            {
                SiteName = this.SiteName,
                SiteServiceCode = this.SiteService,
                CarrierAbbreviation = this.carrierAbbreviation,
                ShipDate = this.shipDate,
                PubRate = result.Total,
                NegRate = result.Negotiated,
                Zone = new Zone(),
                RouteCode = string.Empty,
                PackageWeight = weight,
                AccountIdentifier = new AccountIdentifier { SiteName = this.SiteName, CarrierAbbreviation = this.carrierAbbreviation, SiteAccountName = this.siteAccountName, SiteAccountNumber = this.siteAccountNumber }
            };
        }

        public PackageWeight GetShipWeight()
        {
            return this.dalsalorService.CalculateShipWeight(this.shipDate, this.ActualWeightParam, this.ActualLengthParam, this.ActualWidthParam, this.ActualHeightParam, 0, null);
        }

        private UhsAccountProperties GetAccountProperties()
        {
            Account account = at.dD.dK.eA(this.SiteName).GetDefaultSiteAccount(this.carrierAbbreviation);
            if (account.AccountProperties == null || account.AccountProperties.Item == null)
            {
                return WeltaZo.Integration.Management.Core.Uhs.Uhs.GetAccountProperties(account);
            }
            return account.AccountProperties.Item as UhsAccountProperties;
        }
    }
}

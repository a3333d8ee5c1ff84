/*
 * Builds the carrier's SOAP RateRequest for a single package from a UhsPackageRateInformation. The
 * constructor resolves the site, its service and the site's default account for the ship-from
 * country. GetRateRequest then fills shipper, recipient, payment, service and package fields from
 * those and from the package data. It adds declared value, Saturday delivery and residential flags
 * only when the input asks for them. DalsalorRateClient.RequestRate builds one of these per call
 * and sends the result.
 */
namespace aGK
{
    using System;
    using WeltaZo.Carriers.Uhs.Proxy.Rate;
    using at;
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.DataObjects.Management;
    using RateRequest = WeltaZo.Carriers.Uhs.Proxy.Rate.RateRequest;

    /// <summary>
    /// A class meant to build the DALSALORRateRequest.
    /// </summary>
    internal class DalsalorRateRequest
    {
        /// <summary>
        /// The Site from at.dD.dK.eA supplies the shipper's address; its default account supplies
        /// uhsAccountProp.
        /// </summary>
        private readonly WeltaZo.Integration.Managers.Site accountInfo;
        private readonly DalsalorService dalsalorService;
        private readonly UhsAccountProperties uhsAccountProp;
        private readonly UhsPackageRateInformation packageRateInformation;
        /// <summary>
        /// Builds the DALSALORRateRequest
        /// </summary>
        /// <param name="packageRateInformation"></param>
        public DalsalorRateRequest(UhsPackageRateInformation packageRateInformation)
        {
            this.packageRateInformation = packageRateInformation;
            this.accountInfo = at.dD.dK.eA(packageRateInformation.SiteName);
            // SiteServiceCode becomes Shipment.Service.Code, and Abbreviation selects the premier
            // category in CheckForPremier.
            this.dalsalorService = new DalsalorService(packageRateInformation.SiteName, packageRateInformation.SiteService);
            // GetRateRequest needs this to be UhsAccountProperties. The as cast leaves it null
            // otherwise, and reading ShipperNumber then throws NullReferenceException.
            this.uhsAccountProp = this.accountInfo.GetDefaultSiteAccount(packageRateInformation.ShipFromCountry).AccountProperties.Item as UhsAccountProperties;
        }

        public RateRequest GetRateRequest()
        {
            WeltaZo.Carriers.Uhs.Proxy.Rate.RateRequest rateRequestCopy;
             // Pickup type, customer classification and the "Rate" request option are fixed
             // values, the same on every request whatever the input.
             RateRequest rateRequest = new RateRequest
            {
                PickupType = new WeltaZo.Carriers.Uhs.Proxy.Rate.CodeDescriptionType { Code = "01" },
                CustomerClassification = new WeltaZo.Carriers.Uhs.Proxy.Rate.CodeDescriptionType { Code = "00" }
            };
             rateRequest.Request = new WeltaZo.Carriers.Uhs.Proxy.Rate.RequestType{ RequestOption = new string[] { "Rate" } };

             // The shipper and the bill-to account both use uhsAccountProp.ShipperNumber.
             // NegotiatedRatesIndicator "Y" goes with DalsalorRateResult reading
             // NegotiatedRateCharges. The ShipTo country is turned into alpha-2 from the ISO code,
             // while the shipper's country comes from the site address's country name.
             rateRequest.Shipment = new ShipmentType
             {
                 ShipmentRatingOptions = new ShipmentRatingOptionsType { NegotiatedRatesIndicator = "Y"},
                 ShipmentServiceOptions = new ShipmentServiceOptionsType(),
                 RatingMethodRequestedIndicator = "Y",
                 ShipTo = new ShipToType
                    {
                        Address = new ShipToAddressType
                        {
                            AddressLine = new string[] { packageRateInformation.ShipToStreetAddress },
                            City = packageRateInformation.ShipToCity,
                            StateProvinceCode = packageRateInformation.ShipToState,
                            CountryCode = new WeltaZo.Core.Countries.Country(packageRateInformation.ShipToCountryIsoCode).IsoAlpha2,
                            PostalCode = packageRateInformation.ShipToZip
                        }
                    },
                 Shipper = new ShipperType
                 {
                     Address = new ShipAddressType
                     {
                         AddressLine = new string[] { this.accountInfo.SiteAddress.AddressLine1 },
                         City = this.accountInfo.SiteAddress.City,
                         StateProvinceCode = this.accountInfo.SiteAddress.State,
                         CountryCode = new WeltaZo.Core.Countries.Country(this.accountInfo.SiteAddress.CountryName).IsoAlpha2,
                         PostalCode = this.accountInfo.SiteAddress.PostalCode,
                     },
                 ShipperNumber = this.uhsAccountProp.ShipperNumber
                 },
                 PaymentDetails = new PaymentDetailsType
                 {
                    ShipmentCharge = new ShipmentChargeType[]
                    {
                        new ShipmentChargeType
                        {
                            BillShipper = new BillShipperChargeType
                            {
                                AccountNumber = this.uhsAccountProp.ShipperNumber
                            },
                            Type = "01"
                        }
                    }
                 },
                 Service = new WeltaZo.Carriers.Uhs.Proxy.Rate.CodeDescriptionType
                 {
                     Code = this.dalsalorService.SiteServiceCode
                 },
                 Package = new WeltaZo.Carriers.Uhs.Proxy.Rate.PackageType[]  
                 {
                    new WeltaZo.Carriers.Uhs.Proxy.Rate.PackageType 
                    {
                        // CheckForPremier returns null for a non-premier service. Dimensions and
                        // weight use plain ToString, so they follow the current culture. For
                        // example, weight 2.5 becomes "2.5" in inches and pounds, or "2,5" under a
                        // comma-decimal culture.
                        DALSALORPremier = CheckForPremier(),
                        Dimensions = new WeltaZo.Carriers.Uhs.Proxy.Rate.DimensionsType
                        {
                            Height = packageRateInformation.ActualHeightParam.ToString(),
                            Length = packageRateInformation.ActualLengthParam.ToString(),
                            Width = packageRateInformation.ActualWidthParam.ToString(),
                            UnitOfMeasurement = new WeltaZo.Carriers.Uhs.Proxy.Rate.CodeDescriptionType { Code = "IN"  }
                        },
                        PackageWeight = new WeltaZo.Carriers.Uhs.Proxy.Rate.PackageWeightType
                        {
                            UnitOfMeasurement = new WeltaZo.Carriers.Uhs.Proxy.Rate.CodeDescriptionType {  Code = "LBS" },
                            Weight = packageRateInformation.ActualWeightParam.ToString()
                        },
                        PackageServiceOptions = new PackageServiceOptionsType { },
                        PackagingType = new WeltaZo.Carriers.Uhs.Proxy.Rate.CodeDescriptionType
                        {
                            Code = "02" //customer supplied package
                        }
                    }
                 }      
             };

             // The optional fields below are set through rateRequestCopy, which is what gets
             // returned.
             rateRequestCopy = rateRequest;
            // Declared value is sent only when it is strictly positive, and always in USD. For
            // example, 150.00m gives MonetaryValue "150.00"; 0.00 or a negative value adds no
            // DeclaredValue.
            if (packageRateInformation.PackageDeclaredValue > 0.00m)
             {
                 // Package[0] is the only package built above. Its PackageServiceOptions was
                 // created empty so that it can take this value.
                 rateRequestCopy.Shipment.Package[0].PackageServiceOptions.DeclaredValue = new InsuredValueType
                 { 
                   CurrencyCode = "USD",
                   MonetaryValue = packageRateInformation.PackageDeclaredValue.ToString()
                 };
             }

            // ShipmentServiceOptions was created empty above, so setting the indicator here cannot
            // hit a null.
            if (packageRateInformation.SaturdayDel)
             {
                 rateRequestCopy.Shipment.ShipmentServiceOptions.SaturdayDeliveryIndicator = "Y";
             }

             // When the address is not residential, the indicator stays unset rather than being
             // set to "N".
             if (packageRateInformation.IsResidentialAddress)
             {
                 rateRequestCopy.Shipment.ShipTo.Address.ResidentialAddressIndicator = "Y";
             }

             return rateRequestCopy;
        }

        /// <summary>
        /// Priority is checked first, then priority air, then standard, and the first match wins:
        /// UHSPG1* gives "02", UHSPP1* gives "03" and UHSPS1* gives "01".
        /// </summary>
        private DALSALORPremierType CheckForPremier()
        {
            if (this.dalsalorService.IsDalsalorPremierPriority() )
            {
                return new DALSALORPremierType
                {
                    Category = "02"
                };
            }
            if (this.dalsalorService.IsDalsalorPremierPriorityAir())
            {
                return new DALSALORPremierType
                {
                    Category = "03"
                };
            }
            if (this.dalsalorService.IsDalsalorPremierStandard())
            {
                return new DALSALORPremierType
                {
                    Category = "01"
                };
            }

            // No premier abbreviation matched, so the package carries no premier category.
            return null;
        }

    }
}

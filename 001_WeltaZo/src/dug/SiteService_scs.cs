/*
 * Rates packages for ASC through its web API. dup plugs into the wrapped rate manager. Its
 * CreateCarrierCall hands each package to NE.So with one shared weight calculator. Its
 * ApplyAdditionalCharges re-rates the aggregated package through duq. duq resolves the site
 * service and account and builds an API rate request from the package's weight, dimensions and
 * destination. It then maps the first returned rate into a PackageRate. A reply without rates is
 * an error unless the AscAllowNoRate app setting is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fz;
using NE;
using Bx;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace dug
{
    /// <summary>
    /// Overrides two hooks of the base manager: the per-package calculator and the final step
    /// applied to the aggregate rate.
    /// </summary>
    internal class dup : NE.WrappedRateManager
    {
        /// <summary>
        /// Created once in the constructor and handed to every NE.So this instance builds, so all
        /// package calls share it.
        /// </summary>
        private readonly LN.WeightCalculator Pc;

        public dup(
          string siteName,
          string siteServiceCode,
          string carrierAbbreviation,
          string siteAccountName,
          string siteAccountNumber,
          DateTime shipDate,
          AddressInfo shipTo,
          IEnumerable<PackageInfo> items,
          string freightCompany,
          Decimal freightDiscount,
          Decimal freightTotalWeight,
          Decimal freightShipmentMinimumRate
        )
          : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate,
            shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate)
        {
            Pc = new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        /// <summary>
        /// Passes the base's site, service and account fields plus the given destination and
        /// dimensions to NE.So. The street address comes from the base shipTo field, not from a
        /// parameter.
        /// </summary>
        protected override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateCarrierCall(string shipToCity, string shipToState, string shipToZip,
          string shipToCountry, CountryIsoType countryIsoType, Decimal actualWeight, int length, int width, int height,
          string freightClass, string freightCompany, Decimal freightDiscount, Decimal totalWeight,
          Decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            return new NE.So(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipTo.StreetAddress, shipToCity, shipToState,
                shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate,
                this.Pc);
        }

        /// <summary>
        /// Uses only the aggregate's weight and dimensions. It returns a new live ASC rate from duq
        /// for the shipTo address, with declared value 0 and the residential and Saturday flags
        /// off, rather than adjusting the aggregate's own figures.
        /// </summary>
        protected override PackageRate ApplyAdditionalCharges(PackageRate aggregate)
        {
            return new duq(siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber, shipTo.StreetAddress, shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country,
                shipTo.CountryIsoType, aggregate.PackageWeight.ActualWeight, aggregate.PackageWeight.DimLength,
                aggregate.PackageWeight.DimWidth, aggregate.PackageWeight.DimHeight, shipDate, 0.0M, false,
                    false)
                .GetRate();
        }
    }

    /// <summary>
    /// Rates one package with a live ASC API call, using values copied into read-only fields by the
    /// constructor.
    /// </summary>
    internal class duq : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
    {
        private readonly Decimal actualWeight;
        private readonly int length;
        private readonly int width;
        private readonly int height;
        private readonly string carrierAbbreviation;
        private readonly string siteName;
        private readonly string siteServiceCode;
        private readonly string siteAccountName;
        private readonly string siteAccountNumber;
        private readonly string shipToStreetAddress;
        private readonly string shipToCity;
        private readonly string shipToState;
        private readonly string shipToZip;
        private readonly string shipToCountry;
        private readonly Decimal declaredValue;
        private readonly bool isResidential;
        private readonly bool isSaturdayDelivery;
        private readonly DateTime shipDate;

        public duq(
          string siteName,
          string carrierAbbreviation,
          string siteServiceCode,
          string siteAccountName,
          string siteAccountNumber,
          string shipToStreetAddress,
          string shipToCity,
          string shipToState,
          string shipToZip,
          string shipToCountry,
          CountryIsoType countryIsoType,
          Decimal actualWeight,
          int length,
          int width,
          int height,
          DateTime shipDate,
          Decimal declaredValue,
          bool isResidential,
          bool isSaturdayDelivery
        )
        {
#pragma warning disable IDE0057,IDE0060
            this.actualWeight = actualWeight;
            this.length = length;
            this.width = width;
            this.height = height;
            this.carrierAbbreviation = carrierAbbreviation;
            this.siteName = siteName;
            this.siteServiceCode = siteServiceCode;
            this.siteAccountName = siteAccountName;
            this.siteAccountNumber = siteAccountNumber;
            this.shipDate = shipDate;
            this.shipToStreetAddress = shipToStreetAddress;
            this.shipToCity = shipToCity;
            this.shipToState = shipToState;
            this.shipToZip = shipToZip;
            this.shipToCountry = shipToCountry;
            this.declaredValue = declaredValue;
            this.isResidential = isResidential;
            this.isSaturdayDelivery = isSaturdayDelivery;

            LN.WeightCalculator weightCalculator = new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
            weightCalculator.CalculateShipWeight(shipDate, this.actualWeight, length, width, height, 0, null);
#pragma warning restore IDE0057,IDE0060
        }

        /// <summary>
        /// Makes no API call: the ship weight is the actual weight rounded up to a whole pound (2.1
        /// becomes 3), and the dimensions are copied unchanged.
        /// </summary>
        public PackageWeight GetShipWeight()
        {
            PackageWeight packageWeight = new PackageWeight
            {
                ActualWeight = this.actualWeight,
                DimLength = this.length,
                DimWidth = this.width,
                DimHeight = this.height,
                ShipWeight = Math.Ceiling(this.actualWeight)
            };

            return packageWeight;
        }

        /// <summary>
        /// Resolves site, service and account, calls the ASC rate API and maps the reply. Each
        /// failure step throws instead of returning a partial rate.
        /// </summary>
        public PackageRate GetRate()
        {
            // Site object looked up by site name; the service and account below are read from it.
            WeltaZo.Integration.Managers.Site siteWorker = at.dD.dK.eA(siteName);
            var siteService = siteWorker.FindWSService(siteServiceCode);
            // An unknown service code stops rating here with a NotFound error naming "Site
            // Service".
            if (siteService == null) throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site Service");
            var account = siteWorker.GetAccountByIdentifier(carrierAbbreviation, siteAccountName, siteAccountNumber);
            WeltaZo.Integration.DataObjects.Management.AscAccountProperties ascAccountProperties = account.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.AscAccountProperties;
            // The account must carry ASC properties; any other property type raises a
            // RatingException with the Required message.
            if (ascAccountProperties == null) throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.AscAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            // The destination country is resolved from its stored text so that its two-letter ISO
            // code can be sent to the API.
            WeltaZo.Integration.DataObjects.Rating.Country country = RatingLookups.CountryLookup.ResolveCountry(shipToCountry);

            // Weight is sent in pounds and dimensions in inches. ProductCode prefixes "A" to the
            // service type code, so a code of 12 becomes "A12". Shipper, subaccount and processing
            // location come from the account's ASC properties.
            WeltaZo.Carriers.Asc.Api.RateRequest carrierApiRequest = new WeltaZo.Carriers.Asc.Api.RateRequest
            {
                AccountNumber = ascAccountProperties.ShipperNumber,
                DimHeight = this.height,
                DimLength = this.length,
                DimWidth = this.width,
                DimUnit = "IN",
                ProcessingLocation = ascAccountProperties.ProcessingLocation,
                ProductCode = "A" + siteService.ServiceTypeCode,
                RecipientCountryCode = country.IsoAlpha2,
                RecipientPostalCode = this.shipToZip,
                SubaccountNumber = ascAccountProperties.SubaccountNumber,
                TotalPackageWeight = this.actualWeight,
                WeightUnit = "Lb"
            };

            // The client mode comes from the account's TransactionMode. The second argument is the
            // current local time as 17 digits down to milliseconds.
            WeltaZo.Carriers.Asc.Api.PackageRateResponse carrierApiResults = new WeltaZo.Carriers.Asc.Api.AscShipClient(ascAccountProperties.TransactionMode).GetRate(carrierApiRequest, DateTime.Now.ToString("yyyyMMddHHmmssfff"));

            // A null reply or a reply without a status cannot be judged, so it is treated as a
            // carrier fault.
            if (carrierApiResults == null || carrierApiResults.ResponseStatus == null)
            {
                throw new ShippingIntegration.ShipperFaultException("Rate package failed. Response form ASC is not valid");
            }

            // Any status outside 200 through 299 (for example 400 or 500) fails with the carrier's
            // own status message appended.
            if (carrierApiResults.ResponseStatus.ResponseStatusCode < 200 || carrierApiResults.ResponseStatus.ResponseStatusCode > 299)
            {
                //something went wrong
                throw new ShippingIntegration.ShipperFaultException("Rate package failed  " + carrierApiResults.ResponseStatus.ResponseStatusMessage);
            }

            // Starts at 0 so that the allowed no-rate case below returns a zero rate.
            Decimal rate;
            rate = 0M;
            if (carrierApiResults.ShippingRates != null && carrierApiResults.ShippingRates.Count > 0)
            {
                // When several rates come back, only the first is used.
                rate = carrierApiResults.ShippingRates.ElementAt(0).Rate;
            }
            else if (!AllowNoRate)
            {
                throw new ShippingIntegration.ShipperFaultException("Rate not found");
            }

            // Published and negotiated rates are the same API figure, and zone and service level
            // are fixed at 0. Carrier fields come from the site service, account name and number
            // from the resolved account, and ship weight is the actual weight rounded up.
            return new PackageRate
            {
                AccountIdentifier = new AccountIdentifier
                {
                    CarrierAbbreviation = siteService.CarrierAbbreviation,
                    SiteAccountName = account.AccountName,
                    SiteAccountNumber = account.AccountNumber,
                    SiteName = this.siteName
                },
                IsFreightRate = false,
                PackageWeight = new PackageWeight()
                {
                    ActualWeight = actualWeight,
                    DimLength = length,
                    DimWidth = width,
                    DimHeight = height,
                    ShipWeight = Math.Ceiling(actualWeight)
                },
                PubRate = rate,
                NegRate = rate,
                Zone = new Zone() { ZoneNumber = 0 },
                ServiceLevel = 0,
                SiteName = siteName,
                ShipDate = shipDate,
                SiteServiceCode = siteServiceCode,
                SiteServiceDescription = siteService.SiteServiceDescription,
                CarrierAbbreviation = siteService.CarrierAbbreviation,
                CarrierServiceCode = siteService.CarrierServiceCode,
                CarrierServiceDescription = siteService.CarrierServiceDescription,
            };
        }

        /// <summary>
        /// Reads the AscAllowNoRate app setting on every call. bool.TryParse accepts "true" or
        /// "false" in any letter case. A missing setting or any other text, such as "yes", gives
        /// false.
        /// </summary>
        private static bool AllowNoRate
        {
            get
            {
                string val = System.Configuration.ConfigurationManager.AppSettings["AscAllowNoRate"];
                bool retVal;
                if (val != null && bool.TryParse(val, out retVal))
                {
                    return retVal;
                }

                return false;
            }
        }
    }
}

/*
 * Chooses this carrier's rating calculators from the account's stored properties. Each create call
 * reads the account afresh through GetAccountProperties, then branches. A freight-active account
 * gets freight raters, a Rated account gets the rated package calculator fed by
 * CreateShipWeightCalculator, and all others get the default calculators. A caller discount above
 * zero overrides the account's discount, which ParseFreightDiscount turns from its stored form
 * into a decimal. Ship weight and special service calculations use the freight carrier classes
 * whatever the account holds.
 */
using System;
using System.Collections.Generic;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;

namespace cbO
{
    internal class cci : Fz.DefaultRatingModule
    {
        /// <summary>
        /// Built from site, service and account number only; the rated package calculator below
        /// receives one of these.
        /// </summary>
        public override IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new FreightCarrierWeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        public override IPackageRateCalculator CreateFreightPackageRateCalculator(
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
            decimal actualWeight,
            int length,
            int width,
            int height,
            DateTime shipDate,
            string freightClass,
            string freightCompany,
            decimal freightDiscount,
            decimal freightTotalWeight,
            decimal declaredValue,
            bool isResidential,
            bool isSaturdayDelivery
           )
        {
            var account = GetAccountProperties(
                 siteName,
                 carrierAbbreviation,
                 siteAccountName,
                 siteAccountNumber
                 );
            // A null flag counts as false, so FreightRateActive is tested first and takes priority
            // when Rated is also set.
            if (account.FreightRateActive.GetValueOrDefault())
            {
                // A caller discount of zero or less falls back to the account's. For example, 0
                // with an account value of 12.5 rates at 12.5, while a caller value of 5 rates at
                // 5 whatever the account holds.
                decimal xfreightDiscount = (freightDiscount > 0
                    ? freightDiscount
                    : ParseFreightDiscount(account.FreightDiscount)
                    );
                return new NE.FreightPackageRater(
                    siteName,
                    siteServiceCode,
                    carrierAbbreviation,
                    siteAccountName,
                    siteAccountNumber,
                    shipToZip,
                    shipDate,
                    account.FreightCompany,
                    freightClass,
                    xfreightDiscount,
                    actualWeight,
                    freightTotalWeight
                    );
            }
            // The rated request gets a request built by CreateShipWeightCalculator from the same site,
            // service and account, while the unrated request below gets null in that position.
            if (account.Rated.GetValueOrDefault())
            {
                return new NE.Qd(
                    siteName,
                    siteServiceCode,
                    carrierAbbreviation,
                    siteAccountName,
                    siteAccountNumber,
                    shipToStreetAddress,
                    shipToCity,
                    shipToState,
                    shipToZip,
                    shipToCountry,
                    shipToCountry,
                    countryIsoType,
                    actualWeight,
                    length,
                    width,
                    height,
                    shipDate,
                    CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber),
                    declaredValue,
                    isResidential,
                    isSaturdayDelivery
                    );
            }
            // Reached when neither flag is true, including when both are null.
            return new NE.So(
                siteName,
                siteServiceCode,
                carrierAbbreviation,
                siteAccountName,
                siteAccountNumber,
                shipToStreetAddress,
                shipToCity,
                shipToState,
                shipToZip,
                shipToCountry,
                shipToCountry,
                countryIsoType,
                actualWeight,
                length,
                width,
                height,
                shipDate,
                null
                );
        }

        /// <summary>
        /// Builds the rate manager for a set of packages going to one address. Only a
        /// freight-active account gets GenFreightRate, which also receives the shipment minimum
        /// rate. Other accounts get the wrapped manager with the caller's values.
        /// </summary>
        public override NE.WrappedRateManager CreatePackageSurchargeRate(string siteName,
           string siteServiceCode,
           string carrierAbbreviation,
           string siteAccountName,
           string siteAccountNumber,
           DateTime shipDate,
           AddressInfo shipTo,
           IEnumerable<PackageInfo> items,
           string freightCompany,
           decimal freightDiscount,
           decimal freightTotalWeight,
           decimal freightShipmentMinimumRate)
        {
            var account = GetAccountProperties(
                siteName,
                carrierAbbreviation,
                siteAccountName,
                siteAccountNumber
                );
            if (account.FreightRateActive.GetValueOrDefault())
            {
                // A null or empty caller company falls back to the account's freight company; a
                // given company is used as passed.
                string xfreightCompany = (string.IsNullOrEmpty(freightCompany)
                    ? account.FreightCompany
                    : freightCompany
                    );
                // Same discount rule as for the package calculator: a caller value above zero
                // wins, otherwise the account's parsed discount is used.
                decimal xfreightDiscount = (freightDiscount > 0
                    ? freightDiscount
                    : ParseFreightDiscount(account.FreightDiscount)
                    );

                return new WeltaZo.AppModules.Gen.GenFreightRate(
                    siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                    shipDate, shipTo, items,
                    xfreightCompany,
                    xfreightDiscount,
                    freightShipmentMinimumRate
                    );
            }

            // Here the freight company and discount pass through unchanged, so a zero discount
            // stays zero.
            return new NE.WrappedRateManager(
                siteName,
                siteServiceCode,
                carrierAbbreviation,
                siteAccountName,
                siteAccountNumber,
                shipDate, shipTo, items,
                freightCompany,
                freightDiscount,
                freightTotalWeight,
                freightShipmentMinimumRate
                );
        }

        /// <summary>
        /// The account plays no part here: the calculator gets the service, the special service,
        /// the package rate and the full list of requested special services.
        /// </summary>
        public override ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo,
               SpecialServiceInfo specialServiceInfo,
               PackageRate rate,
               List<SpecialServiceInfo> specialServiceInfoList)
        {
            return new FreightCarrierSpecialServiceRate(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }

        /// <summary>
        /// When the account has no stored properties, the properties returned by GenAccountDataAccess are
        /// used instead. The cast returns null if the stored item is of another type.
        /// </summary>
        protected virtual GenAccountProperties GetAccountProperties(
            string siteName,
            string carrierAbbreviation,
            string siteAccountName,
            string siteAccountNumber
            )
        {
            var accountIdentifier = new WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier();
            accountIdentifier.SiteName = siteName;
            accountIdentifier.CarrierAbbreviation = carrierAbbreviation;
            accountIdentifier.SiteAccountName = siteAccountName;
            accountIdentifier.SiteAccountNumber = siteAccountNumber;

            var account = at.dD.dK.eA(siteName).GetAccount(accountIdentifier);
            if (account.AccountProperties == null || account.AccountProperties.Item == null)
            {
                return WeltaZo.Management.GenAccountDataAccess.GetProperties(account);
            }
            return account.AccountProperties.Item as GenAccountProperties;
        }

        /// <summary>
        /// Accepts any object and parses its ToString text with the current culture's number
        /// format. Null or unparseable text gives 0, so a missing account discount means no
        /// discount. For example, 7.5 parses to 7.5 where the period is the decimal separator.
        /// </summary>
        protected virtual decimal ParseFreightDiscount(object freightDiscount)
        {
            if (freightDiscount == null)
            {
                return 0m;
            }
            decimal xfreightDiscount;
            if (decimal.TryParse(freightDiscount.ToString(), out xfreightDiscount))
            {
                return xfreightDiscount;
            }
            return 0m;
        }
    }
}

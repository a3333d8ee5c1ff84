/*
 * Rates one FDX package at construction time. The constructor picks an active FDX rater account
 * for the site, loads the site service, and stores the result of RatePackage in a read-only field.
 * RatePackage sends SmartPost-metered accounts to an endpoint configured by DirectConfigProvider,
 * and all other accounts to FdxShipperRater's GetRateV17. GetResult and GetShipWeight then only
 * read that stored rate and throw when none was produced. Account lookup and property extraction
 * raise RatingException when required data is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using WeltaZo.Carriers.Fdx.Rating;
using WeltaZo.Carriers.Fdx.Fsms;
using ShipWeight;
using WeltaZo.Integration.DataObjects.Logging;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Web.WebApi.ApiHelper;
using WeltaZo.Carriers.Fdx.ShipWeight;


namespace WeltaZo.Carriers.Plugins.Fdx.Rating
{
    class FdxRater : CarrierRater
    {
        /// <summary>
        /// Set once by the constructor. If it is null, both GetResult and GetShipWeight throw.
        /// </summary>
        protected readonly PackageRate packageRateResult;
        protected readonly AddressInfo shipTo;
        /// <summary>
        /// Built from the site name and service code; IsSmartPostService reads its SiteName.
        /// </summary>
        protected readonly ServiceIdentifier identifier;

        #region Ctor

        public FdxRater( string siteName
            , string carrierAbbreviation
            , string serviceCode
            , AddressInfo shipFrom
            , AddressInfo shipTo
            , PackageInfo package
            , DateTime shipDate
            , ShipWeightCalculator shipWeightCalculator
        )
        {
            this.shipTo = shipTo;
            this.identifier = ServiceIdentifier.Create(siteName, serviceCode);

            // A missing account, site service or rate surfaces as an exception from the
            // constructor, so no half-built rater is returned.
            var ratingAccount = GetRatingAccount(siteName);

            if (ratingAccount == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "FDX Account"), MessageManager
                    .GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // The site service is looked up by the same service code used for identifier. Its
            // carrier service code and descriptions are copied into integrator results.
            var siteService = WeltaZo.Web.WebApi.ApiHelper.ApiHelper.MgmtSvc.GetSiteService(siteName).LoadFirstSiteService(serviceCode);

            if (siteService == null)
            {
                throw ExceptionHelper.GetException(MessageKeys.Exceptions.NotFound, "Site Service");
            }

            // The rate is requested once here, and later calls to GetResult return this same
            // object without rating again.
            packageRateResult = this.RatePackage(ratingAccount, siteService, shipFrom, shipTo, package, shipDate);
        }

        #endregion

        #region Public/CarrierRater Methods

        public PackageRate GetResult()
        {
            if (packageRateResult == null)
            {
                throw new PackageRateNotFoundRatingException();
            }

            // Check for zero-rate on SmartPost and throw Configuration exception.
            if (IsSmartPostService() && packageRateResult.NegRate == 0)
            {
                // A NegRate of exactly zero on a site whose name starts with FDXSP is treated as a
                // setup problem rather than a free shipment.
                throw new CarrierModuleException("SmartPost rate not available. Verify origin and/or meter configuration.");
            }
            return packageRateResult;
        }

        public PackageWeight GetShipWeight()
        {
            if (packageRateResult == null)
            {
                throw new PackageRateNotFoundRatingException();
            }

            // Returns the weight carried on the stored rate, without the SmartPost zero-rate check
            // that GetResult applies.
            return packageRateResult.PackageWeight;
        }
        #endregion

        #region Protected Helpers

        /// <summary>
        /// SmartPost rates are requested with a different API method than standard rates and must be handled up front.
        /// </summary>
        protected bool IsValidSmartPostRequest()
        {
            // Returns true only for non-SmartPost sites whose site service code is one of the six
            // listed codes. A null identifier or an empty code gives false.
            if (identifier != null
                && !String.IsNullOrEmpty(identifier.SiteServiceCode)
            )
            {
                // SmartPost rates are not available through the alternate FdxShipperRater methods.
                if (IsSmartPostService())
                {
                    return false;
                }

                // Only Parcel and Bound Printed Matter services are eligible for SmartPost.

                var serviceCode = identifier.SiteServiceCode;

                if (serviceCode == "01"
                    || serviceCode == "03"
                    || serviceCode == "05"
                    || serviceCode == "06"
                    || serviceCode == "20"
                    || serviceCode == "49"
                )
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Decided by site name alone: any name beginning with FDXSP, in any letter case, counts.
        /// For example, "fdxsp-east" returns true.
        /// </summary>
        protected bool IsSmartPostService()
        {
            if (identifier.SiteName.StartsWith("FDXSP", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        protected PackageRate RatePackage
            ( Account ratingAccount
            , SiteService service
            , AddressInfo shipFrom
            , AddressInfo shipTo
            , PackageInfo package
            , DateTime shipDate
        )
        {
            var fdxAccountProperties = GetFdxAccountProperties(ratingAccount);

            // The account's meter type, not the site name, chooses the rating path, so a
            // SmartPost-metered account goes to the integrator even for a site not named FDXSP.
            if (fdxAccountProperties.MeterType == FdxMeterType.SmartPostMeter)
            {
                return RateWithFsmsNetIntegratorRater(ratingAccount, fdxAccountProperties, service, shipFrom, shipTo, package, shipDate);
            }
            else
            {
                return RateWithLegacyRater(ratingAccount, fdxAccountProperties, service, shipFrom, shipTo, package, shipDate);
            }
        }

        private PackageRate RateWithLegacyRater
            ( Account ratingAccount
            , FdxAccountProperties ratingAccountProperties
            , SiteService service
            , AddressInfo shipFrom
            , AddressInfo shipTo
            , PackageInfo package
            , DateTime shipDate
        )
        {
            // Server version and meter number come straight from the account properties.
            // GetRateV17 is asked for the total amount and is given the account identifier from
            // BuildAccountIdentifier.
            var rater = new FdxShipperRater
                ( ratingAccountProperties.ServerVersion
                , ratingAccountProperties.MeterNumber
            );

            if (service == null)
            {
                throw ExceptionHelper.GetException(MessageKeys.Exceptions.NotFound, "Site Service");
            }

            return rater.GetRateV17
                ( BuildAccountIdentifier(ratingAccount)
                , shipFrom
                , service.ToServiceIdentifier()
                , shipTo
                , package
                , shipDate
                , RateResultType.TotalAmount
                , true
            );
        }

        private PackageRate RateWithFsmsNetIntegratorRater
            ( Account ratingAccount
            , FdxAccountProperties ratingAccountProperties
            , SiteService service
            , AddressInfo shipFrom
            , AddressInfo shipTo
            , PackageInfo package
            , DateTime shipDate
        )
        {
            // Parsed before the call so the result can be stamped afterwards. A level of zero or
            // less leaves whatever ServiceLevel the endpoint set.
            int serviceLevel = service.ServiceLevel.ParseFdxServiceLevel();

            // The endpoint is disposed when the block ends, including when the rate is missing and
            // the method throws.
            using (var integratorInfo = DirectConfigProvider.GetConfiguredEndpoint(ratingAccountProperties))
            {
                // This local shadows the packageRateResult field. It is pre-filled with account
                // and service details and passed by ref so Rate can fill it in or replace it.
                var packageRateResult = new PackageRate
                {
                    AccountIdentifier = new AccountIdentifier
                    {
                        SiteName = ratingAccount.SiteName,
                        CarrierAbbreviation = ratingAccount.CarrierAbbreviation,
                        SiteAccountName = ratingAccount.AccountName,
                        SiteAccountNumber = ratingAccount.AccountNumber
                    },
                    CarrierAbbreviation = service.CarrierAbbreviation,
                    CarrierServiceCode = service.CarrierServiceCode,
                    CarrierServiceDescription = service.CarrierServiceDescription,
                    FreightClass = package.FreightClass,
                    ShipDate = shipDate,
                    SiteName = ratingAccount.SiteName,
                    SiteServiceCode = service.SiteServiceCode,
                    SiteServiceDescription = service.SiteServiceDescription
                };

                integratorInfo.Rate
                    ( ratingAccount.SiteName
                    , service
                    , shipFrom
                    , shipTo
                    , package
                    , ref packageRateResult
                    , shipDate
                );
                // Rate can set the reference to null, which is reported the same way as a missing
                // stored rate.
                if (packageRateResult == null)
                {
                    throw new PackageRateNotFoundRatingException();
                }
                if (serviceLevel > 0)
                {
                    packageRateResult.ServiceLevel = serviceLevel;
                }
                return packageRateResult;
            }                
        }

        protected AccountIdentifier BuildAccountIdentifier(Account account)
        {
            if (account == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "FDX Account"), MessageManager
                    .GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // The carrier abbreviation is fixed to FDX here, while the integrator path copies it
            // from the account.
            return new AccountIdentifier()
            {
                CarrierAbbreviation = "FDX",
                SiteAccountName = account.AccountName,
                SiteAccountNumber = account.AccountNumber,
                SiteName = account.SiteName
            };
        }

        /// <summary>
        /// Three cases raise the same required-parameter RatingException: a null account, missing
        /// AccountProperties or Item, and an Item that is not FdxAccountProperties.
        /// </summary>
        protected FdxAccountProperties GetFdxAccountProperties(Account account)
        {
            if (account == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "FDX Account"), MessageManager
                    .GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            if (account.AccountProperties == null || account.AccountProperties.Item == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "FDX Account Properties"), MessageManager
                    .GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            FdxAccountProperties fdxAccountProperties = account.AccountProperties.Item as FdxAccountProperties;

            if (fdxAccountProperties == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "FDX Account Properties"), MessageManager
                    .GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            return fdxAccountProperties;
        }

        protected Account GetRatingAccount(string siteName)
        {
            // Loads only active FDX rater accounts across all sites, then narrows them by site
            // name below.
            List<Account> accounts = ApiHelper.MgmtSvc.Account.LoadCarrierRaterAccounts(new AccountFilterParameter[]
            {
                new AccountFilterParameter() { AccountFilterAttribute = AccountFilterAttribute.CarrierAbbreviation, AccountFilterValue = "FDX" },
                new AccountFilterParameter() { AccountFilterAttribute = AccountFilterAttribute.IsActive, AccountFilterValue = Boolean.TrueString }
            });

            if (accounts != null && accounts.Count > 0)
            {
                // The preference order is the site's default account, then the site's first
                // account, then any site's default account, then the first account overall. For
                // example, with no site match but a default account on another site, that default
                // is used.
                var siteAccounts = accounts.Where(x => x.SiteName.Equals(siteName, StringComparison.InvariantCultureIgnoreCase));

                if (siteAccounts != null && siteAccounts.Count() > 0)
                {
                    var defaultSiteAccount = siteAccounts.FirstOrDefault(x => x.IsDefault);

                    return defaultSiteAccount ?? siteAccounts.FirstOrDefault();
                }

                var defaultAccount = accounts.FirstOrDefault(x => x.IsDefault);

                return defaultAccount ?? accounts.FirstOrDefault();
            };

            // Reached only when the filtered load returns null or an empty list. The constructor
            // turns this null into a RatingException.
            return null;
        }
        #endregion
    }
}

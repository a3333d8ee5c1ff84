/*
 * Builds the carrier's rate request from one package's details. The constructor does everything
 * that needs a lookup (service info, ship-to country, the site record and its account) and fails
 * early if the account is missing. Execute then assembles the pickup, delivery, package and
 * declared-value parts from those stored values. Pickup details come from the site's own address
 * and time zone, and delivery details come from the ship-to values passed in. Weights and declared
 * values are rounded up to whole numbers before sending.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Core;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration;
using WeltaZo.Utility;


namespace WeltaZo.Carriers.Fsd
{
    internal class FsdRateRequestGenerator
    {
        private readonly FsdServiceInfo mCurrentService;
        private readonly WeltaZo.Integration.Managers.Site mManagement;

        private readonly decimal mDeclaredValue;
        private readonly WeltaZo.Integration.DataObjects.Management.Account mAccount;
        private readonly DateTime mShipDate;
        private readonly WeltaZo.Integration.DataObjects.Rating.PackageWeight mTotalActualWeight;
        private readonly WeltaZo.Integration.DataObjects.Rating.AddressInfo mShipTo;
        private readonly WeltaZo.Integration.DataObjects.Management.FsdAccountProperties mFsdAccountProperties;

        public FsdRateRequestGenerator(
            string siteName,
            string carrierAbbreviation,
            string siteServiceCode,
            string siteAccountName,
            string siteAccountNumber,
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
            decimal declaredValue,
            bool isResidential,
            bool isSaturdayDelivery)
        {
            mCurrentService = new FsdServiceInfo(siteName, siteServiceCode);
            mShipDate = shipDate;
            mDeclaredValue = declaredValue;
            mTotalActualWeight = new WeltaZo.Integration.DataObjects.Rating.PackageWeight
                {
                    ActualWeight = actualWeight,
                    DimLength = length,
                    DimWidth = width,
                    DimHeight = height
                };

            // The country is always resolved by name to its alpha-2 code, whatever countryIsoType
            // says; that argument is only stored alongside.
            mShipTo = new WeltaZo.Integration.DataObjects.Rating.AddressInfo
                {                 
                    City = shipToCity,
                    State = shipToState,
                    Zip = shipToZip,
                    Country = RatingLookups.CountryLookup.ResolveCountry(shipToCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Name).IsoAlpha2,
                    CountryIsoType = countryIsoType,
                    IsResidential = isResidential,
                    IsSaturdayDelivery = isSaturdayDelivery
                };

            // The site record supplies the account lookup here, and the pickup address and time
            // zone in Execute.
            mManagement = at.dD.dK.eA(siteName);
            mAccount = mManagement.GetAccount(
                new WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier
                {
                    SiteName = siteName,
                    SiteAccountNumber = siteAccountNumber,
                    SiteAccountName = siteAccountName,
                    CarrierAbbreviation = carrierAbbreviation
                }
            );

            // A missing account stops construction, so Execute never runs without one.
            if (mAccount == null)
            {
                throw new WeltaZoException("Account not found.");
            }

            // Execute reads the billing account number from these properties.
            mFsdAccountProperties = mAccount.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.FsdAccountProperties;
        }

        /// <summary>
        /// Builds a fresh request from the stored values on each call; nothing is sent here.
        /// </summary>
        public FsdRateRequest Execute()
        {
            // The signature service code, the units and the currency are fixed literals. Ready
            // time is the ship date converted by ToUnixTime. The pickup country is resolved from
            // the site's country name, in the same way as the ship-to country. No street address
            // reaches this class, so delivery gets a fixed literal line, and a null residential
            // flag is sent as false.
            FsdRateRequest rateRequest = new FsdRateRequest
            {
                vendor = new Vendor(),

                service = new Service
                {
                    signatureService = "SR"
                },
                
                shipper = new Shipper
                {
                    accountNumber = mFsdAccountProperties.BillingAccountNumber
                },

                pickupDetail = new PickupDetail
                {
                    readyTime = mShipDate.ToUnixTime(),
                    location = new Location
                    {
                        address = new Address
                        {
                            city = mManagement.SiteAddress.City,
                            stateOrProvinceCode = mManagement.SiteAddress.State,
                            postalCode = mManagement.SiteAddress.PostalCode,
                            countryCode = RatingLookups.CountryLookup.ResolveCountry(mManagement.SiteAddress.CountryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Name).IsoAlpha2,
                            streetLines = GetStreetLines(mManagement.SiteAddress)
                        }
                    },
                    localTimeZone = mManagement.TimeZone
                },

                deliveryDetail = new DeliveryDetail
                {
                    location = new Location
                    {
                        address = new Address
                        {
                            city = mShipTo.City,
                            stateOrProvinceCode = mShipTo.State,
                            postalCode = mShipTo.Zip,
                            countryCode = mShipTo.Country,
                            streetLines = new List<string> { "101 FSD Rating" }
                        },
                        residential = mShipTo.IsResidential.GetValueOrDefault()
                    }
                }
            };


            // Weight is rounded up to whole pounds, so 10.2 becomes 11. Convert.ToInt32 throws
            // OverflowException if the rounded value does not fit in an int.
            Package package = new Package
            {
                weight = new Weight 
                {
                    value = Convert.ToInt32(Math.Ceiling(mTotalActualWeight.ActualWeight)),
                    units = "LB"
                },

                dimensions = new Dimensions
                {
                    length = mTotalActualWeight.DimLength,
                    width = mTotalActualWeight.DimWidth,
                    height = mTotalActualWeight.DimHeight,
                    units = "IN"
                }
            };

            // A positive value is rounded up, so 99.01 becomes 100, and is set on both the total
            // and the package. Zero or a negative value gives a total of 0 and leaves the
            // package's declared value unset.
            if (mDeclaredValue > 0)
            {
                rateRequest.totalDeclaredValue = new TotalDeclaredValue { amount = Convert.ToInt32(Math.Ceiling(mDeclaredValue)), currencyCode = "USD" };

                package.declaredValue = new DeclaredValue { amount = Convert.ToInt32(Math.Ceiling(mDeclaredValue)), currency = "USD" };
            }
            else
            {
                rateRequest.totalDeclaredValue = new TotalDeclaredValue { amount = 0, currencyCode = "USD" };
            }

            rateRequest.packages = new System.Collections.Generic.List<Package> { package };

            return rateRequest;
        }

        protected List<string> GetStreetLines(WeltaZo.Integration.DataObjects.Shipping.Address address)
        {
            List<string> lines = new List<string>();

            if (!string.IsNullOrEmpty(address.AddressLine1)) { lines.Add(address.AddressLine1); }
            if (!string.IsNullOrEmpty(address.AddressLine2)) { lines.Add(address.AddressLine2); }
            if (!string.IsNullOrEmpty(address.AddressLine3)) { lines.Add(address.AddressLine3); }

            return lines;
        }

        /// <summary>
        /// Drops null, empty and whitespace-only entries and keeps the order, so ("12 Main St", "
        /// ", null) gives one line.
        /// </summary>
        protected List<string> MakeStreetLines(params string[] addressLines)
        {
            return new List<string>(addressLines)
                .Where(x => !string.IsNullOrEmpty(x) && !string.IsNullOrEmpty(x.Trim()))
                .ToList();
        }
    }
}

/*
 * Rates one package for this carrier. The constructor keeps the shipment details and logs the rate
 * request; GetRate turns them into a request through FsdRateRequestGenerator, sends it with
 * FsdWebServiceLayer.rate and maps the matching reply entry to a PackageRate. GetRate signals
 * failure only through exceptions, never with a null result: a failed HTTP status, a missing reply
 * and a reply without the site's service each throw a different exception. GetShipWeight answers
 * without calling the carrier, using the rounded-up actual weight.
 */
using System;
using System.Linq;
using System.Net;
using WeltaZo.Carriers.Fsd;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Rating.Calculators;

namespace WeltaZo.Carriers.Fsd
{
    internal class FsdRate : IPackageRateCalculator
    {
        /// <summary>
        /// Copies of the constructor arguments. GetRate reads them on every call, so one instance
        /// can be rated again without being rebuilt.
        /// </summary>
        private decimal mActualWeight = 0.0m;
        private int mLength = 0;
        private int mWidth = 0;
        private int mHeight = 0;
        private string mCarrierAbbreviation = string.Empty;
        private string mSiteName = string.Empty;
        private string mSiteServiceCode = string.Empty;
        private string mSiteAccountName = string.Empty;
        private string mSiteAccountNumber = string.Empty;
        private DateTime mShipDate;

        private string mShipToCity = string.Empty;
        private string mShipToState = string.Empty;
        private string mShipToZip = string.Empty;
        private string mShipToCountry = string.Empty;

        private decimal mDeclaredValue = 0.0m;
        private bool mIsResidential = false;
        private bool mIsSaturdayDelivery = false;

        /// <summary>
        /// shipToStreetAddress and countryIsoType are taken but not kept; GetRate always passes
        /// ISO_3166_2_Alpha_2 to the generator.
        /// </summary>
        public FsdRate(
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
            decimal declaredValue,
            bool isResidential,
            bool isSaturdayDelivery)
        {
            mActualWeight = actualWeight;
            mLength = length;
            mWidth = width;
            mHeight = height;

            mCarrierAbbreviation = carrierAbbreviation;
            mSiteName = siteName;
            mSiteServiceCode = siteServiceCode;
            mSiteAccountName = siteAccountName;
            mSiteAccountNumber = siteAccountNumber;

            mShipDate = shipDate;

            mShipToCity = shipToCity;
            mShipToState = shipToState;
            mShipToZip = shipToZip;
            mShipToCountry = shipToCountry;

            mDeclaredValue = declaredValue;
            mIsResidential = isResidential;
            mIsSaturdayDelivery = isSaturdayDelivery;

            // Log the rate request.
            TransactionLogHolder logHolder = new TransactionLogHolder(siteName, siteServiceCode, siteAccountNumber);
            // Logging happens here at construction, not when GetRate runs, so each instance logs
            // once however often it is rated.
            logHolder.LogRateRequest(shipDate, actualWeight, length, width, height, 0, false);
        }


        public PackageRate GetRate()
        {
            // Only ai.CarrierAbbreviation is read later; the other values are copied again from
            // the fields.
            WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier ai = new WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier
            {
                CarrierAbbreviation = mCarrierAbbreviation,
                SiteAccountName = mSiteAccountName,
                SiteAccountNumber = mSiteAccountNumber,
                SiteName = mSiteName
            };

            // Make the call.
            FsdRateRequest rateRequest = new FsdRateRequestGenerator(mSiteName, mCarrierAbbreviation, mSiteServiceCode, mSiteAccountName, mSiteAccountNumber, mShipToCity, mShipToState, mShipToZip, mShipToCountry, CountryIsoType.ISO_3166_2_Alpha_2, mActualWeight, mLength, mWidth, mHeight, mShipDate, mDeclaredValue, mIsResidential, mIsSaturdayDelivery).Execute();
            FsdResponse<FsdRateResponse> rateResponse = new FsdWebServiceLayer().rate(rateRequest);

            if (rateResponse != null)
            {
                // Any status other than 200, 201 or 204 is a rejection. The carrier's error
                // description is preferred, and the status message is used only when that
                // description is empty; for example, a 400 with an empty description throws with
                // its status message.
                if (rateResponse.StatusCode != HttpStatusCode.OK
                    && rateResponse.StatusCode != HttpStatusCode.Created
                    && rateResponse.StatusCode != HttpStatusCode.NoContent)
                {
                    if (!string.IsNullOrEmpty(rateResponse.ErrorDescription))
                    {
                        throw new FsdRuleException(rateResponse.ErrorDescription);
                    }
                    else
                    {
                        throw new FsdRuleException(rateResponse.StatusMessage);
                    }
                }

                FsdServiceInfo si = new FsdServiceInfo(mSiteName, mSiteServiceCode);
                // The first entry whose serviceType equals the site's service code is taken,
                // compared with invariant rules and ignoring case; any later duplicates are
                // ignored. If no entry matches, delivery is reported unavailable below.
                ShipmentRate x = rateResponse.ResponseObject.shipmentRates
                    .FirstOrDefault(y => y.shippingService.serviceType.Equals(si.ServiceCode, StringComparison.InvariantCultureIgnoreCase));

                // The rate is the sum of every charge amount and is used for both NegRate and
                // PubRate; for example, charges of 12.50 and 3.25 give 15.75 for each. ShipWeight
                // is the carrier's total weight, not the local rounded weight. The zone comes from
                // PricingZoneMethods.ConvertPricingZone. CarrierAbbreviation is taken from the
                // service info's ServiceProvider, while the account identifier keeps the
                // constructor's abbreviation.
                if (x != null)
                {
                    // Make the package rate.
                    PackageRate pr = new PackageRate
                    {
                        AccountIdentifier = new WeltaZo.Integration.DataObjects.Rating.AccountIdentifier
                            {
                                CarrierAbbreviation = ai.CarrierAbbreviation,
                                SiteAccountName = mSiteAccountName,
                                SiteAccountNumber = mSiteAccountNumber,
                                SiteName = mSiteName
                            },
                        IsFreightRate = false,
                        PackageWeight = new WeltaZo.Integration.DataObjects.Rating.PackageWeight
                            {
                                ActualWeight = mActualWeight,
                                DimLength = mLength,
                                DimWidth = mWidth,
                                DimHeight = mHeight,
                                ShipWeight = x.totalWeight.value
                            },
                        NegRate = x.chargeDetails.Sum(cd => cd.currencyAmount.amount),
                        PubRate = x.chargeDetails.Sum(cd => cd.currencyAmount.amount),
                        Zone = new WeltaZo.Integration.DataObjects.Rating.Zone { ZoneNumber = PricingZoneMethods.ConvertPricingZone(x.pricingZone) },
                        ServiceLevel = 0,
                        SiteName = mSiteName,
                        ShipDate = mShipDate,
                        SiteServiceCode = mSiteServiceCode,
                        SiteServiceDescription = si.Description,
                        CarrierAbbreviation = si.ServiceProvider
                    };

                    return pr;
                }
                else
                {
                    throw new FsdDeliveryUnavailableException();
                }
            }
            // Reached only when the web service layer returned no reply at all.
            throw new PackageRateNotFoundRatingException();
        }

        /// <summary>
        /// Answers without a carrier call: ShipWeight is the actual weight rounded up to a whole
        /// unit, so 4.2 gives 5 and 7.0 stays 7. This can differ from the weight GetRate reports.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Rating.PackageWeight GetShipWeight()
        {
            return new WeltaZo.Integration.DataObjects.Rating.PackageWeight
                {
                    ActualWeight = mActualWeight,
                    DimLength = mLength,
                    DimWidth = mWidth,
                    DimHeight = mHeight,
                    ShipWeight = Math.Ceiling(mActualWeight)
                };
        }
    }

}

/*
 * Collects the site, account, destination country and package dimensions for one rating request
 * and works out the ship weight once, in the constructor. GetPackageWeight and GetPackageRate then
 * build new objects from those stored fields on every call, so each caller gets its own instance
 * to fill in or change. The rate starts with zero public and negotiated amounts, empty service
 * codes and descriptions, and the zone number held in DestinationZone, which the constructor sets
 * to 0.
 */
using System;
using WeltaZo.ClassUtilities;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Helpers;
using WeltaZo.Integration.Rating;
using WeltaZo.Integration.Resources;
using LogNet;

namespace WeltaZo.Carriers.Dalsalor.Services.RatingWorkers
{
    internal class ShipRequest : RequestBase
    {
        #region Private Members

        protected string CarrierAbbreviation;
        protected string SiteName;
        protected string SiteServiceCode;
        protected string SiteAccountName;
        protected string SiteAccountNumber;
        protected DateTime ShipDate;
        /// <summary>
        /// Set to zone 0 by the constructor. GetPackageRate copies only its number into a new Zone,
        /// so a returned rate never shares this instance.
        /// </summary>
        protected Zone DestinationZone;
        /// <summary>
        /// Weight used for rating. It is the calculator's ShipWeight when a calculator is supplied
        /// and returns a result, and the actual weight passed in otherwise.
        /// </summary>
        protected decimal ShipWeight;
        protected string ShipTo;
        protected string ShipToCountry;
        protected string CountryIsoType;

        // Additional Member Fields
        protected decimal ActualWeight;
        protected int DimLength;
        protected int DimHeight;
        protected int DimWidth;
        protected string OriginCountry;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ShipRequest(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber,                
            string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry,             
            CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, ShipWeightCalculator shipWeightCalculator)
        {
            // Keeps the string that EnumUtilities.ToDescription gives for the enum, not the enum
            // value itself.
            this.CountryIsoType = WeltaZo.ClassUtilities.EnumUtilities.ToDescription(countryIsoType);

            this.DestinationZone = new Zone { ZoneNumber = 0 };

            // Determine the 'ShipToLocation'
            this.ShipTo = string.Empty;

            // Calculate the Package Weight
            if (shipWeightCalculator != null)
            {
                // The calculator gets the ship date, the actual weight and the three dimensions,
                // with 0 and packageInWarehouse false for the remaining inputs. Only its
                // ShipWeight is kept.
                var packageWeight = shipWeightCalculator.GetPackageWeight(shipDate, actualWeight, length, width, height, 0, packageInWarehouse:false);
                if (packageWeight != null)
                {
                    this.ShipWeight = packageWeight.ShipWeight;
                }
                else
                {
                    // A null result from the calculator falls back to the raw actual weight, the
                    // same as having no calculator at all.
                    this.ShipWeight = actualWeight;
                }
            }
            else
            {
                this.ShipWeight = actualWeight;
            }
            // The actual weight and the dimensions are stored as given, without checks, and flow
            // unchanged into both PackageWeight objects built below.
            this.ActualWeight = actualWeight;
            this.DimLength = length;
            this.DimHeight = height;
            this.DimWidth = width;

            this.CarrierAbbreviation = carrierAbbreviation;
            this.SiteName = siteName;
            this.SiteServiceCode = siteServiceCode;
            this.SiteAccountName = siteAccountName;
            this.SiteAccountNumber = siteAccountNumber;
            this.ShipDate = shipDate;

            this.ShipToCountry = shipToCountry;
            this.OriginCountry = originCountry;
        }

        /// <summary>
        /// Returns a new object on each call. DimWeight and DimWeightFactor are not set here, while
        /// GetPackageRate sets them to 0 and 1.
        /// </summary>
        public virtual PackageWeight GetPackageWeight()
        {
            return new PackageWeight
            {
                ShipWeight = ShipWeight,
                ActualWeight = ActualWeight,
                DimHeight = DimHeight,
                DimLength = DimLength,
                DimWidth = DimWidth
            };
        }

        /// <summary>
        /// Initialize the Package Rate object
        /// </summary>
        /// <returns></returns>
        public virtual PackageRate GetPackageRate()
        {
            // The account identifier repeats the site name and carrier abbreviation next to the
            // account number and name, so the returned rate carries the full account key on its
            // own.
            return new PackageRate
            {
                PubRate = 0,
                NegRate = 0,
                ShipDate = ShipDate,
                CarrierAbbreviation = CarrierAbbreviation,
                CarrierServiceCode = string.Empty,
                CarrierServiceDescription = string.Empty,
                SiteName = SiteName,
                SiteServiceCode = SiteServiceCode,
                SiteServiceDescription = string.Empty,
                Zone = new Zone { ZoneNumber = DestinationZone.ZoneNumber },
                PackageWeight = new PackageWeight
                {
                    ActualWeight = ActualWeight,
                    ShipWeight = ShipWeight,
                    DimHeight = DimHeight,
                    DimLength = DimLength,
                    DimWidth = DimWidth,
                    DimWeight = 0,
                    DimWeightFactor = 1
                },
                AccountIdentifier = new AccountIdentifier
                {
                    SiteName = SiteName,
                    CarrierAbbreviation = CarrierAbbreviation,
                    SiteAccountNumber = SiteAccountNumber,
                    SiteAccountName = SiteAccountName
                }
            };
        }
    }
}

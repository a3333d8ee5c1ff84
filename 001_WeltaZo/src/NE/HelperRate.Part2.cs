using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;

namespace NE
{
    #region Content

    /// <summary>
    /// Handles wrapped rates where instances of <see cref="PackageRate"/> need to be returned. Note the
    /// virtual attribute is applied for testing. Do not remove.
    /// </summary>
    internal class WrappedRateManager
    {
        #region Member Variables

        private bool includeSpecialServices;
        protected readonly string siteName;
        protected readonly string carrierAbbreviation;
        protected readonly string siteServiceCode;
        protected readonly string siteAccountName;
        protected readonly string siteAccountNumber;
        protected readonly bool accountOption;
        protected readonly AddressInfo shipFrom;
        protected readonly AddressInfo shipTo;
        protected readonly List<PackageInfo> packages = new List<PackageInfo>();
        protected readonly DateTime shipDate;
        protected readonly ServiceInfo serviceInfo;
        private Rq inclusionManager;
        private Rw surchargeManager;
        private decimal inclusionPubRate;
        private decimal inclusionNegRate;
        private decimal surchargePubRate;
        private decimal surchargeNegRate;

        #endregion

        #region Constructors

        public WrappedRateManager
        (
            string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName,
            string siteAccountNumber, DateTime shipDate, AddressInfo shipTo,
            IEnumerable<PackageInfo> items,
            string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate
        )
        {
            if (siteName == null)
                throw new ArgumentNullException("SiteName");
            this.siteName = siteName;

            if (siteServiceCode == null)
                throw new ArgumentNullException("SiteServiceCode");
            this.siteServiceCode = siteServiceCode;

            // Carrier, account and ship-from values come from the resolved PS account, not from
            // the raw arguments.
            PS account = new PS(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber);
            this.carrierAbbreviation = account.PW.CarrierAbbreviation;
            this.siteAccountName = account.PW.SiteAccountName;
            this.siteAccountNumber = account.PW.SiteAccountNumber;
            accountOption = account.km;
            shipFrom = account.PY;

            if (shipTo == null)
                throw new ArgumentNullException("ShipTo");
            this.shipTo = shipTo;

            if (items != null)
                packages.AddRange(items);

            this.shipDate = shipDate;

            // Create ServiceInfo for classes that need this information for enhanced security.
            serviceInfo = new ServiceInfo()
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                RequestedService = siteServiceCode,
                AccountIdentifier = new AccountIdentifier()
                {
                    CarrierAbbreviation = carrierAbbreviation,
                    SiteName = siteName,
                    SiteAccountName = siteAccountName,
                    SiteAccountNumber = siteAccountNumber
                },
                FreightCompany = freightCompany
            };
            // Zero or negative discount, weight and minimum values leave these entries null. Code
            // later in this class treats null as "not supplied".
            if (freightDiscount > 0)
            {
                serviceInfo.FreightDiscount = new ServiceInfoFreightDiscount()
                {
                    Amount = freightDiscount
                };
            }
            if (freightTotalWeight > 0)
            {
                serviceInfo.FreightWeight = new ServiceInfoFreightWeight()
                {
                    TotalWeight = freightTotalWeight
                };
            }
            if (freightShipmentMinimumRate > 0)
            {
                serviceInfo.FreightShipmentMinimumRate = new ServiceInfoFreightShipmentMinimumRate()
                {
                    Amount = freightShipmentMinimumRate
                };
            }

            // Initialize special service rate managers
            inclusionManager = new Rq(shipFrom, serviceInfo, shipDate);
            surchargeManager = new Rw(shipFrom, serviceInfo, shipDate);
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets or sets a value representing whether this instance should attempt include special services
        /// in the calculation of the rate.
        /// </summary>
        public virtual bool IncludeSpecialServices { get { return includeSpecialServices; } set { includeSpecialServices = value; } }

        #endregion
        #region Virtual Methods

        /// <summary>
        /// Gets a value returned from the rating web service(s) representing pricing information for the 
        /// specified ship to and package(s).
        /// </summary>
        /// <returns></returns>
        public virtual PackageRate GetRate()
        {
            PackageRate aggregate = new PackageRate();
            aggregate.PackageWeight = new PackageWeight();

            aggregate.ShipDate = shipDate;

            // GetPackageRates also accumulates the inclusion and surcharge totals through
            // ApplySpecialServices, so it must run before ApplyAdditionalCharges reads them.
            GetPackageRates().ForEach(delegate(PackageRate rate)
            {
                if (aggregate.AccountIdentifier == null)
                {
                    aggregate.AccountIdentifier = rate.AccountIdentifier;
                    aggregate.CarrierAbbreviation = rate.CarrierAbbreviation;
                    aggregate.CarrierServiceCode = rate.CarrierServiceCode;
                    aggregate.CarrierServiceDescription = rate.CarrierServiceDescription;
                    aggregate.SiteServiceCode = rate.SiteServiceCode;
                    aggregate.SiteServiceDescription = rate.SiteServiceDescription;
                    aggregate.ServiceLevel = rate.ServiceLevel;
                    aggregate.RouteCode = rate.RouteCode;

                    aggregate.SiteName = rate.SiteName;
                }

                aggregate.PubRate += rate.PubRate;
                aggregate.NegRate += rate.NegRate;
                // Zone is overwritten on each pass, so the last rate's zone wins. A rate with a
                // null Zone throws here.
                aggregate.Zone = new Zone()
                {
                    ZoneNumber = rate.Zone.ZoneNumber
                };

                if (rate.PackageWeight != null)
                {
                    aggregate.PackageWeight.ActualWeight += rate.PackageWeight.ActualWeight;
                    aggregate.PackageWeight.ShipWeight += rate.PackageWeight.ShipWeight;
                    // Add dimensional weight information only if the shipment is for a single package.
                    if (packages.Count() == 1)
                    {
                        aggregate.PackageWeight.DimWeight = rate.PackageWeight.DimWeight;
                        aggregate.PackageWeight.DimLength = rate.PackageWeight.DimLength;
                        aggregate.PackageWeight.DimWidth = rate.PackageWeight.DimWidth;
                        aggregate.PackageWeight.DimHeight = rate.PackageWeight.DimHeight;
                    }
                }
            }
            );

            // The shipment-scope pass runs after all package passes, so its costs build on the
            // same running totals.
            ApplySpecialServices(null, ref aggregate, SpecialServiceScope.Shipment);

            return ApplyAdditionalCharges(aggregate);
        }

        /// <summary>
        /// Adds to the rate the additional pricing associated with the selected carrier.
        /// </summary>
        /// <param name="aggregate">Rate to insert additional pricing into</param>
        /// <returns>Rate with additional pricing</returns>
        protected virtual PackageRate ApplyAdditionalCharges(PackageRate aggregate)
        {
            // Inclusion totals are added before the shipment charge and surcharges after it, so
            // the carrier request in ApplyShipmentCharge sees the rate with inclusions included.
            aggregate.PubRate += InclusionPubRate;
            aggregate.NegRate += InclusionNegRate;

            // We now do this after getting the rate since we do not have all pieces of the shipment in
            // the beginning. Moving this here also prevents us from double charging when a request is for more
            // than one package.

            ApplyShipmentCharge(serviceInfo, aggregate);

            aggregate.PubRate += SurchargePubRate;
            aggregate.NegRate += SurchargeNegRate;

            return aggregate;
        }
        protected virtual void ApplyShipmentCharge(ServiceInfo service, PackageRate rate)
        {
            if (!this.IncludeSpecialServices)
            {
                return;
            }

            // each carrier wrapper must handle this call/request until we can standardize the request
            // skip over for now
            if (serviceInfo.CarrierAbbreviation.Equals("FDX", StringComparison.InvariantCultureIgnoreCase))
                return;

            // Check to see if the service is available and return just the shipment costs if valid.
            try
            {
                SpecialServiceInfo request = inclusionManager.Ru();
                if (request != null)
                {
                    SpecialServiceCharge shipmentOutput = Fz.CarrierRatingServiceFactory.Create(siteName, carrierAbbreviation, accountOption).CreateSpecialServiceRatingService(serviceInfo, request, rate, new List<SpecialServiceInfo>()).GetRate();
                    // The shipment cost is rounded to cents before it is added; the inclusion and
                    // surcharge totals are not rounded.
                    rate.PubRate += Math.Round(shipmentOutput.PublicCharge, 2);
                    rate.NegRate += Math.Round(shipmentOutput.NegotiatedCharge, 2);
                }
            }
            // Non-existent rates are just errors and now simply ignored.
            // This also gracefully handles the debug rates used when the service is on but has no rates!
            catch (WeltaZoException)
            {
            }
        }
        protected virtual List<PackageRate> GetPackageRates()
        {
            List<PackageRate> rates = new List<PackageRate>();
            List<PackageInfo> processedItems = GetPackagesToRate();
            decimal totalWeight = this.GetTotalWeight(packages);

            // Check to see if the package has specific options
            processedItems.ForEach(delegate(PackageInfo item)
               {
                   // When a total freight weight is configured, it replaces the computed package
                   // total for every carrier call.
                   decimal freightDiscount = serviceInfo.FreightDiscount == null ? 0 : serviceInfo.FreightDiscount.Amount;
                   if (serviceInfo.FreightWeight != null)
                       totalWeight = serviceInfo.FreightWeight.TotalWeight;
                   IPackageRateCalculator ratingCarrierCall = CreateCarrierCall(shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country, shipTo.CountryIsoType, item.ActualWeight, item.DimLength, item.DimWidth, item.DimHeight, item.FreightClass, serviceInfo.FreightCompany, freightDiscount, totalWeight, item.DeclaredValue ?? 0, shipTo.IsResidential ?? false, shipTo.IsSaturdayDelivery ?? false);
                   IUnboxedPackageRateCalculator fedExCall = ratingCarrierCall as IUnboxedPackageRateCalculator;
                   if (fedExCall != null)
                   {
                       // The unboxed flag is passed only when the carrier call is a IUnboxedPackageRateCalculator.
                       fedExCall.SetUnboxed(item.IsUnboxed ?? false);
                   }
                   PackageRate rate = ratingCarrierCall.GetRate();
                   ApplySpecialServices(item, ref rate, SpecialServiceScope.Package);
                   rates.Add(rate);
               }
            );

            return rates;
        }

        protected virtual void ApplySpecialServices(PackageInfo item, ref PackageRate rate, SpecialServiceScope scope)
        {
            if (!this.IncludeSpecialServices)
            {
                return;
            }
            var inclusions = inclusionManager.aU(shipTo, item, scope);
            foreach (SpecialServiceInfo request in inclusions)
            {
                // Check to see if the service is available and add costs if valid.
                try
                {
                    SpecialServiceCharge inclusionOutput = Fz.CarrierRatingServiceFactory.Create(siteName, carrierAbbreviation, accountOption).CreateSpecialServiceRatingService(serviceInfo, request, rate, inclusions.ToList()).GetRate();
                    InclusionPubRate += inclusionOutput.PublicCharge;
                    InclusionNegRate += inclusionOutput.NegotiatedCharge;
                }
                // Non-existent rates are just errors and now simply ignored.
                // This also gracefully handles the debug rates used when the service is on but has no rates!
                catch (WeltaZoException) { }
            }

            // Surcharges are requested with an empty inclusion list, while inclusions are
            // requested with the full inclusion list.
            foreach (SpecialServiceInfo request in surchargeManager.aU(shipTo, item, scope))
            {
                // Check to see if the service is available and add costs if valid.
                try
                {
                    SpecialServiceCharge surchargeOutput = Fz.CarrierRatingServiceFactory.Create(siteName, carrierAbbreviation, accountOption).CreateSpecialServiceRatingService(serviceInfo, request, rate, new List<SpecialServiceInfo>()).GetRate();
                    // Only package-scope calls (item not null) can trigger the Oversize
                    // replacement.
                    if (item != null && surchargeOutput.SpecialServiceName.Equals("Oversize", StringComparison.InvariantCultureIgnoreCase))
                    {
                        switch (carrierAbbreviation.ToUpper())
                        {
                            case "SDD":
                                // Reset shipment rates because SmartPost requires all the packages to have the same Oversize Surcharge if
                                // one has it.  Once it is found, it replaces any existing surcharges.
                                if (rate.PackageWeight.ShipWeight >= 100)
                                {
                                    // The package rate is replaced, not added to, and the
                                    // surcharge is zeroed so it is not counted twice in the totals
                                    // below.
                                    rate.PubRate = surchargeOutput.PublicCharge;
                                    rate.NegRate = surchargeOutput.NegotiatedCharge;
                                    surchargeOutput.PublicCharge = 0;
                                    surchargeOutput.NegotiatedCharge = 0;
                                }
                                break;
                            case "POS":
                                // Reset shipment rates because Parcel Select requires all the packages to have the same
                                // Oversize Surcharge if one has it.  Once it is found, it replaces any existing surcharges.
                                rate.PubRate = surchargeOutput.PublicCharge;
                                rate.NegRate = surchargeOutput.NegotiatedCharge;
                                surchargeOutput.PublicCharge = 0;
                                surchargeOutput.NegotiatedCharge = 0;
                                break;
                        }
                    }
                    SurchargePubRate += surchargeOutput.PublicCharge;
                    SurchargeNegRate += surchargeOutput.NegotiatedCharge;
                }
                // Non-existent rates are just errors and now simply ignored.
                // This also gracefully handles the debug rates used when the service is on but has no rates!
                catch (WeltaZoException) { }
            }

            // Note that the CA Compliance Charge must be applied even if the option is turned
            // off for this carrier by omitting it in DALSALORLink.xml.  This is because the 'turn off'
            // option isused for processing shipments mixed in with Canadian shipments.
            if (scope == default(SpecialServiceScope) && Fz.CarrierRatingServiceFactory.RequiresAccountNumber(carrierAbbreviation))
            {
                if (String.Compare(shipTo.State, "CA", true) == 0 || Jd.KJ.KP(siteName, siteServiceCode, siteAccountNumber, siteAccountName).Ix == "CA")
                {
                    SpecialServiceInfo request = surchargeManager.QV("California Compliance Surcharge");
                    if (request != null)
                    {
                        // No catch surrounds this call, so a WeltaZoException here
                        // propagates, unlike the calls above.
                        SpecialServiceCharge surchargeOutput = Fz.CarrierRatingServiceFactory.Create(siteName, carrierAbbreviation).CreateSpecialServiceRatingService(serviceInfo, request, rate, new List<SpecialServiceInfo>()).GetRate();
                        SurchargePubRate = SurchargePubRate + surchargeOutput.PublicCharge;
                        SurchargeNegRate = SurchargeNegRate + surchargeOutput.NegotiatedCharge;
                    }
                }
            }
        }

        /// <summary>
        /// This returns the stored list itself, so callers that change it change this instance's
        /// packages.
        /// </summary>
        protected virtual List<PackageInfo> GetPackagesToRate()
        {
            return this.packages;
        }

        protected virtual IPackageRateCalculator CreateCarrierCall(string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, string freightClass, string freightCompany, decimal freightDiscount, decimal totalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            try
            {
                return Fz.CarrierRatingServiceFactory.Create(siteName, carrierAbbreviation, accountOption).CreateSiteRatingService(
                   siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber, shipTo.StreetAddress, shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country,
                   shipTo.CountryIsoType, actualWeight, length, width, height, shipDate, freightClass, freightCompany, freightDiscount, totalWeight, declaredValue, isResidential, isSaturdayDelivery
                );
            }
            catch (System.Configuration.ConfigurationErrorsException)
            {
                // On a configuration error, rating falls back to a directly created Fz.DefaultRatingModule with the
                // same arguments.
                return new Fz.DefaultRatingModule().CreateFreightPackageRateCalculator(
                   siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber, shipTo.StreetAddress, shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country,
                   shipTo.CountryIsoType, actualWeight, length, width, height, shipDate, freightClass, freightCompany, freightDiscount, totalWeight, declaredValue, isResidential, isSaturdayDelivery
                );
            }
        }

        protected virtual decimal GetTotalWeight(IEnumerable<PackageInfo> packageInfo)
        {
            decimal total = 0;
            // Null packages throw here; the constructor stores an empty list when items is null.
            foreach (PackageInfo aRate in packageInfo)
            {
                total += aRate.ActualWeight;
            }

            return total;
        }

        #endregion
        #region Protected Members

        protected decimal InclusionPubRate
        {
            get { return this.inclusionPubRate; }
            set { this.inclusionPubRate = value; }
        }
        protected decimal InclusionNegRate
        {
            get { return this.inclusionNegRate; }
            set { this.inclusionNegRate = value; }
        }
        protected decimal SurchargePubRate
        {
            get { return this.surchargePubRate; }
            set { this.surchargePubRate = value; }
        }
        protected decimal SurchargeNegRate
        {
            get { return this.surchargeNegRate; }
            set { this.surchargeNegRate = value; }
        }

        #endregion
    }

    #endregion
    #region Content

    /// <summary>
    /// Compares rates based on <see cref="PackageRate.PubRate"/>. Default sort is in
    /// ascending order to provide support for Rate Shopping.</summary>
    internal class PackageRateComparer : IComparer<PackageRate>, System.Collections.IComparer
    {
        #region Nested Types

        public enum RateToCompare
        {
            Pub,
            Neg
        }

        #endregion
        #region Member Variables

        private readonly RateToCompare rateToCompare;
        private readonly bool descending;

        #endregion

        #region Constructors

        /// <summary>
        /// The default comparer sorts ascending by published price, so the cheapest rate comes
        /// first.
        /// </summary>
        public PackageRateComparer() : this(RateToCompare.Pub, false)
        {
        }

        public PackageRateComparer(RateToCompare rate, bool descending)
        {
            rateToCompare = rate;
            this.descending = descending;
        }

        #endregion
        #region IComparer Members

        /// <summary>
        /// Compare two rates.
        /// </summary>
        /// <param name="x">First rate</param>
        /// <param name="y">Second rate</param>
        /// <returns>Less than 0 if x sorts before y; 0 if equal; greater than 0 if x sorts after y, by the rate comparison type and order</returns>
        public int Compare(object x, object y)
        {
            PackageRate a = x as PackageRate;
            if (a == null)
                throw new ArgumentException("object x is not a PackageRate");

            PackageRate b = y as PackageRate;
            if (b == null)
                throw new ArgumentException("object y is not a PackageRate");

            return this.Compare(a, b);
        }

        /// <summary>
        /// Compare two rates.
        /// </summary>
        /// <param name="x">First rate</param>
        /// <param name="y">Second rate</param>
        /// <returns>Less than 0 if x sorts before y; 0 if equal; greater than 0 if x sorts after y, by the rate comparison type and order</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public int Compare(PackageRate x, PackageRate y)
        {
            if (x == null)
                throw new ArgumentNullException("x");

            if (y == null)
                throw new ArgumentNullException("y");
            
            // Descending order swaps the operands instead of negating the result. Neg, or any
            // other value, compares NegRate.
            if (descending)
            {
                switch (rateToCompare)
                {
                    case RateToCompare.Pub:
                        return y.PubRate.CompareTo(x.PubRate);
                    default:
                        return y.NegRate.CompareTo(x.NegRate);
                }
            }

            switch (rateToCompare)
            {
                case RateToCompare.Pub:
                    return x.PubRate.CompareTo(y.PubRate);
                default:
                    return x.NegRate.CompareTo(y.NegRate);
            }
        }
        #endregion
    }
    #endregion
}

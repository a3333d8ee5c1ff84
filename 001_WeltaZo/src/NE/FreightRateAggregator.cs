using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;
using NE;
using App.Shipping.Support;

namespace NE
{
    /// <summary>
    /// Handles aggregation of rates and helper classes.
    /// </summary>
    internal class FreightRateAggregator
    {
        #region Member Variables
        //Accessibility for unit tests.
        protected decimal minimumRate;

        // used to track freight class for consolidation
        protected string consolidatedFreightClass = "500";

        // Set this in asignemtn to only look once even if we decide to fetch it.
        protected readonly decimal shipmentMinimumRate;
        #endregion

        /// <summary>
        /// A non-positive value means no shipment-level minimum, so SortByMinimumCharge falls back
        /// to the highest per-rate minimum charge.
        /// </summary>
        public FreightRateAggregator(decimal freightShipmentMinimumRate)
        {
            shipmentMinimumRate = freightShipmentMinimumRate;
        }
        
        /// <summary>
        /// Aggregates multiple <see cref="PackageRate"/> instance(s) into a single instance.
        /// </summary>
        /// <param name="rates">Rates to aggregate</param>
        /// <returns>Aggregate rate</returns>
        public virtual PackageRate AggregateRates(List<PackageRate> rates)
        {
            // Null or empty input yields an empty rate rather than an exception, so callers always
            // get a non-null result.
            if ((rates == null) || (rates.Count == 0))
                return new PackageRate();

            // This must run first: it reorders the list and sets minimumRate, which the final
            // clamping reads.
            SortByMinimumCharge(rates);

            // create list for standard aggregated rate
            PackageRate standard = new PackageRate();
            // Descriptive and freight fields come from the first rate only, the one with the
            // highest minimum charge after the sort; PubRate and NegRate are summed across every
            // rate.
            rates.ForEach(delegate (PackageRate aRate)
            {
                // create new rate from current rate of standard aggregate rate
                if (standard.AccountIdentifier == null)
                {
                    standard.SiteName = aRate.SiteName;
                    standard.AccountIdentifier = aRate.AccountIdentifier;
                    standard.CarrierAbbreviation = aRate.CarrierAbbreviation;
                    standard.CarrierServiceCode = aRate.CarrierServiceCode;
                    standard.CarrierServiceDescription = aRate.CarrierServiceDescription;
                    standard.SiteServiceCode = aRate.SiteServiceCode;
                    standard.SiteServiceDescription = aRate.SiteServiceDescription;
                    standard.ServiceLevel = aRate.ServiceLevel;
                    standard.ShipDate = aRate.ShipDate;
                    standard.RouteCode = aRate.RouteCode;
                    standard.PackageWeight = new PackageWeight();
                    standard.PackageWeight.ActualWeight = aRate.FreightTotalWeight ?? 0;
                    standard.PackageWeight.ShipWeight = aRate.FreightTotalWeight ?? 0;
                    standard.FreightDeficitRatePerHundred = aRate.FreightDeficitRatePerHundred ?? 0;
                    standard.FreightDeficitWeight = aRate.FreightDeficitWeight ?? 0;
                    standard.FreightDiscount = aRate.FreightDiscount ?? 0;
                    standard.FreightMinimumCharge = aRate.FreightMinimumCharge ?? 0;
                    standard.FreightRatePerHundred = aRate.FreightRatePerHundred ?? 0;
                    standard.FreightTotalWeight = aRate.FreightTotalWeight ?? standard.PackageWeight.ShipWeight;
                }
                standard.PubRate += aRate.PubRate;
                standard.NegRate += aRate.NegRate;
            }
            );

            // Get deficit rate for entire order if applicable.
            PackageRate deficit = ShipmentHelpers.fK(standard);

            // Only the first rate's deficit weight is checked; when it has no value, the deficit
            // from HS stands as returned and the per-class deficit below is skipped.
            if (rates[0].FreightDeficitWeight.HasValue)
            {
                // new variables to hold deficit rate for individual rates
                decimal deficitRate;
                // total weight of all the rates
                decimal totalWeight = GetTotalWeight(rates);

                // sort the rates by freight class to find the highest weight for the class
                rates.Sort(CompareByFreightClass);
                // The weight gap up to the deficit weight is added to the lowest freight class,
                // which sorts first. For example, a deficit weight of 500 and a total of 420 adds
                // 80 to rates[0]. A total above the deficit weight makes this negative.
                rates[0].PackageWeight.ActualWeight += Convert.ToDecimal(rates[0].FreightDeficitWeight) - totalWeight;

                // look for highest deficit by processing the individual rates rather than the mixed classed as we did earlier
                deficitRate = 0;
                rates.ForEach(delegate(PackageRate item)
                {
                   // Each rate is rounded to cents before summing. For example, 180 lb at 25.00
                   // per hundred gives 1.8 * 25.00 = 45.00.
                   deficitRate = deficitRate + decimal.Round((item.PackageWeight.ActualWeight / 100) * Convert.ToDecimal(item.FreightDeficitRatePerHundred ?? 0), 2);
                }
                );
                deficit.SiteName = rates[0].SiteName;
                deficit.AccountIdentifier = rates[0].AccountIdentifier;
                deficit.CarrierAbbreviation = rates[0].CarrierAbbreviation;
                deficit.CarrierServiceCode = rates[0].CarrierServiceCode;
                deficit.CarrierServiceDescription = rates[0].CarrierServiceDescription;
                deficit.SiteServiceCode = rates[0].SiteServiceCode;
                deficit.SiteServiceDescription = rates[0].SiteServiceDescription;
                deficit.ServiceLevel = rates[0].ServiceLevel;
                deficit.ShipDate = rates[0].ShipDate;
                deficit.RouteCode = rates[0].RouteCode;
                deficit.PackageWeight = new PackageWeight();
                deficit.PackageWeight.ActualWeight = rates[0].FreightTotalWeight ?? 0;
                deficit.PackageWeight.ShipWeight = rates[0].FreightTotalWeight ?? 0;
                deficit.PubRate = deficitRate;
                // At a deficit weight of 20000 or more the discount is not applied. Otherwise the
                // discount is a percentage: a discount of 30 gives deficitRate * 70 * 0.01. A null
                // discount makes the factor 0, and NegRate is then reset to PubRate below.
                deficit.NegRate = (rates[0].FreightDeficitWeight ?? 0) >= 20000 ? deficitRate : deficitRate * (100 - rates[0].FreightDiscount).GetValueOrDefault() * (decimal)0.01;
                deficit.FreightDeficitRatePerHundred = rates[0].FreightDeficitRatePerHundred ?? 0;
                deficit.FreightDeficitWeight = rates[0].FreightDeficitWeight ?? 0;
                deficit.FreightDiscount = rates[0].FreightDiscount ?? 0;
                deficit.FreightMinimumCharge = rates[0].FreightMinimumCharge ?? 0;
                deficit.FreightRatePerHundred = rates[0].FreightRatePerHundred ?? 0;
                deficit.FreightTotalWeight = rates[0].FreightTotalWeight ?? deficit.PackageWeight.ShipWeight;
            }

            // The cheaper of the summed and deficit published prices wins. On a tie the deficit
            // rate is chosen.
            var aggregate = (standard.PubRate) < (deficit.PubRate) ? standard : deficit;
                // The order of these adjustments matters. The minimum is applied to both prices
                // first, then PubRate is raised to at least NegRate, and a zero NegRate is filled
                // from PubRate last.
                aggregate.FreightMinimumCharge = minimumRate;
                
                if (aggregate.PubRate < minimumRate) 
                    aggregate.PubRate = minimumRate;

                if (aggregate.NegRate < minimumRate) 
                    aggregate.NegRate = minimumRate;
                
                if (aggregate.PubRate < aggregate.NegRate) 
                    aggregate.PubRate = aggregate.NegRate;
                
                if (aggregate.NegRate == 0) 
                    aggregate.NegRate = aggregate.PubRate;

                aggregate.Zone = new Zone()
                {
                    ZoneNumber = 0
                };

                // populate RateQuote for ltl fedex category1 fedex hook
                aggregate.FreightClass = consolidatedFreightClass;

            // consolidatedFreightClass is whatever the last ConsolidatePackages call set. If none
            // was made, it is "500".
            return aggregate;
        }

        /// <summary>
        /// Process packages into common classes
        /// </summary>
        /// <param name="items">List&lt;PackageInfo&gt; to process</param>
        /// <returns>List of PackageInfo consolidated into classes</returns>
        public virtual List<PackageInfo> ConsolidatePackages(List<PackageInfo> items)
        {
            // Changed to have packages grouped under a FreightClass if FreightClass is consolidated
            // Dictionary to group packages in the same class together for separate rates.
            Dictionary<string, PackageInfo> consol = new Dictionary<string, PackageInfo>();

            // Throws on a null or empty freight class, so any package without a class fails the
            // whole consolidation.
            items.ForEach(delegate(PackageInfo item)
               {
                   string freightClass = item.FreightClass == null ? "" : item.FreightClass;
                   if (freightClass.Length == 0)
                   {
                       throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Freight Class");
                   }
                   // add the package to an existing group or create a new one
                   if (!consol.ContainsKey(freightClass))
                   {
                       // The first package in a class supplies the dimensions of its group; later
                       // packages in that class add only their weight.
                       PackageInfo consolPackage = new PackageInfo();
                       consolPackage.ActualWeight = item.ActualWeight;
                       consolPackage.DimHeight = item.DimHeight;
                       consolPackage.DimLength = item.DimLength;
                       consolPackage.DimWidth = item.DimWidth;
                       consolPackage.FreightClass = item.FreightClass;
                       consol.Add(freightClass, consolPackage);
                   }
                   else
                   {
                       consol[freightClass].ActualWeight += item.ActualWeight;
                   }
               }
            );
            // An empty items list makes First() throw InvalidOperationException.
            List<PackageInfo> packageInfos = new List<PackageInfo>(consol.Values);
            // Get the freight class of the highest consolidated class for the FedEx Freight category 1.
            consolidatedFreightClass = packageInfos.OrderByDescending(x => x.ActualWeight).ThenBy(x => x.FreightClass).First().FreightClass;

            return packageInfos;
        }

        /// <summary>
        /// Calculates the total weight of all packages
        /// </summary>
        /// <param name="rates">Enumerable of package rates</param>
        /// <returns>Total weight of packages</returns>
        public virtual decimal GetTotalWeight(IEnumerable<PackageRate> rates)
        {
            decimal total = 0;
            if (rates == null) 
                return total;

            foreach (PackageRate aRate in rates)
            {
                // Rates without a PackageWeight count as zero instead of throwing.
                if (aRate.PackageWeight != null)
                {
                    total += aRate.PackageWeight.ActualWeight;
                }
            }

            return total;
        }
        
        /// <summary>
        /// Sorts the list of package rates in descending order.
        /// </summary>
        /// <param name="rates">List of package rates to sort.</param>
        public void SortByMinimumCharge(List<PackageRate> rates)
        {
            rates.Sort(CompareByFreightMinimumCharge);
            // This reads rates[0] after sorting, which is the largest minimum charge. An empty
            // list throws here.
            minimumRate = shipmentMinimumRate > 0 ?
                shipmentMinimumRate :
                rates[0].FreightMinimumCharge ?? 0;
        }
        #region Comparison Methods

		/// <summary>Compare PackageRates by FreightRateMinimumCharge - Used by PackageRates.Sort</summary>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <returns>-1 if p1 > p2; 0 if equal; 1 if p1 < p2</returns>
		public virtual int CompareByFreightMinimumCharge(PackageRate p1, PackageRate p2)
        {
            var frc1 = p1.FreightMinimumCharge ?? 0;
            var frc2 = p2.FreightMinimumCharge ?? 0;
            // The arguments are swapped, so sorting is descending and a null minimum counts as 0.
            return frc2.CompareTo(frc1);
		}

        /// <summary>
        /// Compare PackageRate by FreightClass.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns>-1 if p1 &lt; p2; 0 if equal; 1 if p1 &gt; p2</returns>
        public virtual int CompareByFreightClass(PackageRate p1, PackageRate p2)
        {
            #region Null and Empty Checks
            //Null Checks
            if (p1 == null && p2 == null)
            {
                return 0;
            }
            // Null entries sort to the end of the list.
            if (p1 == null)
            {
                return 1;
            }
            if (p2 == null)
            {
                return -1;
            }
            //Empty Classes
            if (p1.FreightClass.Length == 0 && p2.FreightClass.Length == 0)
            {
                return 0;
            }
            // Empty classes sort after numeric ones. A null FreightClass throws
            // NullReferenceException on Length.
            if (p1.FreightClass.Length == 0)
            {
                return 1;
            }
            if (p2.FreightClass.Length == 0)
            {
                return -1;
            }
            #endregion

            // Freight classes must parse as decimals, so "77.5" compares numerically. Non-numeric
            // text throws FormatException.
            var freightClass1 = Convert.ToDecimal(p1.FreightClass);
            var freightClass2 = Convert.ToDecimal(p2.FreightClass);

            return freightClass1.CompareTo(freightClass2);
        }
        #endregion

    } // class FreightRateAggregator
} // namespace NE

/*
 * Prices shipments for each requested carrier service and splits the outcome into available and
 * unavailable rates. GetRates converts the addresses, ship date and packages once, builds one
 * rater per service and hands it to AddRate. Each failure becomes an UnavailableRate with a
 * reason, and the loop goes on. When both ship and in-hand dates are given, each available rate is
 * then checked for transit days and dropped if it cannot arrive in time. The rates left are sorted
 * by published rate. Construction runs the license check first, so an instance exists only after
 * that check passes.
 */
using WeltaZo.Integration.DataObjects.Rating.SolmerenRating;
using WeltaZo.Integration.Exceptions;
using System;
using System.Diagnostics.Contracts;
using System.Collections.Generic;
using System.Linq;
using WeltaZo;

namespace WeltaZo.RatingEngine
{
    internal class SolmerenRatingEngine
    {
        public SolmerenRatingEngine()
        {
            ValidateLicense();
        }
        
        /// <summary>
        /// Throws WeltaZoException when the check on the rating application name returns false. The
        /// constructor calls this, so on failure no engine is created.
        /// </summary>
        protected virtual void ValidateLicense()
        {
            if (!Ex.Ev.jl(WeltaZo.Business.Rating.RatingDefaults.ApplicationName))
            {
                throw new WeltaZoException("License not valid for SOLMEREN Rating");
            }
        }

        public virtual SolmerenRatingResult GetRates(AddressInfo shipFrom, AddressInfo shipTo, ServiceInfo[] serviceInfo, PackageInfo[] packageInfo, RatingDates dates)
        {
            // The address, date and package conversions are done once and shared by every
            // service's rater.
            var origin = SolmerenRatingHelpers.ConvertToRatingAddress(shipFrom);
            var destination = SolmerenRatingHelpers.ConvertToRatingAddress(shipTo);
            var shipDate = GetShipDate(dates);
            var packages = SolmerenRatingHelpers.ConvertToRatingPackageInfo(packageInfo);

            var result = new SolmerenRatingResult();
            var available = new List<SolmerenRate>();
            foreach (var si in serviceInfo)
            {
                try
                {
                    // A missing freight discount counts as an amount of 0.
                    var froDisAmount = (si.FreightDiscount != null)? si.FreightDiscount.Amount : 0;

                    var rater = new NE.NC(WeltaZo.Business.Rating.RatingDefaults.ApplicationName, si.CarrierAbbreviation, si.RequestedService, si.FreightCompany, froDisAmount, shipDate, origin, destination, packages);
                    rater.NT = true;
                    AddRate(available, rater, si);
                }
                catch (WeltaZoException e)
                {
                    // The WeltaZoException message becomes the reason shown for this service, and
                    // the loop moves on to the next service.
                    result.Unavailable.Add(new UnavailableRate
                    {
                        CarrierAbbreviation = si.CarrierAbbreviation,
                        RequestedService = si.RequestedService,
                        Reason = e.Message
                    });
                }                
                catch (Exception)
                {
                    // Any other exception is reported with a fixed generic reason rather than its
                    // own message.
                    result.Unavailable.Add(new UnavailableRate
                    {
                        CarrierAbbreviation = si.CarrierAbbreviation,
                        RequestedService = si.RequestedService,
                        Reason = "Unable to evaluate. System configuration error"
                    });
                }
            }

            //Filter service levels

            if (dates != null && dates.ShipDate != null && dates.InhandDate != null)
            {
                var fromCountryName = SolmerenRatingHelpers.GetCountryOrDefault(shipFrom);
                // The destination country name comes from the helper and goes to the transit
                // lookup along with the ship-to city, state and zip.
                var destinationCountryName = SolmerenRatingHelpers.GetCountryOrDefault(shipTo);

                // RemoveAll runs this predicate once per rate. Returning true removes the rate,
                // and every removal also records its reason in Unavailable.
                available.RemoveAll(item =>
                {
                    // The transit lookup is keyed by the rate's carrier, service code and service
                    // level, plus the date part of the ship date.
                    var m = new WeltaZo.Platform.Rating.TransitAggregator(new Fz.CarrierServiceInfo() {CarrierAbbreviation = item.CarrierAbbreviation, ServiceCode = item.CarrierServiceCode, ServiceLevel = item.ServiceLevel }, null, null, true, null, dates.ShipDate.Date);

                    try
                    {
                        var sltRes = m.Send(shipTo.City, shipTo.State, destinationCountryName, shipTo.Zip);
                        var sl = sltRes.Days;
                        // The looked-up transit days replace the rate's ServiceLevel, also for
                        // rates that stay available.
                        item.ServiceLevel = sl;

                        // A rate is removed when its transit days exceed the days between the ship
                        // and in-hand dates, or when zero days come back. For example, ship date
                        // the 1st and in-hand the 4th give 3 days: a service level of 4 is removed
                        // and 3 is kept. Both dates use only their date part, so the span is a
                        // whole number of days.
                        if (Decimal.Ceiling((decimal)(dates.InhandDate.Date - dates.ShipDate.Date).TotalDays) < sl || sl == 0)
                        {
                            result.Unavailable.Add(new UnavailableRate
                            {
                                CarrierAbbreviation = item.CarrierAbbreviation,
                                RequestedService = item.CarrierServiceCode,
                                Reason = "Service level does not meet inhand date"
                            });

                            return true;
                        }

                        return false;
                    }
                    catch (RatingException e)
                    {
                        // A RatingException from the lookup also removes the rate, with the
                        // exception text in the reason. Other exception types are not caught here
                        // and leave GetRates.
                        result.Unavailable.Add(new UnavailableRate
                        {
                            CarrierAbbreviation = item.CarrierAbbreviation,
                            RequestedService = item.CarrierServiceCode,
                            Reason = $"Service level for inhand date: {e.Message}"
                        });

                        return true;
                    }
                });
            }

            // The cheapest published rate comes first; ties are ordered by carrier abbreviation,
            // then by service code, both descending.
            var sortedAvailable = available.OrderBy(x => x.PubRate).ThenByDescending(x => x.CarrierAbbreviation).ThenByDescending(x => x.CarrierServiceCode);
            result.Available.AddRange(sortedAvailable);

            return result;
        }

        /// <summary>
        /// Returns without adding anything when the list or the aggregator is null. Otherwise the
        /// aggregator's Og result is converted through the helper and appended. Exceptions from
        /// either call reach the catch blocks in GetRates.
        /// </summary>
        protected virtual void AddRate(List<SolmerenRate> rates, NE.NC aggregator, ServiceInfo service)
        {
            if (rates == null)
            {
                return;
            }

            if (aggregator == null)
            {
                return;
            }

            var pkgrate = aggregator.Og();
            var solmerenRate = SolmerenRatingHelpers.ConvertToSolmerenRate(pkgrate);

            rates.Add(solmerenRate);
        }

        /// <summary>
        /// A supplied ship date is cut to its date part. Without one, the current local date and
        /// time is used, time of day included.
        /// </summary>
        protected virtual DateTime GetShipDate(RatingDates dates)
        {
            if (dates != null && dates.ShipDate != null)
            {
                return dates.ShipDate.Date;
            }

            return DateTime.Now;
        }

        /// <summary>
        /// Returns null when there are no dates or no in-hand date, otherwise the date part of the
        /// in-hand date.
        /// </summary>
        protected virtual DateTime? GetInhandDate(RatingDates dates)
        {
            if (dates == null || dates.InhandDate == null)
            {
                return null;
            }

            return dates.InhandDate.Date;
        }
    }
}

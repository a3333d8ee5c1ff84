/*
 * Normalizes and checks shipment dates before rating or shipping, and builds core shipments. The
 * two date-set validators take their input by ref, fill in a missing ship date with the current
 * local time, reject ship dates a full day or more in the past, pull slightly past ones forward to
 * now, and require an in-hand date, when present, to fall strictly after the ship date.
 * ShipDateValidator applies the same past-date rules to a bare DateTime, and every failure
 * surfaces as WeltaZoException.
 */
using WeltaZo.Integration.DataObjects.Rating;

namespace ShipmentRules
{
    using System;
    using System.Globalization;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Exceptions;

    internal sealed class RateShopDatesValidator
    {
        static RateShopDatesValidator()
        {
        }

        /// <summary>
        /// Private so the class is used only through its static Validate.
        /// </summary>
        private RateShopDatesValidator()
        {
        }

        /// <summary>
        /// Taken by ref so a replaced dates or ShipDate object reaches the caller.
        /// </summary>
        public static void Validate(ref RateShopDates dates)
        {
            // Read once so every default and comparison below uses the same instant.
            var now = DateTime.Now;

            if (dates == default)
            {
                dates = new RateShopDates
                {
                    ShipDate = new RateShopDate
                    {
                        Date = now,
                    },
                };
            }

            if ((dates.ShipDate == default))
            {
                dates.ShipDate = new RateShopDate
                {
                    Date = now,
                };
            }

            // When DateTime is set it wins: ShipDate is replaced by an object whose Date and
            // DateTime both hold that value, so the later checks, which read only Date, see it.
            if (dates.ShipDate.DateTime.HasValue)
            {
                DateTime date;
                dates.ShipDate = new RateShopDate
                {
                    Date = date = dates.ShipDate.DateTime.Value,
                    DateTime = date,
                };
            }

            if (dates.InhandDate != null)
            {
                // Same promotion for the in-hand date, so the final comparison uses DateTime when
                // it is set.
                if (dates.InhandDate.DateTime.HasValue)
                {
                    DateTime date2;
                    dates.InhandDate = new RateShopDate
                    {
                        Date = date2 = dates.InhandDate.DateTime.Value,
                        DateTime = date2,
                    };
                }
            }

            var difference = dates.ShipDate.Date - now;

            // TimeSpan.Days truncates toward zero, so only a ship date 24 hours or more before now
            // throws; one 3 hours ago gives Days 0 and falls to the next check.
            if ((difference.Days < 0))
            {
                throw new WeltaZoException("Ship date must be today or a future date");
            }

            // The 3-hour case gives TotalMinutes -180, so Date moves to now while DateTime keeps
            // its old value.
            if ((difference.TotalMinutes < 0))
            {
                dates.ShipDate.Date = now;
            }

            // Runs after the clamp, so the in-hand date is compared with the adjusted ship date;
            // an equal value also throws.
            if (dates.InhandDate != null)
            {
                if ((dates.InhandDate.Date.CompareTo(dates.ShipDate.Date) <= 0))
                {
                    throw new WeltaZoException("Inhand Date must be greater than the Ship Date");
                }
            }
        }
    }

    internal sealed class RatingDatesValidator
    {
        static RatingDatesValidator()
        {
        }

        private RatingDatesValidator()
        {
        }

        public static void Validate(ref WeltaZo.Integration.DataObjects.Rating.SolmerenRating.RatingDates dates)
        {
            var now = DateTime.Now;

            if (dates == default)
            {
                // Unlike the rate shop validator, these defaults set both Date and DateTime.
                dates = new WeltaZo.Integration.DataObjects.Rating.SolmerenRating.RatingDates
                {
                    ShipDate = new WeltaZo.Integration.DataObjects.Rating.SolmerenRating.RatingDate
                    {
                        Date = now,
                        DateTime = now,
                    },
                };
            }

            if ((dates.ShipDate == default))
            {
                dates.ShipDate = new WeltaZo.Integration.DataObjects.Rating.SolmerenRating.RatingDate
                {
                    Date = now,
                    DateTime = now,
                };
            }

            var difference = dates.ShipDate.Date - now;

            if ((difference.Days < 0))
            {
                throw new WeltaZoException("Ship date must be today or a future date");
            }

            // Here both fields are moved to now, keeping Date and DateTime in step.
            if ((difference.TotalMinutes < 0))
            {
                dates.ShipDate.Date = now;
                dates.ShipDate.DateTime = now;
            }

            if (dates.InhandDate != null)
            {
                if ((dates.InhandDate.Date.CompareTo(dates.ShipDate.Date) <= 0))
                {
                    throw new WeltaZoException("Inhand Date must be greater than the Ship Date");
                }
            }
        }
    }

    internal sealed class ShipDateValidator
    {
        static ShipDateValidator()
        {
        }

        private ShipDateValidator()
        {
        }

        /// <summary>
        /// Compares against the current local time.
        /// </summary>
        public static void Validate(ref DateTime shipDate)
        {
            Validate(ref shipDate, DateTime.Now);
        }

        public static void Validate(ref DateTime shipDate, DateTime target)
        {
            var difference = shipDate - target;

            if ((difference.Days < 0))
            {
                throw new WeltaZoException("Ship date must be today or a future date");
            }

            if ((difference.TotalMinutes < 0))
            {
                // Keeps the calendar date of shipDate and takes the time of day from target; a
                // ship date two hours before target on the same day ends up at target's time. The
                // parsed value has DateTimeKind Unspecified.
                shipDate = DateTime.Parse(string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy} {1:HH:mm:ss.fff}", shipDate, target), CultureInfo.InvariantCulture);
            }
        }
    }
	
internal class ShipmentCreator
    {
        /// <summary>
        /// Protected so subclasses can reach it; the constructor rejects a default service.
        /// </summary>
        protected readonly WeltaZo.Integration.DataObjects.Shipping.IShippingService shippingService;

        public ShipmentCreator(WeltaZo.Integration.DataObjects.Shipping.IShippingService service)
        {
            if ((service == default))
            {
                throw new ArgumentNullException("IShippingService");
            }

            this.shippingService = service;
        }

        /// <summary>
        /// Virtual so subclasses can replace it; this version passes shipment and behaviour
        /// straight to WeltaZo.Core.Shipment.Create.
        /// </summary>
        public virtual WeltaZo.Core.Shipment CreateShipment(Shipment shipment, CreateShipmentBehavior behaviour)
        {
            return WeltaZo.Core.Shipment.Create(shipment, behaviour);
        }
    }
}

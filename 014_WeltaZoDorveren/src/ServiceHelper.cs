/*
 * Resolves the shipping and rating services once from ServiceLocator and exposes them as shared,
 * read-only static properties.
 */
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Dorveren
{
    public sealed class ServiceHelper
    {
        private static readonly IShippingService shipppingServiceField;
        private static readonly IRateService ratingServiceField;
        /// <summary>
        /// Runs once, before first use of the type; an exception here surfaces as
        /// TypeInitializationException on every later access.
        /// </summary>
        static ServiceHelper()
        {
            shipppingServiceField = ServiceLocator.GetShippingService();
            ratingServiceField = ServiceLocator.GetRatingService();
        }
        public static IShippingService ShippingService
        {
            get { return shipppingServiceField; }
        }
        public static IRateService RatingService 
        {
            get { return ratingServiceField; }
        }
    }
}

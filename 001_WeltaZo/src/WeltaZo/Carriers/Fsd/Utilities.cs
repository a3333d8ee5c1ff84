/*
 * Chooses between test and production endpoints for the rating, shipment, cancel and availability
 * calls. The constructor makes the choice once, from the first certification entry whose
 * abbreviation is FSD, compared without regard to case. A missing entry means production. Every
 * public member then reads from TestUris or ProductionUris, which build the same paths on
 * different hosts, so an instance keeps its mode even if the configuration changes later.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System;
    using System.Linq;

    internal sealed class Utilities
    {
        private bool isTestMode;

        public Utilities()
        {
            // Evaluated only here, so picking up a changed certification setting needs a new
            // Utilities instance.
            this.isTestMode = IsCertificationEnabled();
        }

        public string RatingUrl
        {
            get { return this.isTestMode ? TestUris.RatingUrl : ProductionUris.RatingUrl; }
        }

        public string ShipmentUrl
        {
            get { return this.isTestMode ? TestUris.ShipmentUrl : ProductionUris.ShipmentUrl; }
        }

        // CHANGE: Logic Branch for Cancel Url selection
        public string GetCancelUrl(string trackingNumber)
        {
            // The tracking number is placed into the path as given; a null becomes an empty path
            // segment.
            return this.isTestMode ? TestUris.GetCancelUrl(trackingNumber) : ProductionUris.GetCancelUrl(trackingNumber);
        }

        // NU805: Returns availability Url.
        public string GetAvailabilityUrl(string pickUpZipCode, string dropOffZipCode)
        {
            // A null or empty drop-off zip omits the dropOffZipCode parameter, so the query asks
            // by pickup zip alone.
            return this.isTestMode
                ? TestUris.GetAvailabilityUrl(pickUpZipCode, dropOffZipCode)
                : ProductionUris.GetAvailabilityUrl(pickUpZipCode, dropOffZipCode);
        }

        // CHANGE: Returns Boolean For Certification Info
        private static bool IsCertificationEnabled()
        {
            // FirstOrDefault returns null when no entry matches, and the null-conditional access
            // with ?? false then yields false; matching uses the current culture's case rules.
            if (WeltaZo.Integration.Resources.WeltaZoConfig
                .GetCertificationInfo()
                .FirstOrDefault(
                    c =>
                        c.Abbreviation.Equals("FSD", StringComparison.CurrentCultureIgnoreCase))
                ?.Enabled ?? false)
            {
                return true;
            }

            return false;
        }

        // CHANGE: Sets URL
        private static class TestUris
        {
            //// NU805: Ajusts for given environment.
            public static string GetCancelUrl(string trackingNumber)
            {
                // Test host; the path is the same as in ProductionUris, so only the host differs.
                return $"https://api.test.samedaycity.fedex.com/shipment/v1/shipment/{trackingNumber}/cancellation";
            }

            //// NU805: Gets availability Url.
            public static string GetAvailabilityUrl(string pickUpZipCode, string dropOffZipCode)
            {
                // Example: pickup "12345" with drop-off "" yields only pickUpZipCode=12345, and
                // with drop-off "67890" both parameters appear.
                return string.IsNullOrEmpty(dropOffZipCode)
                    ? $"https://api.test.samedaycity.fedex.com/availability/v1/shipment/availability?pickUpZipCode={pickUpZipCode}"
                    : $"https://api.test.samedaycity.fedex.com/availability/v1/shipment/availability?pickUpZipCode={pickUpZipCode}&dropOffZipCode={dropOffZipCode}";
            }

            // HELP: Rating
            public static string RatingUrl = "https://api.test.samedaycity.fedex.com/rating/v1/shipment/rates";

            // HELP: Shipment Creation
            public static string ShipmentUrl = "https://api.test.samedaycity.fedex.com/shipment/v1/shipment";
        }

        // CHANGE: Sets URL
        private static class ProductionUris
        {
            //// NU805: Ajusts for given environment.
            public static string GetCancelUrl(string trackingNumber)
            {
                // Production counterpart of the test cancel URL, with the tracking number inserted
                // into the path the same way.
                return $"https://api.samedaycity.fedex.com/shipment/v1/shipment/{trackingNumber}/cancellation";
            }

            //// NU805: Gets availability Url.
            public static string GetAvailabilityUrl(string pickUpZipCode, string dropOffZipCode)
            {
                // Same branching as the test version: an empty drop-off zip leaves out the second
                // query parameter.
                return string.IsNullOrEmpty(dropOffZipCode)
                    ? $"https://api.samedaycity.fedex.com/availability/v1/shipment/availability?pickUpZipCode={pickUpZipCode}"
                    : $"https://api.samedaycity.fedex.com/availability/v1/shipment/availability?pickUpZipCode={pickUpZipCode}&dropOffZipCode={dropOffZipCode}";
            }

            // HELP: Rating
            public static string RatingUrl = "https://api.samedaycity.fedex.com/rating/v1/shipment/rates";

            // HELP: Shipment Creation
            public static string ShipmentUrl = "https://api.samedaycity.fedex.com/shipment/v1/shipment";
        }
    }
}

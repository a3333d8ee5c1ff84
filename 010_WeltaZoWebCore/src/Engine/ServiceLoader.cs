using System;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

//  WeltaZoWebCore

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// Service loader. Contains convenience methods for loading services 
    /// without a service reference.
    /// </summary>
    public sealed class ServiceLoader
    {
        /// <summary>
        /// Hands out controllers that wrap each located service so communication failures are
        /// converted into a common form.
        /// </summary>
        static ServiceLoader()
        {
        }

        private ServiceLoader()
        {
        }

        #region Services

        /// <summary>
        /// Gets the rating service.
        /// </summary>
        /// <returns></returns>
        internal static IRateService GetRatingService()
        {
            return new RatingServiceController(ServiceLocator.GetRatingService());

        }

        /// <summary>
        /// Gets the shipping service.
        /// </summary>
        /// <returns></returns>
        internal static IShippingService GetShippingService()
        {
            return new ShippingServiceController(ServiceLocator.GetShippingService());
        }

        /// <summary>
        /// Gets the management service.
        /// </summary>
        /// <returns></returns>
        internal static IManagementService GetManagementService()
        {
            return new ManagingServiceController(ServiceLocator.GetManagingService());
        }

        /// <summary>
        /// Gets the closing service.
        /// </summary>
        /// <returns></returns>
        internal static IClosingService GetClosingService()
        {
            return new ClosingServiceController(ServiceLocator.GetClosingService());
        }

        #endregion

        #region Property

        /// <summary>
        /// Returns a Uri representing the web service location.
        /// </summary>
        public static Uri RatingServiceLocation
        {
            get
            {
                // Express mode has no remote location, so null is returned; null is also returned
                // for an empty or unparseable location.
                if (!IsExpress)
                {
                    string location = ServiceLocator.RatingServiceLocation;

                    Uri loc;
                    if (!String.IsNullOrEmpty(location) &&
                        Uri.TryCreate(Uri.UnescapeDataString(location), UriKind.RelativeOrAbsolute, out loc))
                        return loc;
                }
                return null;
            }
        }
        /// <summary>
        /// Determines whether the service executes localy.
        /// </summary>
        public static bool IsExpress
        {
            get
            {
                // Express applies when the product name matches or the rating location is not an
                // absolute non-file URI; an empty or relative location therefore counts as local.
                if (WeltaZoConfig.GetProductName().Equals("WeltaZo.Web.Express", StringComparison.InvariantCultureIgnoreCase) ||
                    IsLocalService(ServiceLocator.RatingServiceLocation))
                {
                    return true;
                }
                return false;
            }
        }

        private static bool IsLocalService(string location)
        {
            return (!IsRemoteService(location));
        }

        private static bool IsRemoteService(string location)
        {
            Uri uri;
            // A file URI is absolute but still counts as local.
            return Uri.TryCreate(location, UriKind.Absolute, out uri) && (uri.IsAbsoluteUri && !(uri.IsFile));
        }
        #endregion

    }
}

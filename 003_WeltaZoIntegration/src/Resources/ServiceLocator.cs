using System;
using System.Configuration;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Integration.Resources
{
    /// <summary>
    /// Hands out the services. Where the weltaZo/service.config section gives a service a remote
    /// location (an absolute http URL) the SOAP proxy at that location is returned; otherwise the
    /// in-process facade of WeltaZo.Services, created by type name since that assembly builds on
    /// this one.
    /// </summary>
    public static class ServiceLocator
    {
        private const string FacadeAssembly = "WeltaZo.Services";

        public static string RatingServiceLocation
        {
            get { return GetLocation("Rating"); }
        }

        public static string ManagingServiceLocation
        {
            get { return GetLocation("Managing"); }
        }

        public static IShippingService GetShippingService()
        {
            string location = GetLocation("Shipping");
            return IsRemote(location) ? new Proxies.ShippingService(location) : CreateFacade<IShippingService>("ShippingServiceFacade");
        }

        public static IClosingService GetClosingService()
        {
            string location = GetLocation("Closing");
            return IsRemote(location) ? new Proxies.ClosingService(location) : CreateFacade<IClosingService>("ClosingServiceFacade");
        }

        public static IRateService GetRatingService()
        {
            string location = RatingServiceLocation;
            return IsRemote(location) ? new Proxies.RateService(location) : CreateFacade<IRateService>("RateServiceFacade");
        }

        public static IGenericCarrierService GetManagingGenericCarrierService()
        {
            string location = GetLocation("ManagingGenericCarrier");
            return IsRemote(location) ? new Proxies.GenericCarrierManagementService(location) : CreateFacade<IGenericCarrierService>("ManagementServiceFacade");
        }

        /// <summary>
        /// No SOAP proxy is built for the management service, so it always runs in process.
        /// </summary>
        public static IManagementService GetManagingService()
        {
            return CreateFacade<IManagementService>("ManagementServiceFacade");
        }

        /// <summary>
        /// No SOAP proxy is built for the carrier extensions service, so it always runs in process.
        /// </summary>
        public static ICarrierExtensionsService GetCarrierExtensionsService()
        {
            return CreateFacade<ICarrierExtensionsService>("CarrierExtensionsServiceFacade");
        }

        /// <summary>
        /// True for an absolute URL that is not a file: the service then runs elsewhere.
        /// </summary>
        public static bool IsRemote(string location)
        {
            Uri uri;
            return Uri.TryCreate(location, UriKind.Absolute, out uri) && !uri.IsFile;
        }

        private static string GetLocation(string name)
        {
            var section = ConfigurationManager.GetSection(ServiceConfigSection.SectionName) as ServiceConfigSection;
            ServiceElement service = section == null ? null : section.Services.Get(name);
            return service == null ? null : service.Location;
        }

        private static T CreateFacade<T>(string className)
        {
            string typeName = "WeltaZo.Services." + className + ", " + FacadeAssembly;
            Type type = Type.GetType(typeName, true);
            return (T)Activator.CreateInstance(type);
        }
    }
}

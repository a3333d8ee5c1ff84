using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;

namespace ase
{
    /// <summary>
    /// Reads the named settings kept in the property bag of a DALSALOR account.
    /// </summary>
    internal static class AseIntegrationUtilities
    {
        /// <summary>
        /// The value of the named bag property (the name matched without case), or null.
        /// </summary>
        public static string GetProperty(this DalsalorAccountProperties properties, string name)
        {
            if (properties == null || properties.DalsalorPropertiesBag == null)
            {
                return null;
            }
            var property = properties.DalsalorPropertiesBag.FirstOrDefault(x => string.Compare(x.DalsalorPropertyName, name, true) == 0);
            return property == null ? null : property.DalsalorPropertyValue;
        }

        /// <summary>
        /// True when the account holds the named property set to yes (Y, YES, TRUE or 1).
        /// </summary>
        public static bool ValidateYesNoProperty(DalsalorAccountProperties properties, string name)
        {
            var value = (GetProperty(properties, name) ?? string.Empty).Trim();
            return new[] { "Y", "YES", "TRUE", "1" }.Contains(value, StringComparer.OrdinalIgnoreCase);
        }
    }

    internal static class PipelineContextExtensions
    {
        /// <summary>
        /// True when the requested service is itself a hundredweight service, the older way of
        /// rating a shipment by hundredweight.
        /// </summary>
        public static bool IsOldCwPackageType(this qg.qZ context)
        {
            var service = context.Request.RequestedService == null ? null : context.Request.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
            return service != null && new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, service.SiteServiceCode).ServiceType == CarrierServiceType.Hundredweight;
        }
    }
}

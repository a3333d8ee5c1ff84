using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Management;

namespace WeltaZo.Integration.Common.Management
{
    /// <summary>
    /// The carrier updates of the company controller that have no form of their own in the setup
    /// database API; each hands on to ManagementApi.
    /// </summary>
    internal static class ManagementController
    {
        /// <summary>
        /// Gives the company service of the carrier that has the service's code the service's
        /// description (an empty one resets it to the carrier's service name).
        /// </summary>
        public static void UpdateCarrierService(string carrierAbbreviation, CarrierService service)
        {
            ManagementApi.UpdateCompanyCarrierServiceInformation(carrierAbbreviation, service.ServiceCode, service.ServiceCode, service.ServiceDescription);
        }

        /// <summary>
        /// Adds a special service known only by its name to the carrier.
        /// </summary>
        public static void AddCarrierSpecialServiceName(string carrierAbbreviation, string specialServiceName)
        {
            ManagementApi.AddGenericSpecialService(carrierAbbreviation, new CarrierSpecialService { Name = specialServiceName });
        }
    }
}

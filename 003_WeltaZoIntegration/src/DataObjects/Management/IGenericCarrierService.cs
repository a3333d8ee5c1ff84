using System;

namespace WeltaZo.Integration.DataObjects.Management {
    /// <summary>
    /// The generic carrier management operations, served by the web service, its SOAP client proxy and the in-process facade.
    /// </summary>
    public interface IGenericCarrierService : IDisposable {
        ManagementResponse AddGenericCarrier(AddGenericCarrierRequest request);
        ManagementResponse EditGenericCarrier(EditGenericCarrierRequest request);
        ManagementResponse DeleteGenericCarrier(DeleteGenericCarrierRequest request);
        ManagementResponse SetGenericCarrierStatus(SetGenericCarrierStatusRequest request);
        ListGenericCarriersResponse ListGenericCarriers(ListGenericCarriersRequest request);
        ManagementResponse SetGenericCarrierSpecialServiceStatus(SetGenericCarrierSpecialServiceStatusRequest request);
        ManagementResponse AddGenericCarrierSpecialService(AddGenericCarrierSpecialServiceRequest request);
        ManagementResponse DeleteGenericCarrierSpecialService(DeleteGenericCarrierSpecialServiceRequest request);
        ManagementResponse AddGenericCarrierService(AddGenericCarrierServiceRequest request);
        ManagementResponse DeleteGenericCarrierService(DeleteGenericCarrierServiceRequest request);
        ManagementResponse SetGenericCarrierServiceStatus(SetGenericCarrierServiceStatusRequest request);
        ManagementResponse SetGenericCarrierServiceConfiguration(SetGenericCarrierServiceConfigurationRequest request);
    }
}

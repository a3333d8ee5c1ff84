/*
 * Exposes account, site, workstation, peripheral, carrier, service, license and generic-carrier
 * management operations through one object. Each call is passed straight to one of two
 * ManagementService instances created in the constructor: the generic-carrier group goes to one
 * instance and everything else goes to the other. The request and the response pass through
 * unchanged, with no validation or error handling of the facade's own. Deriving from
 * MarshalByRefObject lets callers in another application domain use the facade through a proxy.
 * Disposing the facade releases both instances, and the flag makes later Dispose calls skip that
 * release.
 */
using System;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Services
{
    /// <summary>
    /// Facade class that exposes the management calls of the API.
    /// </summary>
    public class ManagementServiceFacade : MarshalByRefObject,  IGenericCarrierService, IDisposable, IManagementService
    {
        /// <summary>
        /// Becomes true after the first Dispose call has run. It only guards the release of the two
        /// inner services; none of the forwarding methods check it.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Receives every call except the generic-carrier group. Because Dispose hands this field
        /// to a using statement, the fully qualified integration interface it is typed with must be
        /// convertible to IDisposable.
        /// </summary>
        private readonly WeltaZo.Integration.DataObjects.Management.IManagementService managementService;
        /// <summary>
        /// Used only by the generic-carrier methods, under the same IDisposable requirement as the
        /// field above.
        /// </summary>
        private readonly WeltaZo.Integration.DataObjects.Management.IGenericCarrierService genericCarrierService;

        /// <summary>
        /// Constructor
        /// </summary>
        public ManagementServiceFacade()
        {
            // Two separate ManagementService objects are created, one per field, so the management
            // calls and the generic-carrier calls never share an instance; any state
            // ManagementService keeps per instance is not seen across the two groups.
            this.managementService = new ManagementService();
            this.genericCarrierService = new ManagementService();
        }

        /// <summary>
        /// GetCompany and ListPeripheralTypes are the only calls without a request. Like every
        /// method here they return exactly what the inner service returns, and since nothing
        /// catches, any exception it throws reaches the caller unchanged.
        /// </summary>
        public GetCompanyResponse GetCompany()
        {
            return this.managementService.GetCompany();
        }
        /// <summary>
        /// Requests are handed over without checks, null included, so validation and the content of
        /// the returned ManagementResponse are decided by ManagementService.
        /// </summary>
        public ManagementResponse AddAccount(AddAccountRequest request)
        { 
            return this.managementService.AddAccount(request);
        }

        public ListAccountsResponse ListAccounts(ListAccountsRequest request)
        { 
            return this.managementService.ListAccounts(request);
        }

        public ManagementResponse SetAccountStatus(SetAccountStatusRequest request)
        {
            return this.managementService.SetAccountStatus(request);
        }

        public ManagementResponse SetAccountProperties(SetAccountPropertiesRequest request)
        {
            return this.managementService.SetAccountProperties(request);
        }

        public ManagementResponse SetCarrierServiceConfiguration(SetCarrierServiceConfigurationRequest request)
        {
            return this.managementService.SetCarrierServiceConfiguration(request);
        }

        public ManagementResponse DeleteAccount(DeleteAccountRequest request)
        {
            return this.managementService.DeleteAccount(request);
        }

        /// <summary>
        /// Site calls; SetSiteStatus and SetSiteProperties further down go to the same instance.
        /// </summary>
        public ListSitesResponse ListSites(ListSitesRequest request)
        {
            return this.managementService.ListSites(request);
        }

        public ManagementResponse DeleteSite(DeleteSiteRequest request)
        { 
            return this.managementService.DeleteSite(request);
        }

        /// <summary>
        /// Rate-shop group calls, including adding and removing services within a group, follow the
        /// same pass-through pattern.
        /// </summary>
        public ManagementResponse AddRateShopGroup(AddRateShopGroupRequest request)
        { 
            return this.managementService.AddRateShopGroup(request);
        }

        public ManagementResponse DeleteRateShopGroup(DeleteRateShopGroupRequest request)
        {
            return this.managementService.DeleteRateShopGroup(request);
        }

        public ManagementResponse SetRateShopGroupStatus(SetRateShopGroupStatusRequest request)
        {
            return this.managementService.SetRateShopGroupStatus(request);
        }

        public ManagementResponse AddRateShopGroupServices(AddRateShopGroupServicesRequest request)
        { 
            return this.managementService.AddRateShopGroupServices(request);
        }

        public ManagementResponse DeleteRateShopGroupServices(DeleteRateShopGroupServicesRequest request)
        {
            return this.managementService.DeleteRateShopGroupServices(request);
        }

        public ListRateShopGroupsResponse ListRateShopGroups(ListRateShopGroupsRequest request)
        {
            return this.managementService.ListRateShopGroups(request);
        }

        /// <summary>
        /// Workstation calls. AddWorkstationToSite and RemoveWorkstationFromSite below link
        /// workstations to sites. The facade imposes no order on these calls, so any requirement
        /// such as the workstation existing first is left to ManagementService.
        /// </summary>
        public ManagementResponse AddWorkstation(AddWorkstationRequest request)
        {
            return this.managementService.AddWorkstation(request);
        }

        public ManagementResponse EditWorkstation(EditWorkstationRequest request)
        {
            return this.managementService.EditWorkstation(request);
        }

        public ManagementResponse DeleteWorkstation(DeleteWorkstationRequest request)
        {
            return this.managementService.DeleteWorkstation(request);
        }

        public ListWorkstationsResponse ListWorkstations(ListWorkstationsRequest request)
        {
            return this.managementService.ListWorkstations(request);
        }

        public ManagementResponse AddWorkstationToSite(AddWorkstationToSiteRequest request)
        { 
            return this.managementService.AddWorkstationToSite(request);
        }

        public ManagementResponse RemoveWorkstationFromSite(RemoveWorkstationFromSiteRequest request)
        { 
            return this.managementService.RemoveWorkstationFromSite(request);
        }

        /// <summary>
        /// Peripheral and peripheral-profile calls each come as add, edit, delete and list, all
        /// forwarded without change.
        /// </summary>
        public ManagementResponse AddPeripheral(AddPeripheralRequest request) 
        { 
            return this.managementService.AddPeripheral(request);
        }

        public ManagementResponse EditPeripheral(EditPeripheralRequest request)
        { 
            return this.managementService.EditPeripheral(request);
        }

        public ManagementResponse DeletePeripheral(DeletePeripheralRequest request)
        {
            return this.managementService.DeletePeripheral(request);
        }

        public ListPeripheralsResponse ListPeripherals(ListPeripheralsRequest request)
        { 
            return this.managementService.ListPeripherals(request);
        }

        public ListPeripheralTypesResponse ListPeripheralTypes()
        {
            return this.managementService.ListPeripheralTypes();
        }

        public ManagementResponse AddPeripheralProfile(AddPeripheralProfileRequest request)
        {
            return this.managementService.AddPeripheralProfile(request);
        }

        public ManagementResponse EditPeripheralProfile(EditPeripheralProfileRequest request)
        {
            return this.managementService.EditPeripheralProfile(request);
        }

        public ManagementResponse DeletePeripheralProfile(DeletePeripheralProfileRequest request)
        {
            return this.managementService.DeletePeripheralProfile(request);
        }

        public ListPeripheralProfilesResponse ListPeripheralProfiles(ListPeripheralProfilesRequest request)
        {
            return this.managementService.ListPeripheralProfiles(request);
        }

        /// <summary>
        /// Links users to workstations; as with the other link calls, nothing here checks that the
        /// user or workstation exists.
        /// </summary>
        public ManagementResponse AddUserToWorkstation(AddUserToWorkstationRequest request)
        {
            return this.managementService.AddUserToWorkstation(request);
        }

        public ManagementResponse RemoveUserFromWorkstation(RemoveUserFromWorkstationRequest request)
        {
            return this.managementService.RemoveUserFromWorkstation(request);
        }

        /// <summary>
        /// Carrier listings at system, company and site level each have their own request and
        /// response types.
        /// </summary>
        public ListSystemCarriersResponse ListSystemCarriers(ListSystemCarriersRequest request)
        { 
            return this.managementService.ListSystemCarriers(request);
        }

        public ListCompanyCarriersResponse ListCompanyCarriers(ListCompanyCarriersRequest request)
        { 
            return this.managementService.ListCompanyCarriers(request);
        }

        public ListSiteCarriersResponse ListSiteCarriers(ListSiteCarriersRequest request)
        { 
            return this.managementService.ListSiteCarriers(request);
        }

        public ManagementResponse SetCarrierStatus(SetCarrierStatusRequest request)
        { 
            return this.managementService.SetCarrierStatus(request);
        }

        public ManagementResponse SetSiteStatus(SetSiteStatusRequest request)
        { 
            return this.managementService.SetSiteStatus(request);
        }

        public ManagementResponse SetSiteProperties(SetSitePropertiesRequest request)
        {
            return this.managementService.SetSiteProperties(request);
        }

        /// <summary>
        /// Special-service status and service-code calls return the shared ManagementResponse type.
        /// </summary>
        public ManagementResponse SetSpecialServiceStatus(SetSpecialServiceStatusRequest request)
        { 
            return this.managementService.SetSpecialServiceStatus(request);
        }

        public ManagementResponse AddServiceCode(AddServiceCodeRequest request)
        { 
            return this.managementService.AddServiceCode(request);
        }

        public ManagementResponse DeleteServiceCode(DeleteServiceCodeRequest request)
        { 
            return this.managementService.DeleteServiceCode(request);
        }

        /// <summary>
        /// Site-service and company-service calls, with their special-service additions and
        /// removals, all use the managementService field.
        /// </summary>
        public ManagementResponse AddSiteService(AddSiteServiceRequest request)
        { 
            return this.managementService.AddSiteService(request);
        }
        
        public ManagementResponse EditSiteService(EditSiteServiceRequest request)
        { 
            return this.managementService.EditSiteService(request);
        }


        public ManagementResponse EditCompanyService(EditCompanyServiceRequest request)
        {
            return this.managementService.EditCompanyService(request);
        }
        
        public ManagementResponse DeleteSiteService(DeleteSiteServiceRequest request)
        { 
            return this.managementService.DeleteSiteService(request);
        }

        public ManagementResponse AddSpecialServiceToSiteService(AddSpecialServiceToSiteServiceRequest request)
        { 
            return this.managementService.AddSpecialServiceToSiteService(request);
        }

        public ManagementResponse AddSpecialServiceToCompanyService(AddSpecialServiceToCompanyServiceRequest request)
        {
            return this.managementService.AddSpecialServiceToCompanyService(request);
        }

        public ManagementResponse DeleteSpecialServiceFromSiteService(DeleteSpecialServiceFromSiteServiceRequest request)
        { 
            return this.managementService.DeleteSpecialServiceFromSiteService(request);
        }

        public ManagementResponse DeleteSpecialServiceFromCompanyService(DeleteSpecialServiceFromCompanyServiceRequest request)
        {
            return this.managementService.DeleteSpecialServiceFromCompanyService(request);
        }

        public ListSiteServicesResponse ListSiteServices(ListSiteServicesRequest request)
        { 
            return this.managementService.ListSiteServices(request);
        }

        /// <summary>
        /// Licenses can only be added through this facade; no list or delete call for them exists
        /// here.
        /// </summary>
        public ManagementResponse AddLicense(AddLicenseRequest request)
        { 
            return this.managementService.AddLicense(request);
        }

        public ListFuelSurchargeRatesResponse ListFuelSurchargeRates(ListFuelSurchargeRatesRequest request)
        {
            return this.managementService.ListFuelSurchargeRates(request);
        }

        /// <summary>
        /// The four Get...Info calls return their own response types rather than
        /// ManagementResponse.
        /// </summary>
        public GetCarrierInfoResponse GetCarrierInfo(GetCarrierInfoRequest request)
        {
            return this.managementService.GetCarrierInfo(request);
        }

        public GetCarrierServiceInfoResponse GetCarrierServiceInfo(GetCarrierServiceInfoRequest request)
        {
            return this.managementService.GetCarrierServiceInfo(request);
        }

        public GetSiteInfoResponse GetSiteInfo(GetSiteInfoRequest request)
        {
            return this.managementService.GetSiteInfo(request);
        }

        public GetSiteAccountInfoResponse GetSiteAccountInfo(GetSiteAccountInfoRequest request)
        {
            return this.managementService.GetSiteAccountInfo(request);
        }

        // generic carrier calls
        public ManagementResponse AddGenericCarrier(AddGenericCarrierRequest request)
        {
            // Uses genericCarrierService rather than managementService, so it runs against the
            // second ManagementService instance created in the constructor.
            return genericCarrierService.AddGenericCarrier(request);
        }

        public ManagementResponse EditGenericCarrier(EditGenericCarrierRequest request)
        {
            return genericCarrierService.EditGenericCarrier(request);
        }

        public ManagementResponse DeleteGenericCarrier(DeleteGenericCarrierRequest request)
        {
            return genericCarrierService.DeleteGenericCarrier(request);
        }

        public ManagementResponse SetGenericCarrierStatus(SetGenericCarrierStatusRequest request)
        {
            return genericCarrierService.SetGenericCarrierStatus(request);
        }

        public ListGenericCarriersResponse ListGenericCarriers(ListGenericCarriersRequest request)
        {
            return genericCarrierService.ListGenericCarriers(request);
        }
        /// <summary>
        /// Services of a generic carrier can be added, deleted, enabled or disabled and configured.
        /// All of these calls go to the same second instance.
        /// </summary>
        public ManagementResponse AddGenericCarrierService(AddGenericCarrierServiceRequest request)
        {
            return genericCarrierService.AddGenericCarrierService(request);
        }

        public ManagementResponse DeleteGenericCarrierService(DeleteGenericCarrierServiceRequest request)
        {
            return genericCarrierService.DeleteGenericCarrierService(request);
        }

        public ManagementResponse SetGenericCarrierServiceStatus(SetGenericCarrierServiceStatusRequest request)
        {
            return genericCarrierService.SetGenericCarrierServiceStatus(request);
        }

        public ManagementResponse SetGenericCarrierServiceConfiguration(SetGenericCarrierServiceConfigurationRequest request)
        {
            return genericCarrierService.SetGenericCarrierServiceConfiguration(request);
        }

        /// <summary>
        /// Special-service calls for generic carriers, the last of the group routed to
        /// genericCarrierService.
        /// </summary>
        public ManagementResponse AddGenericCarrierSpecialService(AddGenericCarrierSpecialServiceRequest request)
        {
            return genericCarrierService.AddGenericCarrierSpecialService(request);
        }

        public ManagementResponse DeleteGenericCarrierSpecialService(DeleteGenericCarrierSpecialServiceRequest request)
        {
            return genericCarrierService.DeleteGenericCarrierSpecialService(request);
        }

        public ManagementResponse SetGenericCarrierSpecialServiceStatus(SetGenericCarrierSpecialServiceStatusRequest request)
        {
            return genericCarrierService.SetGenericCarrierSpecialServiceStatus(request);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) releases the inner services first.
            Dispose(true);
            // Suppressing finalization afterwards keeps the finalizer from running once there is
            // nothing left for it to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing"><c>true</c> if disposing; otherwise, <c>false</c>.</param>
        public void Dispose(bool disposing)
        {
            // On a second or later call this check fails, so the inner services are disposed at
            // most once per facade.
            if (!disposed)
            {
                // Only an explicit Dispose passes true. On the finalizer path the inner objects
                // may already have been finalized, so they are left alone.
                if (disposing)
                {
                    // An empty using block calls Dispose on the service at its end, and skips the
                    // call if the field is null.
                    using (this.managementService) {}
                    // Runs after managementService is disposed; if that Dispose throws, this line
                    // and the flag assignment below are not reached.
                    using (this.genericCarrierService) {}
                }
            }
            // Set even when disposing is false, so a finalizer run marks the facade disposed
            // without releasing anything.
            this.disposed = true;
        }

        /// <summary>
        /// Destructor of the object
        /// </summary>
        ~ManagementServiceFacade()
        {
            // Runs only if Dispose() was never called, because Dispose() suppresses finalization.
            // Passing false keeps managed members untouched here.
            Dispose(false);
        }
    }
}

/*
 * Wraps an IManagementService and implements that interface by forwarding each member, with its
 * request unchanged, to the wrapped service and returning that service's response unchanged. The
 * only behaviour the wrapper adds is exception translation. Whatever a call throws is caught and
 * replaced by the ServiceCommunicationException that
 * ServiceCommunicationExceptionConverter.Convert builds from it, so SOAP faults,
 * InvalidOperationException failures and all other errors reach callers as a single type. The
 * wrapped service comes in through the constructor and is disposed by Dispose or, when this object
 * is collected, by the finalizer.
 */
using WeltaZo.Integration.DataObjects.Management;
using System;

namespace WeltaZo.Web.Core.Engine
{
    public class ManagingServiceController : IManagementService
    {
        /// <summary>
        /// The service every member delegates to, assigned only in the constructor. This wrapper
        /// disposes it through Dispose and the finalizer, so any other holder of the same instance
        /// sees it disposed once this wrapper is.
        /// </summary>
        private IManagementService actualService = null;

        /// <summary>
        /// No null check is made. With a null argument, each later call throws
        /// NullReferenceException inside its try block, and the converter turns that into a
        /// ServiceCommunicationException carrying that exception's own message.
        /// </summary>
        public ManagingServiceController(IManagementService actualService)
        {
            this.actualService = actualService;
        }

        /// <summary>
        /// GetCompany takes no request. The try/catch still covers the whole call, so a failure
        /// here reaches the caller only as a ServiceCommunicationException, never as the raw
        /// SoapException or InvalidOperationException.
        /// </summary>
        public GetCompanyResponse GetCompany()
        {
            try
            {
                return actualService.GetCompany();
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The ManagementResponse is returned as the same object the wrapped service produced. A
        /// failure that the service reports inside that response, rather than by throwing, passes
        /// through untouched, because only thrown exceptions are converted.
        /// </summary>
        public ManagementResponse AddAccount(AddAccountRequest request)
        {
            try
            {
                return actualService.AddAccount(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The request is forwarded without a null check or copy. A null request therefore reaches
        /// the wrapped service as null, and any change the service makes to the request object is
        /// visible to the caller.
        /// </summary>
        public ListAccountsResponse ListAccounts(ListAccountsRequest request)
        {
            try
            {
                return actualService.ListAccounts(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Worked case: a SoapException with code namespace "urn:x", code name "Server" and message
        /// "Account locked" is rethrown as a ServiceCommunicationException whose message is
        /// "urn:x.Server:Account locked".
        /// </summary>
        public ManagementResponse SetAccountStatus(SetAccountStatusRequest request)
        {
            try
            {
                return actualService.SetAccountStatus(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The converted exception is a new object thrown from this catch block, so its stack trace
        /// starts here. The exception that was actually raised is passed to its constructor
        /// together with the message.
        /// </summary>
        public ManagementResponse SetAccountProperties(SetAccountPropertiesRequest request)
        {
            try
            {
                return actualService.SetAccountProperties(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// WebException derives from InvalidOperationException, so a transport failure of that type
        /// takes the converter's title-search branch rather than the plain-message branch.
        /// </summary>
        public ManagementResponse SetCarrierServiceConfiguration(SetCarrierServiceConfigurationRequest request)
        {
            try
            {
                return actualService.SetCarrierServiceConfiguration(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// An ArgumentException, or any other type that is neither SoapException nor
        /// InvalidOperationException, keeps its own message unchanged in the converted exception.
        /// </summary>
        public ManagementResponse DeleteAccount(DeleteAccountRequest request)
        {
            try
            {
                return actualService.DeleteAccount(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Each call reaches the wrapped service because the wrapper holds no cache. Two ListSites
        /// calls with the same request make two service calls.
        /// </summary>
        public ListSitesResponse ListSites(ListSitesRequest request)
        {
            try
            {
                return actualService.ListSites(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// There is one attempt only and no retry. A failed delete is converted and thrown at once,
        /// and the caller decides whether to repeat it.
        /// </summary>
        public ManagementResponse DeleteSite(DeleteSiteRequest request)
        {
            try
            {
                return actualService.DeleteSite(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The wrapper takes no lock, so calls from several threads reach the wrapped service at
        /// the same time, and any thread safety depends on that service.
        /// </summary>
        public ManagementResponse AddRateShopGroup(AddRateShopGroupRequest request)
        {
            try
            {
                return actualService.AddRateShopGroup(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Any member added to IManagementService needs this same try/catch shape here. Without it,
        /// that member's exceptions would reach callers unconverted and break the single-type rule
        /// the other members keep.
        /// </summary>
        public ManagementResponse DeleteRateShopGroup(DeleteRateShopGroupRequest request)
        {
            try
            {
                return actualService.DeleteRateShopGroup(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse SetRateShopGroupStatus(SetRateShopGroupStatusRequest request)
        {
            try
            {
                return actualService.SetRateShopGroupStatus(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Worked case: an InvalidOperationException whose message holds an HTML page with
        /// "&lt;title&gt;Service Unavailable&lt;/title&gt;" on one line is rethrown with the
        /// message "Service Unavailable".
        /// </summary>
        public ManagementResponse AddRateShopGroupServices(AddRateShopGroupServicesRequest request)
        {
            try
            {
                return actualService.AddRateShopGroupServices(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The title pattern is greedy. A message line containing
        /// "&lt;title&gt;A&lt;/title&gt;&lt;title&gt;B&lt;/title&gt;" yields the message
        /// "A&lt;/title&gt;&lt;title&gt;B", because the capture runs to the last closing tag on
        /// that line.
        /// </summary>
        public ManagementResponse DeleteRateShopGroupServices(DeleteRateShopGroupServicesRequest request)
        {
            try
            {
                return actualService.DeleteRateShopGroupServices(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The wrapper neither filters nor sorts the list response, so the caller sees whatever
        /// order and contents the service chose.
        /// </summary>
        public ListRateShopGroupsResponse ListRateShopGroups(ListRateShopGroupsRequest request)
        {
            try
            {
                return actualService.ListRateShopGroups(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse AddWorkstation(AddWorkstationRequest request)
        {
            try
            {
                return actualService.AddWorkstation(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Edits are forwarded whole. The wrapper does not merge the request with any stored
        /// workstation data, so the request object is exactly what the service receives.
        /// </summary>
        public ManagementResponse EditWorkstation(EditWorkstationRequest request)
        {
            try
            {
                return actualService.EditWorkstation(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse DeleteWorkstation(DeleteWorkstationRequest request)
        {
            try
            {
                return actualService.DeleteWorkstation(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ListWorkstationsResponse ListWorkstations(ListWorkstationsRequest request)
        {
            try
            {
                return actualService.ListWorkstations(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse AddWorkstationToSite(AddWorkstationToSiteRequest request)
        {
            try
            {
                return actualService.AddWorkstationToSite(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse RemoveWorkstationFromSite(RemoveWorkstationFromSiteRequest request)
        {
            try
            {
                return actualService.RemoveWorkstationFromSite(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// A null ManagementResponse from the wrapped service is returned as null, because the
        /// wrapper checks neither the request nor the result.
        /// </summary>
        public ManagementResponse AddPeripheral(AddPeripheralRequest request)
        {
            try
            {
                return actualService.AddPeripheral(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse EditPeripheral(EditPeripheralRequest request)
        {
            try
            {
                return actualService.EditPeripheral(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse DeletePeripheral(DeletePeripheralRequest request)
        {
            try
            {
                return actualService.DeletePeripheral(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// ObjectDisposedException derives from InvalidOperationException. If the wrapped service
        /// throws it, its message is searched for a title element in the same way as an HTML error
        /// page would be.
        /// </summary>
        public ListPeripheralsResponse ListPeripherals(ListPeripheralsRequest request)
        {
            try
            {
                return actualService.ListPeripherals(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Like GetCompany, this member takes no request, and it is forwarded and converted the
        /// same way as the others.
        /// </summary>
        public ListPeripheralTypesResponse ListPeripheralTypes()
        {
            try
            {
                return actualService.ListPeripheralTypes();
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse AddPeripheralProfile(AddPeripheralProfileRequest request)
        {
            try
            {
                return actualService.AddPeripheralProfile(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse EditPeripheralProfile(EditPeripheralProfileRequest request)
        {
            try
            {
                return actualService.EditPeripheralProfile(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The catch covers every Exception type. Errors the service raises about the request
        /// itself therefore arrive as the same ServiceCommunicationException type as communication
        /// failures.
        /// </summary>
        public ManagementResponse DeletePeripheralProfile(DeletePeripheralProfileRequest request)
        {
            try
            {
                return actualService.DeletePeripheralProfile(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ListPeripheralProfilesResponse ListPeripheralProfiles(ListPeripheralProfilesRequest request)
        {
            try
            {
                return actualService.ListPeripheralProfiles(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Catching happens only around the single forwarded call. The method has no other
        /// statements, so a successful call always returns the service's result directly.
        /// </summary>
        public ManagementResponse AddUserToWorkstation(AddUserToWorkstationRequest request)
        {
            try
            {
                return actualService.AddUserToWorkstation(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse RemoveUserFromWorkstation(RemoveUserFromWorkstationRequest request)
        {
            try
            {
                return actualService.RemoveUserFromWorkstation(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// For a SoapException, the converted message begins with the fault code's namespace and
        /// name. Callers can tell fault codes apart by that prefix, for example the Client and
        /// Server faults of SOAP 1.1.
        /// </summary>
        public ListSystemCarriersResponse ListSystemCarriers(ListSystemCarriersRequest request)
        {
            try
            {
                return actualService.ListSystemCarriers(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ListCompanyCarriersResponse ListCompanyCarriers(ListCompanyCarriersRequest request)
        {
            try
            {
                return actualService.ListCompanyCarriers(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ListSiteCarriersResponse ListSiteCarriers(ListSiteCarriersRequest request)
        {
            try
            {
                return actualService.ListSiteCarriers(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The wrapper keeps no state besides actualService, so nothing in it needs updating after
        /// a successful status change.
        /// </summary>
        public ManagementResponse SetCarrierStatus(SetCarrierStatusRequest request)
        {
            try
            {
                return actualService.SetCarrierStatus(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse SetSiteStatus(SetSiteStatusRequest request)
        {
            try
            {
                return actualService.SetSiteStatus(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse SetSiteProperties(SetSitePropertiesRequest request)
        {
            try
            {
                return actualService.SetSiteProperties(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse SetSpecialServiceStatus(SetSpecialServiceStatusRequest request)
        {
            try
            {
                return actualService.SetSpecialServiceStatus(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Request and response types come from WeltaZo.Integration.DataObjects.Management. The
        /// wrapper depends only on their types, not on anything inside them.
        /// </summary>
        public ManagementResponse AddServiceCode(AddServiceCodeRequest request)
        {
            try
            {
                return actualService.AddServiceCode(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse DeleteServiceCode(DeleteServiceCodeRequest request)
        {
            try
            {
                return actualService.DeleteServiceCode(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse AddSiteService(AddSiteServiceRequest request)
        {
            try
            {
                return actualService.AddSiteService(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse EditSiteService(EditSiteServiceRequest request)
        {
            try
            {
                return actualService.EditSiteService(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse EditCompanyService(EditCompanyServiceRequest request)
        {
            try
            {
                return actualService.EditCompanyService(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Deleting a site service and deleting special services from it are separate members, each
        /// forwarded independently. The wrapper does not cascade one into the other.
        /// </summary>
        public ManagementResponse DeleteSiteService(DeleteSiteServiceRequest request)
        {
            try
            {
                return actualService.DeleteSiteService(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse AddSpecialServiceToSiteService(AddSpecialServiceToSiteServiceRequest request)
        {
            try
            {
                return actualService.AddSpecialServiceToSiteService(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse AddSpecialServiceToCompanyService(AddSpecialServiceToCompanyServiceRequest request)
        {
            try
            {
                return actualService.AddSpecialServiceToCompanyService(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ManagementResponse DeleteSpecialServiceFromSiteService(DeleteSpecialServiceFromSiteServiceRequest request)
        {
            try
            {
                return actualService.DeleteSpecialServiceFromSiteService(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The company-level and site-level special-service members differ only in which interface
        /// member they forward to, and the conversion rule is the same for both.
        /// </summary>
        public ManagementResponse DeleteSpecialServiceFromCompanyService(DeleteSpecialServiceFromCompanyServiceRequest request)
        {
            try
            {
                return actualService.DeleteSpecialServiceFromCompanyService(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ListSiteServicesResponse ListSiteServices(ListSiteServicesRequest request)
        {
            try
            {
                return actualService.ListSiteServices(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The request is passed through untouched. The wrapper does not read, log or keep any part
        /// of it.
        /// </summary>
        public ManagementResponse AddLicense(AddLicenseRequest request)
        {
            try
            {
                return actualService.AddLicense(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ListFuelSurchargeRatesResponse ListFuelSurchargeRates(ListFuelSurchargeRatesRequest request)
        {
            try
            {
                return actualService.ListFuelSurchargeRates(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The info getters return their typed responses straight from the service, so a null or
        /// partially filled response reaches the caller unchanged.
        /// </summary>
        public GetCarrierInfoResponse GetCarrierInfo(GetCarrierInfoRequest request)
        {
            try
            {
                return actualService.GetCarrierInfo(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public GetCarrierServiceInfoResponse GetCarrierServiceInfo(GetCarrierServiceInfoRequest request)
        {
            try
            {
                return actualService.GetCarrierServiceInfo(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public GetSiteInfoResponse GetSiteInfo(GetSiteInfoRequest request)
        {
            try
            {
                return actualService.GetSiteInfo(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Like every member here, this one relies on actualService still being usable. What
        /// happens on calls after Dispose therefore depends on how the wrapped service behaves once
        /// disposed.
        /// </summary>
        public GetSiteAccountInfoResponse GetSiteAccountInfo(GetSiteAccountInfoRequest request)
        {
            try
            {
                return actualService.GetSiteAccountInfo(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Forwards Dispose to the wrapped service and converts a failure like any other call.
        /// Finalization is not suppressed, so the finalizer below disposes the same service again
        /// when this object is collected.
        /// </summary>
        public void Dispose()
        {
            try
            {
                actualService.Dispose();
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// The empty using block calls Dispose on actualService when it is not null and skips it
        /// when it is null, so a wrapper built with null needs no check here. An exception from
        /// that Dispose is converted and thrown on the finalizer thread.
        /// </summary>
        ~ManagingServiceController()
        {
            try
            {
                using (actualService)
                {
                }
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }
    }
}

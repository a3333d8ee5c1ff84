using System;

namespace WeltaZo.Integration.DataObjects.Management {
    /// <summary>
    /// The management operations, served by the web service, its SOAP client proxy and the in-process facade.
    /// </summary>
    public interface IManagementService : IDisposable {
        GetCompanyResponse GetCompany();
        ManagementResponse AddAccount(AddAccountRequest request);
        ListAccountsResponse ListAccounts(ListAccountsRequest request);
        ManagementResponse SetAccountStatus(SetAccountStatusRequest request);
        ManagementResponse SetAccountProperties(SetAccountPropertiesRequest request);
        ManagementResponse SetCarrierServiceConfiguration(SetCarrierServiceConfigurationRequest request);
        ManagementResponse DeleteAccount(DeleteAccountRequest request);
        ListSitesResponse ListSites(ListSitesRequest request);
        ManagementResponse DeleteSite(DeleteSiteRequest request);
        ManagementResponse SetRateShopGroupStatus(SetRateShopGroupStatusRequest request);
        ManagementResponse AddRateShopGroup(AddRateShopGroupRequest request);
        ManagementResponse DeleteRateShopGroup(DeleteRateShopGroupRequest request);
        ManagementResponse AddRateShopGroupServices(AddRateShopGroupServicesRequest request);
        ManagementResponse DeleteRateShopGroupServices(DeleteRateShopGroupServicesRequest request);
        ListRateShopGroupsResponse ListRateShopGroups(ListRateShopGroupsRequest request);
        ManagementResponse AddWorkstation(AddWorkstationRequest request);
        ManagementResponse EditWorkstation(EditWorkstationRequest request);
        ManagementResponse DeleteWorkstation(DeleteWorkstationRequest request);
        ManagementResponse AddWorkstationToSite(AddWorkstationToSiteRequest request);
        ManagementResponse RemoveWorkstationFromSite(RemoveWorkstationFromSiteRequest request);
        ListWorkstationsResponse ListWorkstations(ListWorkstationsRequest request);
        ManagementResponse AddPeripheral(AddPeripheralRequest request);
        ManagementResponse EditPeripheral(EditPeripheralRequest request);
        ManagementResponse DeletePeripheral(DeletePeripheralRequest request);
        ListPeripheralsResponse ListPeripherals(ListPeripheralsRequest request);
        ListPeripheralTypesResponse ListPeripheralTypes();
        ManagementResponse AddPeripheralProfile(AddPeripheralProfileRequest request);
        ManagementResponse EditPeripheralProfile(EditPeripheralProfileRequest request);
        ManagementResponse DeletePeripheralProfile(DeletePeripheralProfileRequest request);
        ListPeripheralProfilesResponse ListPeripheralProfiles(ListPeripheralProfilesRequest request);
        ManagementResponse AddUserToWorkstation(AddUserToWorkstationRequest request);
        ManagementResponse RemoveUserFromWorkstation(RemoveUserFromWorkstationRequest request);
        ListSystemCarriersResponse ListSystemCarriers(ListSystemCarriersRequest request);
        ListCompanyCarriersResponse ListCompanyCarriers(ListCompanyCarriersRequest request);
        ListSiteCarriersResponse ListSiteCarriers(ListSiteCarriersRequest request);
        ManagementResponse SetCarrierStatus(SetCarrierStatusRequest request);
        ManagementResponse SetSiteStatus(SetSiteStatusRequest request);
        ManagementResponse SetSiteProperties(SetSitePropertiesRequest request);
        ManagementResponse SetSpecialServiceStatus(SetSpecialServiceStatusRequest request);
        ManagementResponse AddServiceCode(AddServiceCodeRequest request);
        ManagementResponse DeleteServiceCode(DeleteServiceCodeRequest request);
        ManagementResponse AddSpecialServiceToSiteService(AddSpecialServiceToSiteServiceRequest request);
        ManagementResponse AddSpecialServiceToCompanyService(AddSpecialServiceToCompanyServiceRequest request);
        ManagementResponse DeleteSpecialServiceFromSiteService(DeleteSpecialServiceFromSiteServiceRequest request);
        ManagementResponse DeleteSpecialServiceFromCompanyService(DeleteSpecialServiceFromCompanyServiceRequest request);
        ManagementResponse AddSiteService(AddSiteServiceRequest request);
        ManagementResponse EditSiteService(EditSiteServiceRequest request);
        ManagementResponse EditCompanyService(EditCompanyServiceRequest request);
        ManagementResponse DeleteSiteService(DeleteSiteServiceRequest request);
        ListSiteServicesResponse ListSiteServices(ListSiteServicesRequest request);
        ManagementResponse AddLicense(AddLicenseRequest request);
        ListFuelSurchargeRatesResponse ListFuelSurchargeRates(ListFuelSurchargeRatesRequest request);
        GetCarrierInfoResponse GetCarrierInfo(GetCarrierInfoRequest request);
        GetCarrierServiceInfoResponse GetCarrierServiceInfo(GetCarrierServiceInfoRequest request);
        GetSiteInfoResponse GetSiteInfo(GetSiteInfoRequest request);
        GetSiteAccountInfoResponse GetSiteAccountInfo(GetSiteAccountInfoRequest request);
    }
}

using System;
using System.Linq;
using global::DataAccess;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Management;
using WeltaZo.Licensing;
using WeltaZo.Management;
using SiteController = WeltaZo.Integration.Managers.Site;

namespace WeltaZo.Services
{
    /// <summary>
    /// The management and generic carrier operations over the company controller, the site
    /// controllers and the setup database. Each call answers with the success response, or with
    /// the fault response of the exception it met.
    /// </summary>
    public class ManagementService : IManagementService, IGenericCarrierService
    {
        private static CompanyController Company
        {
            get { return CompanyController.Controller; }
        }

        public void Dispose()
        {
        }

        #region IManagementService

        public GetCompanyResponse GetCompany()
        {
            return Get(() => new GetCompanyResponse { Company = Company.Company, ManagementResponse = ManagementResponseBuilder.GetSuccess() });
        }

        public ManagementResponse AddAccount(AddAccountRequest request)
        {
            return Run(() =>
            {
                SiteController site = Company.GetSite(request.Account.SiteName);
                LicenseManager.ValidateCarrier(request.Account.SiteName, request.Account.CarrierAbbreviation);
                site.AddSiteAccount(request.Account);
            });
        }

        public ListAccountsResponse ListAccounts(ListAccountsRequest request)
        {
            return Get(() => new ListAccountsResponse { Accounts = SiteController.GetAllSiteAccounts(request.AccountFilter).ToArray() });
        }

        public ManagementResponse SetAccountStatus(SetAccountStatusRequest request)
        {
            return Run(() => Company.GetSite(request.Account.SiteName).SetSiteAccountStatus(request.Account));
        }

        public ManagementResponse SetAccountProperties(SetAccountPropertiesRequest request)
        {
            return Run(() => Company.GetSite(request.Account.SiteName).SetSiteAccountProperties(request.Account, request.NewAccountName));
        }

        public ManagementResponse SetCarrierServiceConfiguration(SetCarrierServiceConfigurationRequest request)
        {
            return Run(() =>
            {
                SiteController site = Company.GetSite(request.Account.SiteName);
                site.SetSiteAccountServiceConfiguration(request.Account, site.FindWSService(request.ServiceCode), request.CarrierServiceConfiguration);
            });
        }

        public ManagementResponse DeleteAccount(DeleteAccountRequest request)
        {
            return Run(() => Company.GetSite(request.AccountIdentifier.SiteName).RemoveSiteAccount(request.AccountIdentifier));
        }

        public ListSitesResponse ListSites(ListSitesRequest request)
        {
            return Get(() => new ListSitesResponse { Sites = SiteController.GetSites(request.SiteFilter).ToArray() });
        }

        public ManagementResponse DeleteSite(DeleteSiteRequest request)
        {
            return Run(() => Company.DeleteSite(request.SiteName));
        }

        public ManagementResponse SetRateShopGroupStatus(SetRateShopGroupStatusRequest request)
        {
            return Run(() => Company.GetSite(request.SiteName).SetSiteRateShopGroupActive(request.RateShopGroupName, request.IsActive));
        }

        public ManagementResponse AddRateShopGroup(AddRateShopGroupRequest request)
        {
            return Run(() => Company.GetSite(request.RateShopGroup.SiteName).AddRateShopGroup(request.RateShopGroup));
        }

        public ManagementResponse DeleteRateShopGroup(DeleteRateShopGroupRequest request)
        {
            return Run(() => Company.GetSite(request.SiteName).DeleteSiteRateShopGroup(request.RateShopGroupName));
        }

        public ManagementResponse AddRateShopGroupServices(AddRateShopGroupServicesRequest request)
        {
            return Run(() => Company.GetSite(request.RateShopGroup.SiteName).ModifyRateShopGroup(request.RateShopGroup));
        }

        public ManagementResponse DeleteRateShopGroupServices(DeleteRateShopGroupServicesRequest request)
        {
            return Run(() => Company.GetSite(request.RateShopGroup.SiteName).UpdateRateShopGroupServiceConfigurations(request.RateShopGroup));
        }

        public ListRateShopGroupsResponse ListRateShopGroups(ListRateShopGroupsRequest request)
        {
            return Get(() => new ListRateShopGroupsResponse { RateShopGroups = SiteController.GetRateShopGroups(request.RateShopGroupFilter).ToArray() });
        }

        public ManagementResponse AddWorkstation(AddWorkstationRequest request)
        {
            return Run(() => Company.Workstations.Add(request.Workstation));
        }

        public ManagementResponse EditWorkstation(EditWorkstationRequest request)
        {
            return Run(() => Company.Workstations.Update(request.Workstation));
        }

        public ManagementResponse DeleteWorkstation(DeleteWorkstationRequest request)
        {
            return Run(() => Company.DeleteWorkstation(request.WorkstationName));
        }

        public ManagementResponse AddWorkstationToSite(AddWorkstationToSiteRequest request)
        {
            return Run(() => Company.GetSite(request.SiteName).AddSiteWorkstations(request.WorkstationNames));
        }

        public ManagementResponse RemoveWorkstationFromSite(RemoveWorkstationFromSiteRequest request)
        {
            return Run(() => Company.GetSite(request.SiteName).RemoveSiteWorkstations(request.WorkstationNames));
        }

        public ListWorkstationsResponse ListWorkstations(ListWorkstationsRequest request)
        {
            return Get(() => new ListWorkstationsResponse { Workstations = Company.Workstations.List(request.WorkstationFilter).ToArray(), ManagementResponse = ManagementResponseBuilder.GetSuccess() });
        }

        public ManagementResponse AddPeripheral(AddPeripheralRequest request)
        {
            return Run(() => Company.Peripherals.Add(request.Peripheral, request.WorkstationNames));
        }

        public ManagementResponse EditPeripheral(EditPeripheralRequest request)
        {
            return Run(() => Company.Peripherals.Update(request.Peripheral, request.WorkstationNames));
        }

        public ManagementResponse DeletePeripheral(DeletePeripheralRequest request)
        {
            return Run(() => Company.Peripherals.Delete(request.WorkstationPeripheralName, request.WorkstationNames));
        }

        public ListPeripheralsResponse ListPeripherals(ListPeripheralsRequest request)
        {
            return Get(() => new ListPeripheralsResponse { Peripherals = CompanyController.PeripheralController.ListPeripherals(request.PeripheralFilter).ToArray() });
        }

        public ListPeripheralTypesResponse ListPeripheralTypes()
        {
            return Get(() => new ListPeripheralTypesResponse { PeripheralTypes = CompanyController.PeripheralController.PeripheralTypes });
        }

        public ManagementResponse AddPeripheralProfile(AddPeripheralProfileRequest request)
        {
            return Run(() => Company.Peripherals.AddProfile(request.PeripheralProfile));
        }

        public ManagementResponse EditPeripheralProfile(EditPeripheralProfileRequest request)
        {
            return Run(() => Company.Peripherals.UpdateProfile(request.PeripheralProfile));
        }

        public ManagementResponse DeletePeripheralProfile(DeletePeripheralProfileRequest request)
        {
            return Run(() => Company.Peripherals.DeleteProfile(request.PeripheralProfileName));
        }

        public ListPeripheralProfilesResponse ListPeripheralProfiles(ListPeripheralProfilesRequest request)
        {
            return Get(() => new ListPeripheralProfilesResponse { PeripheralProfiles = Company.Peripherals.ListProfiles(request.ProfileFilter).ToArray() });
        }

        /// <summary>
        /// The user goes to the one site workstation given, else to every workstation of the
        /// named site, else to every site of the named workstation, else (AddToAllSiteWorkstations)
        /// to every site workstation.
        /// </summary>
        public ManagementResponse AddUserToWorkstation(AddUserToWorkstationRequest request)
        {
            return Run(() =>
            {
                if (request.AddToSiteWorkstation != null)
                {
                    ManagementDataManager.LegacyAssignUserToSiteWorkstation(request.UserName, request.AddToSiteWorkstation.SiteName, request.AddToSiteWorkstation.WorkstationName);
                }
                else if (!string.IsNullOrEmpty(request.AddToAllBySiteName))
                {
                    ManagementDataManager.LegacyAssignUserToSite(request.UserName, request.AddToAllBySiteName);
                }
                else if (!string.IsNullOrEmpty(request.AddToAllByWorkstationName))
                {
                    ManagementDataManager.LegacyAssignUserToWorkstation(request.UserName, request.AddToAllByWorkstationName);
                }
                else if (request.AddToAllSiteWorkstations)
                {
                    ManagementDataManager.LegacyAssignUser(request.UserName);
                }
            });
        }

        /// <summary>
        /// The user leaves the named workstation, or every site and workstation when none is named.
        /// </summary>
        public ManagementResponse RemoveUserFromWorkstation(RemoveUserFromWorkstationRequest request)
        {
            return Run(() =>
            {
                if (!string.IsNullOrEmpty(request.RemoveFromAllByWorkstationName))
                {
                    ManagementDataManager.LegacyDeleteUserWorkstationMappings(request.UserName, request.RemoveFromAllByWorkstationName).ToList();
                }
                else
                {
                    ManagementDataManager.LegacyDeleteUserMappings(request.UserName);
                }
            });
        }

        public ListSystemCarriersResponse ListSystemCarriers(ListSystemCarriersRequest request)
        {
            return Get(() => new ListSystemCarriersResponse { Carriers = Company.GetCarriers(request.CarrierFilter).ToArray(), ManagementResponse = ManagementResponseBuilder.GetSuccess() });
        }

        public ListCompanyCarriersResponse ListCompanyCarriers(ListCompanyCarriersRequest request)
        {
            return Get(() => new ListCompanyCarriersResponse { Carriers = Company.SearchCarriers(request.CarrierFilter).ToArray() });
        }

        public ListSiteCarriersResponse ListSiteCarriers(ListSiteCarriersRequest request)
        {
            return Get(() => new ListSiteCarriersResponse { SiteCarriers = Company.GetSiteCarriers(request.SiteName, request.CarrierFilter).ToArray(), ManagementResponse = ManagementResponseBuilder.GetSuccess() });
        }

        public ManagementResponse SetCarrierStatus(SetCarrierStatusRequest request)
        {
            return Run(() => Company.UpdateSiteCarrierInformation(request.SiteName, request.CarrierAbbreviation, request.IsActive));
        }

        public ManagementResponse SetSiteStatus(SetSiteStatusRequest request)
        {
            return Run(() => Company.GetSite(request.SiteName).SetSiteActive(request.IsActive));
        }

        public ManagementResponse SetSiteProperties(SetSitePropertiesRequest request)
        {
            return Run(() => Company.GetSite(request.SiteName).SetSiteCarrierAccountsValidationData(request.Data));
        }

        public ManagementResponse SetSpecialServiceStatus(SetSpecialServiceStatusRequest request)
        {
            return Run(() => SiteController.SetSiteService(request.SiteName, request.CarrierAbbreviation, request.ServiceCode, request.SpecialServiceName, request.IsActive, request.IsRequired));
        }

        /// <summary>
        /// Makes a company service of a carrier service, and a site service of it at every site of
        /// the carrier when AddToAllSites is set.
        /// </summary>
        public ManagementResponse AddServiceCode(AddServiceCodeRequest request)
        {
            return Run(() =>
            {
                ManagementApi.AddCompanyCarrierService(request.CarrierAbbreviation, request.CarrierServiceCode, request.NewServiceCode, request.NewServiceDescription);
                if (request.AddToAllSites == true)
                {
                    ManagementApi.AddGenericServiceInSites(request.CarrierAbbreviation, request.NewServiceCode);
                }
            });
        }

        public ManagementResponse DeleteServiceCode(DeleteServiceCodeRequest request)
        {
            return Run(() => Company.DeleteCarrierService(request.CarrierAbbreviation, request.ServiceCode));
        }

        public ManagementResponse AddSpecialServiceToSiteService(AddSpecialServiceToSiteServiceRequest request)
        {
            return Run(() => Company.GetSite(request.SiteName).SetSiteRateShopOptions(request.CarrierAbbreviation, request.SiteServiceCode, request.SpecialServiceName));
        }

        public ManagementResponse AddSpecialServiceToCompanyService(AddSpecialServiceToCompanyServiceRequest request)
        {
            return Run(() => Company.AddCarrierSpecialService(request.CarrierAbbreviation, request.CompanyServiceCode, request.SpecialServiceName));
        }

        public ManagementResponse DeleteSpecialServiceFromSiteService(DeleteSpecialServiceFromSiteServiceRequest request)
        {
            return Run(() => Company.GetSite(request.SiteName).RemoveSiteRateShopOption(request.CarrierAbbreviation, request.SiteServiceCode, request.SpecialServiceName));
        }

        public ManagementResponse DeleteSpecialServiceFromCompanyService(DeleteSpecialServiceFromCompanyServiceRequest request)
        {
            return Run(() => ManagementApi.DeleteCompanyServiceSpecialService(request.CarrierAbbreviation, request.CompanyServiceCode, request.SpecialServiceName));
        }

        public ManagementResponse AddSiteService(AddSiteServiceRequest request)
        {
            return Run(() => Company.GetSite(request.SiteService.SiteName).AddSiteService(request.SiteService));
        }

        public ManagementResponse EditSiteService(EditSiteServiceRequest request)
        {
            return Run(() => Company.GetSite(request.SiteName).ModifySiteService(request.CarrierAbbreviation, request.SiteServiceCode, request.NewSiteServiceCode, request.NewSiteServiceDescription));
        }

        public ManagementResponse EditCompanyService(EditCompanyServiceRequest request)
        {
            return Run(() => Company.UpdateCarrierService(request.CarrierAbbreviation, request.CompanyServiceCode, request.NewCompanyServiceCode, request.NewCompanyServiceDescription, false));
        }

        public ManagementResponse DeleteSiteService(DeleteSiteServiceRequest request)
        {
            return Run(() => Company.GetSite(request.SiteService.SiteName).RemoveSiteService(request.SiteService));
        }

        public ListSiteServicesResponse ListSiteServices(ListSiteServicesRequest request)
        {
            return Get(() => new ListSiteServicesResponse { SiteServices = Company.GetSite(request.SiteName).GetServicesWithConfiguration(request.SiteServiceFilter).ToArray(), ManagementResponse = ManagementResponseBuilder.GetSuccess() });
        }

        /// <summary>
        /// Installs the licence that LicenseManager validates, then brings the company, its sites
        /// and their carriers in line with it. A licence without the product, or expired, is refused.
        /// </summary>
        public ManagementResponse AddLicense(AddLicenseRequest request)
        {
            return Run(() =>
            {
                LicenseManager.InstallLicense(request.License, request.LicenseType);
                LicenseManager.ValidateLicense();
                Company.Save();
            });
        }

        public ListFuelSurchargeRatesResponse ListFuelSurchargeRates(ListFuelSurchargeRatesRequest request)
        {
            return Get(() => new ListFuelSurchargeRatesResponse { FuelSurchargeRates = Company.QueryFuelSurcharge(request.CarrierAbbreviation).ToArray(), ManagementResponse = ManagementResponseBuilder.GetSuccess() });
        }

        /// <summary>
        /// The carriers of the named site, else those of the company.
        /// </summary>
        public GetCarrierInfoResponse GetCarrierInfo(GetCarrierInfoRequest request)
        {
            return Get(() => new GetCarrierInfoResponse
            {
                CarrierInfoResult = string.IsNullOrEmpty(request.SiteName)
                    ? Company.FindCarrier(request.CarrierAbbreviation, request.CarrierName, request.IsActive, request.IsGeneric, request.IsLicensed, request.StartElementAt, request.TakeSize)
                    : Company.FindSiteCarrier(request.SiteName, request.CarrierAbbreviation, request.CarrierName, request.IsActive, request.IsGeneric, request.IsLicensed, request.StartElementAt, request.TakeSize)
            });
        }

        /// <summary>
        /// Company scope: the carrier services with their company services. Site scope: the
        /// services of the named site, or without a site the company services sites can take up.
        /// </summary>
        public GetCarrierServiceInfoResponse GetCarrierServiceInfo(GetCarrierServiceInfoRequest request)
        {
            return Get(() => new GetCarrierServiceInfoResponse
            {
                CarrierServiceInfoResult = request.Scope == CarrierServiceInfoScope.Company
                    ? Company.FindCarrierService(request.CarrierAbbreviation, request.StartElementAt, request.TakeSize)
                    : string.IsNullOrEmpty(request.SiteName)
                        ? Company.FindSiteCarrierService(request.SiteName, request.CarrierAbbreviation, request.StartElementAt, request.TakeSize)
                        : Company.FindCarrierServicesAtSite(request.SiteName, request.CarrierAbbreviation, request.StartElementAt, request.TakeSize)
            });
        }

        public GetSiteInfoResponse GetSiteInfo(GetSiteInfoRequest request)
        {
            return Get(() => new GetSiteInfoResponse { SiteInfoResult = Company.FindSite(request.SiteName, request.SiteZip, request.CarrierAbbreviation, request.IsActive, request.StartElementAt, request.TakeSize) });
        }

        public GetSiteAccountInfoResponse GetSiteAccountInfo(GetSiteAccountInfoRequest request)
        {
            return Get(() => new GetSiteAccountInfoResponse { SiteAccountInfoResult = Company.FindSiteAccount(request.SiteName, request.CarrierAbbreviation, request.AccountName, request.AccountNumber, request.IsActive, null, request.StartElementAt, request.TakeSize) });
        }

        #endregion

        #region IGenericCarrierService

        public ManagementResponse AddGenericCarrier(AddGenericCarrierRequest request)
        {
            return Run(() => Company.AddCarrier(request.GenericCarrier));
        }

        public ManagementResponse EditGenericCarrier(EditGenericCarrierRequest request)
        {
            return Run(() => Company.UpdateCarrier(request.CarrierAbbreviation, request.NewCarrierAbbreviation, request.NewCarrierDescription));
        }

        public ManagementResponse DeleteGenericCarrier(DeleteGenericCarrierRequest request)
        {
            return Run(() => Company.DeleteCarrier(request.CarrierAbbreviation));
        }

        public ManagementResponse SetGenericCarrierStatus(SetGenericCarrierStatusRequest request)
        {
            return Run(() => Company.UpdateSiteCarrier(request.SiteNames, request.CarrierAbbreviation, request.IsActive));
        }

        public ListGenericCarriersResponse ListGenericCarriers(ListGenericCarriersRequest request)
        {
            return Get(() => new ListGenericCarriersResponse { GenericCarriers = Company.ListCarriers(request.GenericCarrierFilter).Where(x => x.IsGenericCarrier).ToArray(), ManagementResponse = ManagementResponseBuilder.GetSuccess() });
        }

        public ManagementResponse SetGenericCarrierSpecialServiceStatus(SetGenericCarrierSpecialServiceStatusRequest request)
        {
            return Run(() => Company.UpdateSiteCarrierSpecialService(request.SiteNames, request.CarrierAbbreviation, request.SpecialServiceName, request.IsActive));
        }

        public ManagementResponse AddGenericCarrierSpecialService(AddGenericCarrierSpecialServiceRequest request)
        {
            return Run(() => Company.UpdateCarrierSpecialService(request.CarrierAbbreviation, request.CarrierSpecialService));
        }

        public ManagementResponse DeleteGenericCarrierSpecialService(DeleteGenericCarrierSpecialServiceRequest request)
        {
            return Run(() => ManagementApi.DeleteGenericSpecialService(request.CarrierAbbreviation, request.CarrierSpecialServiceName));
        }

        public ManagementResponse AddGenericCarrierService(AddGenericCarrierServiceRequest request)
        {
            return Run(() => Company.AddCarrierService(request.CarrierAbbreviation, request.CarrierService));
        }

        public ManagementResponse DeleteGenericCarrierService(DeleteGenericCarrierServiceRequest request)
        {
            return Run(() => ManagementApi.DeleteGenericCarrierService(request.CarrierAbbreviation, request.CarrierService));
        }

        public ManagementResponse SetGenericCarrierServiceStatus(SetGenericCarrierServiceStatusRequest request)
        {
            return Run(() => Company.UpdateSiteCarrierService(request.SiteName, request.CarrierAbbreviation, request.ServiceCode, request.IsActive));
        }

        public ManagementResponse SetGenericCarrierServiceConfiguration(SetGenericCarrierServiceConfigurationRequest request)
        {
            return Run(() => Company.UpdateSiteCarrierServiceSettings(request.Account.SiteName, request.Account.CarrierAbbreviation, request.ServiceCode, request.Account.AccountNumber, request.CarrierServiceConfiguration));
        }

        #endregion

        private static ManagementResponse Run(Action action)
        {
            try
            {
                action();
                return ManagementResponseBuilder.GetSuccess();
            }
            catch (Exception ex)
            {
                return ManagementResponseBuilder.GetFaultResponse(ex);
            }
        }

        private static T Get<T>(Func<T> read)
        {
            try
            {
                return read();
            }
            catch (Exception ex)
            {
                return ManagementResponseBuilder.CreateFaultResponse<T>(ex);
            }
        }
    }
}

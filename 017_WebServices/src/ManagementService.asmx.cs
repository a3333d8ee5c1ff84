/*
 * Exposes account, site, workstation, peripheral, carrier, service-code and license management
 * operations as ASMX SOAP web methods, all delegating to one IManagementService facade created in
 * the constructor. Every web method has the same shape: it passes its request object unchanged to
 * the facade method of the same name and returns that result. If the facade throws, the method
 * catches the exception and returns a fault response built by ManagementResponseBuilder, so the
 * exception does not reach ASP.NET as an unhandled SOAP fault. Methods declared to return
 * ManagementResponse use GetFaultResponse, and methods with a more specific response type use the
 * generic CreateFaultResponse<T>.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Services;

/// <summary>
/// This XML namespace qualifies the service's SOAP messages and WSDL, so changing it breaks clients
/// whose proxies were generated against it; the binding attribute below asks ASP.NET to hold the
/// binding to WS-I Basic Profile 1.1.
/// </summary>
[WebService(Namespace = "http://WeltaZo.com/Management/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class ManagementService : System.Web.Services.WebService, IManagementService
{
    /// <summary>
    /// Every web method forwards to this object, which implements the same interface as the service
    /// itself; because it is typed as the interface, only the constructor chooses the concrete
    /// implementation.
    /// </summary>
    private IManagementService facade;

    #region Constructors
    /// <summary>
    /// ASP.NET creates an ASMX service object for each request, so this runs once per call and each
    /// request works with its own facade instance.
    /// </summary>
    public ManagementService()
    {
        // The concrete facade is constructed directly here, so using a different
        // IManagementService implementation means changing this line.
        facade = new ManagementServiceFacade();
    }
    #endregion


    #region IManagementService Members
    /// <summary>
    /// Takes no request object, so the facade call receives no input; the result is returned as
    /// GetCompanyResponse.
    /// </summary>
    [WebMethod]
    public GetCompanyResponse GetCompany()
    {
        // The try wraps only the facade call, so any exception it raises becomes a response object
        // the client can read.
        try
        {
            return facade.GetCompany();
        }
        catch (Exception err)
        {
            // The generic builder is used so the fault is typed as GetCompanyResponse and matches
            // this method's declared return type.
            return ManagementResponseBuilder.CreateFaultResponse<GetCompanyResponse>(err);
        }
    }

    /// <summary>
    /// Command-style methods like this one are declared to return the base ManagementResponse
    /// rather than a dedicated response type.
    /// </summary>
    [WebMethod]
    public ManagementResponse AddAccount(AddAccountRequest request)
    {
        try
        {
            // The request is forwarded exactly as deserialized, null included; this layer performs
            // no validation of its own.
            return facade.AddAccount(request);
        }
        catch (Exception err)
        {
            // GetFaultResponse is paired with every method declared to return ManagementResponse,
            // and the exception is passed to it whole.
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    /// <summary>
    /// Query methods with their own response type, like this one, pair with
    /// CreateFaultResponse&lt;T&gt; in their catch block.
    /// </summary>
    [WebMethod]
    public ListAccountsResponse ListAccounts(ListAccountsRequest request)
    {
        try
        {
            return facade.ListAccounts(request);
        }
        catch (Exception err)
        {
            // The type argument must match the method's return type; if ListAccountsResponse is
            // replaced in the signature, this argument has to change with it or the code will not
            // compile.
            return ManagementResponseBuilder.CreateFaultResponse<ListAccountsResponse>(err);
        }
    }

    /// <summary>
    /// Failures during the status change come back to the caller as a fault ManagementResponse, not
    /// as an exception.
    /// </summary>
    [WebMethod]
    public ManagementResponse SetAccountStatus(SetAccountStatusRequest request)
    {
        try
        {
            return facade.SetAccountStatus(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse SetAccountProperties(SetAccountPropertiesRequest request)
    {
        try
        {
            // The request reaches the facade unaltered; this wrapper adds nothing but the
            // exception handling.
            return facade.SetAccountProperties(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    /// <summary>
    /// A failure while applying carrier service configuration surfaces as a fault response, like
    /// every other command here.
    /// </summary>
    [WebMethod]
    public ManagementResponse SetCarrierServiceConfiguration(SetCarrierServiceConfigurationRequest request)
    {
        try
        {
            return facade.SetCarrierServiceConfiguration(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    /// <summary>
    /// Deletion errors are caught here as well, so callers learn whether the delete succeeded only
    /// from the returned response.
    /// </summary>
    [WebMethod]
    public ManagementResponse DeleteAccount(DeleteAccountRequest request)
    {
        try
        {
            return facade.DeleteAccount(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    /// <summary>
    /// Site listing is declared to return ListSitesResponse, so its catch uses the generic builder
    /// with that type.
    /// </summary>
    [WebMethod]
    public ListSitesResponse ListSites(ListSitesRequest request)
    {
        try
        {
            return facade.ListSites(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<ListSitesResponse>(err);
        }
    }

    [WebMethod]
    public ManagementResponse DeleteSite(DeleteSiteRequest request)
    {
        try
        {
            // Site deletion follows the command pattern: the facade result is returned, or a fault
            // ManagementResponse if it throws.
            return facade.DeleteSite(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    /// <summary>
    /// Rate shop group methods from here through ListRateShopGroups form one group: four commands
    /// and one typed query.
    /// </summary>
    [WebMethod]
    public ManagementResponse SetRateShopGroupStatus(SetRateShopGroupStatusRequest request)
    {
        try
        {
            return facade.SetRateShopGroupStatus(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddRateShopGroup(AddRateShopGroupRequest request)
    {
        try
        {
            // Creating a group and adding services to it are separate web methods, so a client
            // does them as separate calls.
            return facade.AddRateShopGroup(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse DeleteRateShopGroup(DeleteRateShopGroupRequest request)
    {
        try
        {
            // If the facade throws while deleting the group, the client receives a fault response
            // and nothing is rethrown.
            return facade.DeleteRateShopGroup(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddRateShopGroupServices(AddRateShopGroupServicesRequest request)
    {
        try
        {
            // Service membership changes are routed through their own request type instead of
            // through AddRateShopGroup.
            return facade.AddRateShopGroupServices(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse DeleteRateShopGroupServices(DeleteRateShopGroupServicesRequest request)
    {
        try
        {
            // Mirrors AddRateShopGroupServices, with the same fault handling.
            return facade.DeleteRateShopGroupServices(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    /// <summary>
    /// Returns ListRateShopGroupsResponse, so this method is one of the typed-query group rather
    /// than the commands.
    /// </summary>
    [WebMethod]
    public ListRateShopGroupsResponse ListRateShopGroups(ListRateShopGroupsRequest request)
    {
        try
        {
            return facade.ListRateShopGroups(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<ListRateShopGroupsResponse>(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddWorkstation(AddWorkstationRequest request)
    {
        try
        {
            // Workstation methods from here through ListWorkstations all reach the facade with no
            // extra logic in this class.
            return facade.AddWorkstation(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse EditWorkstation(EditWorkstationRequest request)
    {
        try
        {
            // Editing uses its own request type; the facade call is the only thing inside the try.
            return facade.EditWorkstation(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse DeleteWorkstation(DeleteWorkstationRequest request)
    {
        try
        {
            // A failed workstation delete is reported through the returned ManagementResponse, the
            // same way as account and site deletes.
            return facade.DeleteWorkstation(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddWorkstationToSite(AddWorkstationToSiteRequest request)
    {
        try
        {
            // Linking a workstation to a site is exposed as its own operation, separate from
            // adding the workstation.
            return facade.AddWorkstationToSite(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse RemoveWorkstationFromSite(RemoveWorkstationFromSiteRequest request)
    {
        try
        {
            // Reverses AddWorkstationToSite; any exception from the facade becomes a fault
            // response.
            return facade.RemoveWorkstationFromSite(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ListWorkstationsResponse ListWorkstations(ListWorkstationsRequest request)
    {
        try
        {
            // Typed listing, so CreateFaultResponse<ListWorkstationsResponse> is used in the
            // catch.
            return facade.ListWorkstations(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<ListWorkstationsResponse>(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddPeripheral(AddPeripheralRequest request)
    {
        try
        {
            // Peripheral commands repeat the add, edit and delete pattern used for workstations.
            return facade.AddPeripheral(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse EditPeripheral(EditPeripheralRequest request)
    {
        try
        {
            // Any exception during the edit, of whatever type, is caught because the catch names
            // the base Exception class.
            return facade.EditPeripheral(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse DeletePeripheral(DeletePeripheralRequest request)
    {
        try
        {
            // Deletion errors come back as a fault ManagementResponse.
            return facade.DeletePeripheral(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ListPeripheralsResponse ListPeripherals(ListPeripheralsRequest request)
    {
        try
        {
            // Peripheral listing has its own response type and matching typed fault.
            return facade.ListPeripherals(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<ListPeripheralsResponse>(err);
        }
    }

    /// <summary>
    /// Like GetCompany, this method takes no parameters and forwards a parameterless facade call.
    /// </summary>
    [WebMethod]
    public ListPeripheralTypesResponse ListPeripheralTypes()
    {
        try
        {
            return facade.ListPeripheralTypes();
        }
        catch (Exception err)
        {
            // The fault is typed ListPeripheralTypesResponse to match the signature.
            return ManagementResponseBuilder.CreateFaultResponse<ListPeripheralTypesResponse>(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddPeripheralProfile(AddPeripheralProfileRequest request)
    {
        try
        {
            // Peripheral profiles get their own add, edit, delete and list methods alongside the
            // peripheral ones.
            return facade.AddPeripheralProfile(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse EditPeripheralProfile(EditPeripheralProfileRequest request)
    {
        try
        {
            // The edit request is forwarded unchanged; any exception the facade throws is
            // converted to a fault response.
            return facade.EditPeripheralProfile(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse DeletePeripheralProfile(DeletePeripheralProfileRequest request)
    {
        try
        {
            // Profile deletion reports failure through the returned response rather than an
            // exception.
            return facade.DeletePeripheralProfile(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ListPeripheralProfilesResponse ListPeripheralProfiles(ListPeripheralProfilesRequest request)
    {
        try
        {
            // Profile listing is a typed query, so its catch uses the generic builder.
            return facade.ListPeripheralProfiles(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<ListPeripheralProfilesResponse>(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddUserToWorkstation(AddUserToWorkstationRequest request)
    {
        try
        {
            // Associating a user with a workstation is exposed as its own command.
            return facade.AddUserToWorkstation(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse RemoveUserFromWorkstation(RemoveUserFromWorkstationRequest request)
    {
        try
        {
            // Undoes AddUserToWorkstation; the response is the only signal of success or failure.
            return facade.RemoveUserFromWorkstation(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    /// <summary>
    /// The three carrier listings below each have a distinct request and response type and
    /// therefore a distinct generic fault call.
    /// </summary>
    [WebMethod]
    public ListSystemCarriersResponse ListSystemCarriers(ListSystemCarriersRequest request)
    {
        try
        {
            return facade.ListSystemCarriers(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<ListSystemCarriersResponse>(err);
        }
    }

    [WebMethod]
    public ListCompanyCarriersResponse ListCompanyCarriers(ListCompanyCarriersRequest request)
    {
        try
        {
            // Company-level carrier list; the fault type argument is ListCompanyCarriersResponse.
            return facade.ListCompanyCarriers(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<ListCompanyCarriersResponse>(err);
        }
    }
    
    [WebMethod]
    public ListSiteCarriersResponse ListSiteCarriers(ListSiteCarriersRequest request)
    {
        try
        {
            // Site-level carrier list, handled like the system and company listings.
            return facade.ListSiteCarriers(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<ListSiteCarriersResponse>(err);
        }
    }

    [WebMethod]
    public ManagementResponse SetCarrierStatus(SetCarrierStatusRequest request)
    {
        try
        {
            // Carrier status change returns a ManagementResponse, or a fault ManagementResponse if
            // the facade throws.
            return facade.SetCarrierStatus(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse SetSiteStatus(SetSiteStatusRequest request)
    {
        try
        {
            // Site status and site properties are set through two separate web methods.
            return facade.SetSiteStatus(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }
    
    [WebMethod]
    public ManagementResponse SetSiteProperties(SetSitePropertiesRequest request)
    {
        try
        {
            // Property updates for a site pass straight through; no fields are read or checked
            // here.
            return facade.SetSiteProperties(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse SetSpecialServiceStatus(SetSpecialServiceStatusRequest request)
    {
        try
        {
            // Special service status changes use the command fault path via GetFaultResponse.
            return facade.SetSpecialServiceStatus(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddServiceCode(AddServiceCodeRequest request)
    {
        try
        {
            // Service-code add and delete form a pair with identical handling.
            return facade.AddServiceCode(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse DeleteServiceCode(DeleteServiceCodeRequest request)
    {
        try
        {
            // Failures are reported to the client through the response, not rethrown.
            return facade.DeleteServiceCode(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddSpecialServiceToSiteService(AddSpecialServiceToSiteServiceRequest request)
    {
        try
        {
            // Special services attach at site level here and at company level in the next method,
            // through separate request types.
            return facade.AddSpecialServiceToSiteService(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddSpecialServiceToCompanyService(AddSpecialServiceToCompanyServiceRequest request)
    {
        try
        {
            // The company-level counterpart of AddSpecialServiceToSiteService, with the same fault
            // handling.
            return facade.AddSpecialServiceToCompanyService(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse DeleteSpecialServiceFromSiteService(DeleteSpecialServiceFromSiteServiceRequest request)
    {
        try
        {
            // Site-level removal of a special service; this wrapper adds no checks before or after
            // the facade call.
            return facade.DeleteSpecialServiceFromSiteService(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse DeleteSpecialServiceFromCompanyService(DeleteSpecialServiceFromCompanyServiceRequest request)
    {
        try
        {
            // Company-level removal of a special service; a failure becomes a fault
            // ManagementResponse.
            return facade.DeleteSpecialServiceFromCompanyService(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddSiteService(AddSiteServiceRequest request)
    {
        try
        {
            // Site service commands from here through DeleteSiteService share the command pattern.
            return facade.AddSiteService(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse EditSiteService(EditSiteServiceRequest request)
    {
        try
        {
            // Site services can be edited here, and company services through EditCompanyService
            // below.
            return facade.EditSiteService(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse EditCompanyService(EditCompanyServiceRequest request)
    {
        try
        {
            // Editing a company service goes through its own request type and the same command
            // fault path.
            return facade.EditCompanyService(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ManagementResponse DeleteSiteService(DeleteSiteServiceRequest request)
    {
        try
        {
            // Deletion of a site service; the outcome is known only from the returned response.
            return facade.DeleteSiteService(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ListSiteServicesResponse ListSiteServices(ListSiteServicesRequest request)
    {
        try
        {
            // Typed listing of site services, with a matching typed fault.
            return facade.ListSiteServices(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<ListSiteServicesResponse>(err);
        }
    }

    [WebMethod]
    public ManagementResponse AddLicense(AddLicenseRequest request)
    {
        try
        {
            // License addition is a command, so it falls back to GetFaultResponse.
            return facade.AddLicense(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.GetFaultResponse(err);
        }
    }

    [WebMethod]
    public ListFuelSurchargeRatesResponse ListFuelSurchargeRates(ListFuelSurchargeRatesRequest request)
    {
        try
        {
            // Fuel surcharge rates come back in their own response type, so the catch uses the
            // generic builder.
            return facade.ListFuelSurchargeRates(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<ListFuelSurchargeRatesResponse>(err);
        }
    }

    [WebMethod]
    public GetCarrierInfoResponse GetCarrierInfo(GetCarrierInfoRequest request)
    {
        try
        {
            // The Get*Info methods from here to the end are typed queries, each using
            // CreateFaultResponse with its own response type.
            return facade.GetCarrierInfo(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<GetCarrierInfoResponse>(err);
        }
    }

    [WebMethod]
    public GetCarrierServiceInfoResponse GetCarrierServiceInfo(GetCarrierServiceInfoRequest request)
    {
        try
        {
            // Carrier service details are requested separately from carrier details via
            // GetCarrierServiceInfoRequest.
            return facade.GetCarrierServiceInfo(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<GetCarrierServiceInfoResponse>(err);
        }
    }

    [WebMethod]
    public GetSiteInfoResponse GetSiteInfo(GetSiteInfoRequest request)
    {
        try
        {
            // A failure during the site info lookup produces a GetSiteInfoResponse fault.
            return facade.GetSiteInfo(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<GetSiteInfoResponse>(err);
        }
    }

    [WebMethod]
    public GetSiteAccountInfoResponse GetSiteAccountInfo(GetSiteAccountInfoRequest request)
    {
        try
        {
            // Last typed query; its fault type argument GetSiteAccountInfoResponse must stay in
            // step with the return type.
            return facade.GetSiteAccountInfo(request);
        }
        catch (Exception err)
        {
            return ManagementResponseBuilder.CreateFaultResponse<GetSiteAccountInfoResponse>(err);
        }
    }
    #endregion
}

/*
 * Exposes closing operations as ASMX SOAP web methods, each a thin wrapper that passes the request
 * unchanged, including null, to an IClosingService facade built in the constructor and returns its
 * result. Any exception from the facade is caught and turned into a response object by
 * ShippingResponseBuilder. A failure therefore reaches the client as a normal typed response
 * rather than a SOAP fault raised by the framework. The class implements the same interface as its
 * facade, so every member of IClosingService needs a wrapper here.
 */
using System;
using System.Xml.Serialization;
using System.Web.Services;
using WeltaZo.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Shipping;

/// <summary>
/// Declaring WS-I Basic Profile 1.1 conformance makes ASP.NET check the generated service
/// description against that profile. The namespace value is the same one ShippingService declares.
/// </summary>
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[WebService(Namespace = "http://WeltaZo.com/shipping/")]
public class ClosingService : System.Web.Services.WebService, IClosingService
{
    /// <summary>
    /// Typed as the interface, so the implementation is chosen in one place, the constructor. Each
    /// instance of the service builds its own facade, and this field is set only there.
    /// </summary>
    private IClosingService facade;

    public ClosingService()
    {
        facade = new ClosingServiceFacade();
    }
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.CloseCarrierResponse CloseCarrierReference(WeltaZo.Integration.DataObjects.Shipping.CloseCarrierReferenceRequest request)
    {
        // Catching Exception covers every failure of the facade. The generic builder call must
        // name the method's own return type so the fault object matches the declared response.
        try
        {
            return facade.CloseCarrierReference(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<CloseCarrierResponse>(ex);


        }
    }
    
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.CloseCarrierResponse CloseCarrierTrackingNumbers(WeltaZo.Integration.DataObjects.Shipping.CloseCarrierTrackingNumbersRequest request)
    {
        try
        {
            return facade.CloseCarrierTrackingNumbers(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<CloseCarrierResponse>(ex);


        }
    }
    
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.CloseCarrierResponse CloseCarrier(WeltaZo.Integration.DataObjects.Shipping.CloseCarrierRequest request)
    {
        try
        {
            return facade.CloseCarrier(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<CloseCarrierResponse>(ex);


        }
    }
    
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.CloseAccountResponse CloseAccount(WeltaZo.Integration.DataObjects.Shipping.CloseAccountRequest request)
    {
        try
        {
            return facade.CloseAccount(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<CloseAccountResponse>(ex);


        }
    }
    
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ListCloseNumbersResponse ListCloseNumbers(WeltaZo.Integration.DataObjects.Shipping.ListCloseNumbersRequest request)
    {
        try
        {
            return facade.ListCloseNumbers(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<ListCloseNumbersResponse>(ex);


        }
    }
    
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse CreateCloseEdi(WeltaZo.Integration.DataObjects.Shipping.CreateCloseEdiRequest request)
    {
        // CreateCloseEdi is declared to return the base ShippingResponse, so its fault comes from
        // GetFaultResponse instead of the generic builder the other closing methods use.
        try
        {
            return facade.CreateCloseEdi(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);


        }
    }
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.CloseSummaryResponse GetCloseSummary(WeltaZo.Integration.DataObjects.Shipping.CloseSummaryRequest request)
    {
        try
        {
            return facade.GetCloseSummary(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<CloseSummaryResponse>(ex);


        }
    }
    
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.GetCloseDocumentsResponse GetCloseDocuments(WeltaZo.Integration.DataObjects.Shipping.GetCloseDocumentsRequest request)
    {
        try
        {
            return facade.GetCloseDocuments(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<GetCloseDocumentsResponse>(ex);


        }

    }
    
    
}

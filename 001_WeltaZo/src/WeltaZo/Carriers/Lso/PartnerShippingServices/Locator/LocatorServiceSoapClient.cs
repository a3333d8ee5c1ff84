namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Locator {
    using System.ServiceModel;
    
    
    /// <summary>
    /// The client of LSO's locator service (the service areas and drop boxes of a zip code).
    /// </summary>
    public class LocatorServiceSoapClient : System.ServiceModel.ClientBase<ILocatorServiceSoap>, ILocatorServiceSoap {
        
        public LocatorServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public RetrieveServiceAreasResponse RetrieveServiceAreas(RetrieveServiceAreasRequest request) {
            return base.Channel.RetrieveServiceAreas(request);
        }
        
        public RetrieveDropBoxesResponse RetrieveDropBoxes(RetrieveDropBoxesRequest request) {
            return base.Channel.RetrieveDropBoxes(request);
        }
    }
}

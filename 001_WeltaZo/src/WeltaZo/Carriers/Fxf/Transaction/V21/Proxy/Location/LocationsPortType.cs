namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://fedex.com/ws/locs/v11", ConfigurationName = "WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType")]
    public interface LocationsPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/locs/v11/searchLocations", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        searchLocationsResponse searchLocations(searchLocationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/locs/v11/searchLocations", ReplyAction = "*")]
        System.Threading.Tasks.Task<searchLocationsResponse> searchLocationsAsync(searchLocationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/locs/v11/listLocations", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        listLocationsResponse listLocations(listLocationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/locs/v11/listLocations", ReplyAction = "*")]
        System.Threading.Tasks.Task<listLocationsResponse> listLocationsAsync(listLocationsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/locs/v11/lookupLocation", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        lookupLocationResponse lookupLocation(lookupLocationRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/locs/v11/lookupLocation", ReplyAction = "*")]
        System.Threading.Tasks.Task<lookupLocationResponse> lookupLocationAsync(lookupLocationRequest1 request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class listLocationsRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/locs/v11", Order = 0)]
        public ListLocationsRequest ListLocationsRequest;

        public listLocationsRequest1()
        {
        }

        public listLocationsRequest1(ListLocationsRequest ListLocationsRequest)
        {
            this.ListLocationsRequest = ListLocationsRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class listLocationsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/locs/v11", Order = 0)]
        public ListLocationsReply ListLocationsReply;

        public listLocationsResponse()
        {
        }

        public listLocationsResponse(ListLocationsReply ListLocationsReply)
        {
            this.ListLocationsReply = ListLocationsReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class lookupLocationRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/locs/v11", Order = 0)]
        public LookupLocationRequest LookupLocationRequest;

        public lookupLocationRequest1()
        {
        }

        public lookupLocationRequest1(LookupLocationRequest LookupLocationRequest)
        {
            this.LookupLocationRequest = LookupLocationRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class lookupLocationResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/locs/v11", Order = 0)]
        public LookupLocationReply LookupLocationReply;

        public lookupLocationResponse()
        {
        }

        public lookupLocationResponse(LookupLocationReply LookupLocationReply)
        {
            this.LookupLocationReply = LookupLocationReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class searchLocationsRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/locs/v11", Order = 0)]
        public SearchLocationsRequest SearchLocationsRequest;

        public searchLocationsRequest1()
        {
        }

        public searchLocationsRequest1(SearchLocationsRequest SearchLocationsRequest)
        {
            this.SearchLocationsRequest = SearchLocationsRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class searchLocationsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/locs/v11", Order = 0)]
        public SearchLocationsReply SearchLocationsReply;

        public searchLocationsResponse()
        {
        }

        public searchLocationsResponse(SearchLocationsReply SearchLocationsReply)
        {
            this.SearchLocationsReply = SearchLocationsReply;
        }
    }
}

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LocationsPortTypeClient : System.ServiceModel.ClientBase<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType>, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType {
        
        public LocationsPortTypeClient() {
        }

        public LocationsPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public LocationsPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public LocationsPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public LocationsPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.searchLocationsResponse WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType.searchLocations(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.searchLocationsRequest1 request) {
            return base.Channel.searchLocations(request);
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.SearchLocationsReply searchLocations(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.SearchLocationsRequest SearchLocationsRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.searchLocationsRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.searchLocationsRequest1();
            inValue.SearchLocationsRequest = SearchLocationsRequest;
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.searchLocationsResponse retVal = ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType)(this)).searchLocations(inValue);
            return retVal.SearchLocationsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.searchLocationsResponse> WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType.searchLocationsAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.searchLocationsRequest1 request) {
            return base.Channel.searchLocationsAsync(request);
        }
        
        public System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.searchLocationsResponse> searchLocationsAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.SearchLocationsRequest SearchLocationsRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.searchLocationsRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.searchLocationsRequest1();
            inValue.SearchLocationsRequest = SearchLocationsRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType)(this)).searchLocationsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.listLocationsResponse WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType.listLocations(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.listLocationsRequest1 request) {
            return base.Channel.listLocations(request);
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.ListLocationsReply listLocations(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.ListLocationsRequest ListLocationsRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.listLocationsRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.listLocationsRequest1();
            inValue.ListLocationsRequest = ListLocationsRequest;
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.listLocationsResponse retVal = ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType)(this)).listLocations(inValue);
            return retVal.ListLocationsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.listLocationsResponse> WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType.listLocationsAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.listLocationsRequest1 request) {
            return base.Channel.listLocationsAsync(request);
        }
        
        public System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.listLocationsResponse> listLocationsAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.ListLocationsRequest ListLocationsRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.listLocationsRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.listLocationsRequest1();
            inValue.ListLocationsRequest = ListLocationsRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType)(this)).listLocationsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.lookupLocationResponse WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType.lookupLocation(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.lookupLocationRequest1 request) {
            return base.Channel.lookupLocation(request);
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LookupLocationReply lookupLocation(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LookupLocationRequest LookupLocationRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.lookupLocationRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.lookupLocationRequest1();
            inValue.LookupLocationRequest = LookupLocationRequest;
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.lookupLocationResponse retVal = ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType)(this)).lookupLocation(inValue);
            return retVal.LookupLocationReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.lookupLocationResponse> WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType.lookupLocationAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.lookupLocationRequest1 request) {
            return base.Channel.lookupLocationAsync(request);
        }
        
        public System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.lookupLocationResponse> lookupLocationAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LookupLocationRequest LookupLocationRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.lookupLocationRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.lookupLocationRequest1();
            inValue.LookupLocationRequest = LookupLocationRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortType)(this)).lookupLocationAsync(inValue);
        }
    }
}

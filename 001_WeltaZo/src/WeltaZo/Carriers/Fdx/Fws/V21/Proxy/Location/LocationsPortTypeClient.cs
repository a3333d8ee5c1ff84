using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace WeltaZo.Carriers.Fdx.Fws.V21.Proxy.Location {
    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class LocationsPortTypeClient : System.ServiceModel.ClientBase<LocationsPortType>, LocationsPortType {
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

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        searchLocationsResponse LocationsPortType.searchLocations(searchLocationsRequest1 request) {
            return base.Channel.searchLocations(request);
        }
        
        public SearchLocationsReply searchLocations(SearchLocationsRequest SearchLocationsRequest) {
            searchLocationsRequest1 inValue = new searchLocationsRequest1();
            inValue.SearchLocationsRequest = SearchLocationsRequest;
            searchLocationsResponse retVal = ((LocationsPortType)(this)).searchLocations(inValue);
            return retVal.SearchLocationsReply;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<searchLocationsResponse> LocationsPortType.searchLocationsAsync(searchLocationsRequest1 request) {
            return base.Channel.searchLocationsAsync(request);
        }
        
        public System.Threading.Tasks.Task<searchLocationsResponse> searchLocationsAsync(SearchLocationsRequest SearchLocationsRequest) {
            searchLocationsRequest1 inValue = new searchLocationsRequest1();
            inValue.SearchLocationsRequest = SearchLocationsRequest;
            return ((LocationsPortType)(this)).searchLocationsAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        listLocationsResponse LocationsPortType.listLocations(listLocationsRequest1 request) {
            return base.Channel.listLocations(request);
        }

        public ListLocationsReply listLocations(ListLocationsRequest ListLocationsRequest) {
            listLocationsRequest1 inValue = new listLocationsRequest1();
            inValue.ListLocationsRequest = ListLocationsRequest;
            listLocationsResponse retVal = ((LocationsPortType)(this)).listLocations(inValue);
            return retVal.ListLocationsReply;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<listLocationsResponse> LocationsPortType.listLocationsAsync(listLocationsRequest1 request) {
            return base.Channel.listLocationsAsync(request);
        }

        public System.Threading.Tasks.Task<listLocationsResponse> listLocationsAsync(ListLocationsRequest ListLocationsRequest) {
            listLocationsRequest1 inValue = new listLocationsRequest1();
            inValue.ListLocationsRequest = ListLocationsRequest;
            return ((LocationsPortType)(this)).listLocationsAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        lookupLocationResponse LocationsPortType.lookupLocation(lookupLocationRequest1 request) {
            return base.Channel.lookupLocation(request);
        }

        public LookupLocationReply lookupLocation(LookupLocationRequest LookupLocationRequest) {
            lookupLocationRequest1 inValue = new lookupLocationRequest1();
            inValue.LookupLocationRequest = LookupLocationRequest;
            lookupLocationResponse retVal = ((LocationsPortType)(this)).lookupLocation(inValue);
            return retVal.LookupLocationReply;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<lookupLocationResponse> LocationsPortType.lookupLocationAsync(lookupLocationRequest1 request) {
            return base.Channel.lookupLocationAsync(request);
        }
        
        public System.Threading.Tasks.Task<lookupLocationResponse> lookupLocationAsync(LookupLocationRequest LookupLocationRequest) {
            lookupLocationRequest1 inValue = new lookupLocationRequest1();
            inValue.LookupLocationRequest = LookupLocationRequest;
            return ((LocationsPortType)(this)).lookupLocationAsync(inValue);
        }
    }
}

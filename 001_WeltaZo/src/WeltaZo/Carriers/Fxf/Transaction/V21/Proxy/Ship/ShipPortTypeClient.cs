namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ShipPortTypeClient : System.ServiceModel.ClientBase<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType>, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType {
        
        public ShipPortTypeClient() {
        }
        
        public ShipPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ShipPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ShipPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ShipPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processTagResponse WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType.processTag(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processTagRequest1 request) {
            return base.Channel.processTag(request);
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessTagReply processTag(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessTagRequest ProcessTagRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processTagRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processTagRequest1();
            inValue.ProcessTagRequest = ProcessTagRequest;
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processTagResponse retVal = ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType)(this)).processTag(inValue);
            return retVal.ProcessTagReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processTagResponse> WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType.processTagAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processTagRequest1 request) {
            return base.Channel.processTagAsync(request);
        }
        
        public System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processTagResponse> processTagAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessTagRequest ProcessTagRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processTagRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processTagRequest1();
            inValue.ProcessTagRequest = ProcessTagRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType)(this)).processTagAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processShipmentResponse WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType.processShipment(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processShipmentRequest1 request) {
            return base.Channel.processShipment(request);
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentReply processShipment(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest ProcessShipmentRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processShipmentRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processShipmentRequest1();
            inValue.ProcessShipmentRequest = ProcessShipmentRequest;
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processShipmentResponse retVal = ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType)(this)).processShipment(inValue);
            return retVal.ProcessShipmentReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processShipmentResponse> WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType.processShipmentAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processShipmentRequest1 request) {
            return base.Channel.processShipmentAsync(request);
        }
        
        public System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processShipmentResponse> processShipmentAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest ProcessShipmentRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processShipmentRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.processShipmentRequest1();
            inValue.ProcessShipmentRequest = ProcessShipmentRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType)(this)).processShipmentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType.deleteTag(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagRequest1 request) {
            return base.Channel.deleteTag(request);
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentReply deleteTag(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.DeleteTagRequest DeleteTagRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagRequest1();
            inValue.DeleteTagRequest = DeleteTagRequest;
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse retVal = ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType)(this)).deleteTag(inValue);
            return retVal.ShipmentReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse> WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType.deleteTagAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagRequest1 request) {
            return base.Channel.deleteTagAsync(request);
        }
        
        public System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse> deleteTagAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.DeleteTagRequest DeleteTagRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagRequest1();
            inValue.DeleteTagRequest = DeleteTagRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType)(this)).deleteTagAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType.deleteShipment(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteShipmentRequest1 request) {
            return base.Channel.deleteShipment(request);
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentReply deleteShipment(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.DeleteShipmentRequest DeleteShipmentRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteShipmentRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteShipmentRequest1();
            inValue.DeleteShipmentRequest = DeleteShipmentRequest;
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse retVal = ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType)(this)).deleteShipment(inValue);
            return retVal.ShipmentReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse> WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType.deleteShipmentAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteShipmentRequest1 request) {
            return base.Channel.deleteShipmentAsync(request);
        }
        
        public System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse> deleteShipmentAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.DeleteShipmentRequest DeleteShipmentRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteShipmentRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteShipmentRequest1();
            inValue.DeleteShipmentRequest = DeleteShipmentRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType)(this)).deleteShipmentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType.validateShipment(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.validateShipmentRequest1 request) {
            return base.Channel.validateShipment(request);
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentReply validateShipment(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ValidateShipmentRequest ValidateShipmentRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.validateShipmentRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.validateShipmentRequest1();
            inValue.ValidateShipmentRequest = ValidateShipmentRequest;
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse retVal = ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType)(this)).validateShipment(inValue);
            return retVal.ShipmentReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse> WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType.validateShipmentAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.validateShipmentRequest1 request) {
            return base.Channel.validateShipmentAsync(request);
        }
        
        public System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.deleteTagResponse> validateShipmentAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ValidateShipmentRequest ValidateShipmentRequest) {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.validateShipmentRequest1 inValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.validateShipmentRequest1();
            inValue.ValidateShipmentRequest = ValidateShipmentRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType)(this)).validateShipmentAsync(inValue);
        }
    }
}

namespace WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ShipPortTypeClient : System.ServiceModel.ClientBase<IShipPortType>, IShipPortType {
        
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
        WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.processTagResponse WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.IShipPortType.processTag(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.processTagRequest1 request) {
            return base.Channel.processTag(request);
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ProcessTagReply processTag(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ProcessTagRequest ProcessTagRequest) {
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.processTagRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.processTagRequest1();
            inValue.ProcessTagRequest = ProcessTagRequest;
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.processTagResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.IShipPortType)(this)).processTag(inValue);
            return retVal.ProcessTagReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.processShipmentResponse WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.IShipPortType.processShipment(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.processShipmentRequest1 request) {
            return base.Channel.processShipment(request);
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ProcessShipmentReply processShipment(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ProcessShipmentRequest ProcessShipmentRequest) {
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.processShipmentRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.processShipmentRequest1();
            inValue.ProcessShipmentRequest = ProcessShipmentRequest;
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.processShipmentResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.IShipPortType)(this)).processShipment(inValue);
            return retVal.ProcessShipmentReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteTagResponse WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.IShipPortType.deleteTag(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteTagRequest1 request) {
            return base.Channel.deleteTag(request);
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ShipmentReply deleteTag(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.DeleteTagRequest DeleteTagRequest) {
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteTagRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteTagRequest1();
            inValue.DeleteTagRequest = DeleteTagRequest;
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteTagResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.IShipPortType)(this)).deleteTag(inValue);
            return retVal.ShipmentReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteTagResponse WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.IShipPortType.deleteShipment(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteShipmentRequest1 request) {
            return base.Channel.deleteShipment(request);
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ShipmentReply deleteShipment(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.DeleteShipmentRequest DeleteShipmentRequest) {
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteShipmentRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteShipmentRequest1();
            inValue.DeleteShipmentRequest = DeleteShipmentRequest;
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteTagResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.IShipPortType)(this)).deleteShipment(inValue);
            return retVal.ShipmentReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteTagResponse WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.IShipPortType.validateShipment(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.validateShipmentRequest1 request) {
            return base.Channel.validateShipment(request);
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ShipmentReply validateShipment(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ValidateShipmentRequest ValidateShipmentRequest) {
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.validateShipmentRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.validateShipmentRequest1();
            inValue.ValidateShipmentRequest = ValidateShipmentRequest;
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.deleteTagResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.IShipPortType)(this)).validateShipment(inValue);
            return retVal.ShipmentReply;
        }
    }
}

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship {
    
    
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
        processTagResponse WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.IShipPortType.processTag(processTagRequest1 request) {
            return base.Channel.processTag(request);
        }

        public ProcessTagReply processTag(ProcessTagRequest ProcessTagRequest) {
            processTagRequest1 inValue = new processTagRequest1();
            inValue.ProcessTagRequest = ProcessTagRequest;
            processTagResponse retVal = ((IShipPortType)(this)).processTag(inValue);
            return retVal.ProcessTagReply;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        processShipmentResponse WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.IShipPortType.processShipment(processShipmentRequest1 request) {
            return base.Channel.processShipment(request);
        }

        public ProcessShipmentReply processShipment(ProcessShipmentRequest ProcessShipmentRequest) {
            processShipmentRequest1 inValue = new processShipmentRequest1();
            inValue.ProcessShipmentRequest = ProcessShipmentRequest;
            processShipmentResponse retVal = ((IShipPortType)(this)).processShipment(inValue);
            return retVal.ProcessShipmentReply;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteTagResponse WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.IShipPortType.deleteTag(deleteTagRequest1 request) {
            return base.Channel.deleteTag(request);
        }

        public ShipmentReply deleteTag(DeleteTagRequest DeleteTagRequest) {
            deleteTagRequest1 inValue = new deleteTagRequest1();
            inValue.DeleteTagRequest = DeleteTagRequest;
            deleteTagResponse retVal = ((IShipPortType)(this)).deleteTag(inValue);
            return retVal.ShipmentReply;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteTagResponse WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.IShipPortType.deleteShipment(deleteShipmentRequest1 request) {
            return base.Channel.deleteShipment(request);
        }

        public ShipmentReply deleteShipment(DeleteShipmentRequest DeleteShipmentRequest) {
            deleteShipmentRequest1 inValue = new deleteShipmentRequest1();
            inValue.DeleteShipmentRequest = DeleteShipmentRequest;
            deleteTagResponse retVal = ((IShipPortType)(this)).deleteShipment(inValue);
            return retVal.ShipmentReply;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteTagResponse WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.IShipPortType.validateShipment(validateShipmentRequest1 request) {
            return base.Channel.validateShipment(request);
        }

        public ShipmentReply validateShipment(ValidateShipmentRequest ValidateShipmentRequest) {
            validateShipmentRequest1 inValue = new validateShipmentRequest1();
            inValue.ValidateShipmentRequest = ValidateShipmentRequest;
            deleteTagResponse retVal = ((IShipPortType)(this)).validateShipment(inValue);
            return retVal.ShipmentReply;
        }
    }
}

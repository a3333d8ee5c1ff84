namespace WeltaZo.Carriers.Uhs.Proxy.Ship {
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
        ShipmentResponse1 IShipPortType.ProcessShipment(ShipmentRequest1 request) {
            return base.Channel.ProcessShipment(request);
        }
        
        public ShipmentResponse ProcessShipment(DALSALORSecurity DALSALORSecurity, ShipmentRequest ShipmentRequest) {
            ShipmentRequest1 inValue = new ShipmentRequest1();
            inValue.DALSALORSecurity = DALSALORSecurity;
            inValue.ShipmentRequest = ShipmentRequest;
            ShipmentResponse1 retVal = ((IShipPortType)(this)).ProcessShipment(inValue);
            return retVal.ShipmentResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ShipConfirmResponse1 IShipPortType.ProcessShipConfirm(ShipConfirmRequest1 request) {
            return base.Channel.ProcessShipConfirm(request);
        }
        
        public ShipConfirmResponse ProcessShipConfirm(DALSALORSecurity DALSALORSecurity, ShipConfirmRequest ShipConfirmRequest) {
            ShipConfirmRequest1 inValue = new ShipConfirmRequest1();
            inValue.DALSALORSecurity = DALSALORSecurity;
            inValue.ShipConfirmRequest = ShipConfirmRequest;
            ShipConfirmResponse1 retVal = ((IShipPortType)(this)).ProcessShipConfirm(inValue);
            return retVal.ShipConfirmResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ShipAcceptResponse1 IShipPortType.ProcessShipAccept(ShipAcceptRequest1 request) {
            return base.Channel.ProcessShipAccept(request);
        }
        
        public ShipAcceptResponse ProcessShipAccept(DALSALORSecurity DALSALORSecurity, ShipAcceptRequest ShipAcceptRequest) {
            ShipAcceptRequest1 inValue = new ShipAcceptRequest1();
            inValue.DALSALORSecurity = DALSALORSecurity;
            inValue.ShipAcceptRequest = ShipAcceptRequest;
            ShipAcceptResponse1 retVal = ((IShipPortType)(this)).ProcessShipAccept(inValue);
            return retVal.ShipAcceptResponse;
        }
    }
}

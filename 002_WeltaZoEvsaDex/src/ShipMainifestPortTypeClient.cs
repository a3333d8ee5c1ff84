namespace WeltaZo.EvsaDex
{
    using System.Diagnostics;
    using System.ComponentModel;
    using WeltaZo.EvsaDex;
    using System.ServiceModel;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ShipMainifestPortTypeClient : System.ServiceModel.ClientBase<IShipMainifestPortType>, IShipMainifestPortType {
        
        public ShipMainifestPortTypeClient() {
        }
        
        public ShipMainifestPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ShipMainifestPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ShipMainifestPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ShipMainifestPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.EvsaDex.ShipRequestOperationResponse WeltaZo.EvsaDex.IShipMainifestPortType.ShipRequestOperation(WeltaZo.EvsaDex.ShipRequestOperationRequest request) {
            return base.Channel.ShipRequestOperation(request);
        }
        
        public WeltaZo.EvsaDex.ShipResponseType ShipRequestOperation(WeltaZo.EvsaDex.SecurityHeaderType Security, ref WeltaZo.EvsaDex.MsgHeaderType MsgHeader, ShipRequestType ShipRequest) {
            WeltaZo.EvsaDex.ShipRequestOperationRequest inValue = new WeltaZo.EvsaDex.ShipRequestOperationRequest();
            inValue.Security = Security;
            inValue.MsgHeader = MsgHeader;
            inValue.ShipRequest = ShipRequest;
            WeltaZo.EvsaDex.ShipRequestOperationResponse retVal = ((WeltaZo.EvsaDex.IShipMainifestPortType)(this)).ShipRequestOperation(inValue);
            MsgHeader = retVal.MsgHeader;
            return retVal.ShipResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.EvsaDex.ShipCompleteOperationResponse WeltaZo.EvsaDex.IShipMainifestPortType.ShipCompleteOperation(WeltaZo.EvsaDex.ShipCompleteOperationRequest request) {
            return base.Channel.ShipCompleteOperation(request);
        }
        
        public WeltaZo.EvsaDex.ShipCompleteResponseType ShipCompleteOperation(WeltaZo.EvsaDex.SecurityHeaderType Security, ref WeltaZo.EvsaDex.MsgHeaderType MsgHeader, WeltaZo.EvsaDex.ShipCompleteRequestType ShipCompleteRequest) {
            WeltaZo.EvsaDex.ShipCompleteOperationRequest inValue = new WeltaZo.EvsaDex.ShipCompleteOperationRequest();
            inValue.Security = Security;
            inValue.MsgHeader = MsgHeader;
            inValue.ShipCompleteRequest = ShipCompleteRequest;
            WeltaZo.EvsaDex.ShipCompleteOperationResponse retVal = ((WeltaZo.EvsaDex.IShipMainifestPortType)(this)).ShipCompleteOperation(inValue);
            MsgHeader = retVal.MsgHeader;
            return retVal.ShipCompleteResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.EvsaDex.ShipDeclineOperationResponse WeltaZo.EvsaDex.IShipMainifestPortType.ShipDeclineOperation(WeltaZo.EvsaDex.ShipDeclineOperationRequest request) {
            return base.Channel.ShipDeclineOperation(request);
        }
        
        public WeltaZo.EvsaDex.ShipDeclineResponseType ShipDeclineOperation(WeltaZo.EvsaDex.SecurityHeaderType Security, ref WeltaZo.EvsaDex.MsgHeaderType MsgHeader, WeltaZo.EvsaDex.ShipDeclineRequestType ShipDeclineRequest) {
            WeltaZo.EvsaDex.ShipDeclineOperationRequest inValue = new WeltaZo.EvsaDex.ShipDeclineOperationRequest();
            inValue.Security = Security;
            inValue.MsgHeader = MsgHeader;
            inValue.ShipDeclineRequest = ShipDeclineRequest;
            WeltaZo.EvsaDex.ShipDeclineOperationResponse retVal = ((WeltaZo.EvsaDex.IShipMainifestPortType)(this)).ShipDeclineOperation(inValue);
            MsgHeader = retVal.MsgHeader;
            return retVal.ShipDeclineResponse;
        }
    }
}

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ServiceModel;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ClosePortTypeClient : System.ServiceModel.ClientBase<IClosePortType>, IClosePortType {
        
        public ClosePortTypeClient() {
        }
        
        public ClosePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ClosePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClosePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClosePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        closeWithDocumentsResponse WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType.closeWithDocuments(closeWithDocumentsRequest1 request) {
            return base.Channel.closeWithDocuments(request);
        }
        
        public CloseWithDocumentsReply closeWithDocuments(CloseWithDocumentsRequest CloseWithDocumentsRequest) {
            closeWithDocumentsRequest1 inValue = new closeWithDocumentsRequest1();
            inValue.CloseWithDocumentsRequest = CloseWithDocumentsRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType)(this)).closeWithDocuments(inValue).CloseWithDocumentsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        smartPostCloseResponse WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType.smartPostClose(smartPostCloseRequest1 request) {
            return base.Channel.smartPostClose(request);
        }
        
        public SmartPostCloseReply smartPostClose(SmartPostCloseRequest SmartPostCloseRequest) {
            smartPostCloseRequest1 inValue = new smartPostCloseRequest1();
            inValue.SmartPostCloseRequest = SmartPostCloseRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType)(this)).smartPostClose(inValue).SmartPostCloseReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        groundCloseResponse WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType.groundClose(groundCloseRequest1 request) {
            return base.Channel.groundClose(request);
        }
        
        public GroundCloseReply groundClose(GroundCloseRequest GroundCloseRequest) {
            groundCloseRequest1 inValue = new groundCloseRequest1();
            inValue.GroundCloseRequest = GroundCloseRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType)(this)).groundClose(inValue).GroundCloseReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        groundCloseWithDocumentsResponse WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType.groundCloseWithDocuments(groundCloseWithDocumentsRequest1 request) {
            return base.Channel.groundCloseWithDocuments(request);
        }
        
        public GroundCloseDocumentsReply groundCloseWithDocuments(GroundCloseWithDocumentsRequest GroundCloseWithDocumentsRequest) {
            groundCloseWithDocumentsRequest1 inValue = new groundCloseWithDocumentsRequest1();
            inValue.GroundCloseWithDocumentsRequest = GroundCloseWithDocumentsRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType)(this)).groundCloseWithDocuments(inValue).GroundCloseDocumentsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        groundCloseWithDocumentsResponse WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType.reprintGroundCloseDocuments(reprintGroundCloseDocumentsRequest1 request) {
            return base.Channel.reprintGroundCloseDocuments(request);
        }
        
        public GroundCloseDocumentsReply reprintGroundCloseDocuments(ReprintGroundCloseDocumentsRequest ReprintGroundCloseDocumentsRequest) {
            reprintGroundCloseDocumentsRequest1 inValue = new reprintGroundCloseDocumentsRequest1();
            inValue.ReprintGroundCloseDocumentsRequest = ReprintGroundCloseDocumentsRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType)(this)).reprintGroundCloseDocuments(inValue).GroundCloseDocumentsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        groundCloseReportsReprintResponse WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType.groundCloseReportsReprint(groundCloseReportsReprintRequest1 request) {
            return base.Channel.groundCloseReportsReprint(request);
        }
        
        public GroundCloseReportsReprintReply groundCloseReportsReprint(GroundCloseReportsReprintRequest GroundCloseReportsReprintRequest) {
            groundCloseReportsReprintRequest1 inValue = new groundCloseReportsReprintRequest1();
            inValue.GroundCloseReportsReprintRequest = GroundCloseReportsReprintRequest;
            return ((WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.IClosePortType)(this)).groundCloseReportsReprint(inValue).GroundCloseReportsReprintReply;
        }
    }
}

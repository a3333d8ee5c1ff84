using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close
{
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class ClosePortTypeClient : ClientBase<IClosePortType>, IClosePortType
    {
        public ClosePortTypeClient()
        {
        }
        
        public ClosePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public ClosePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ClosePortTypeClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ClosePortTypeClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        closeWithDocumentsResponse IClosePortType.closeWithDocuments(closeWithDocumentsRequest1 request)
        {
            return base.Channel.closeWithDocuments(request);
        }
        
        public CloseWithDocumentsReply closeWithDocuments(CloseWithDocumentsRequest CloseWithDocumentsRequest)
        {
            closeWithDocumentsRequest1 inValue = new closeWithDocumentsRequest1();
            inValue.CloseWithDocumentsRequest = CloseWithDocumentsRequest;
            closeWithDocumentsResponse retVal = ((IClosePortType)(this)).closeWithDocuments(inValue);
            return retVal.CloseWithDocumentsReply;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        smartPostCloseResponse IClosePortType.smartPostClose(smartPostCloseRequest1 request)
        {
            return base.Channel.smartPostClose(request);
        }
        
        public SmartPostCloseReply smartPostClose(SmartPostCloseRequest SmartPostCloseRequest)
        {
            smartPostCloseRequest1 inValue = new smartPostCloseRequest1();
            inValue.SmartPostCloseRequest = SmartPostCloseRequest;
            smartPostCloseResponse retVal = ((IClosePortType)(this)).smartPostClose(inValue);
            return retVal.SmartPostCloseReply;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        groundCloseResponse IClosePortType.groundClose(groundCloseRequest1 request)
        {
            return base.Channel.groundClose(request);
        }
        
        public GroundCloseReply groundClose(GroundCloseRequest GroundCloseRequest)
        {
            groundCloseRequest1 inValue = new groundCloseRequest1();
            inValue.GroundCloseRequest = GroundCloseRequest;
            groundCloseResponse retVal = ((IClosePortType)(this)).groundClose(inValue);
            return retVal.GroundCloseReply;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        groundCloseWithDocumentsResponse IClosePortType.groundCloseWithDocuments(groundCloseWithDocumentsRequest1 request)
        {
            return base.Channel.groundCloseWithDocuments(request);
        }
        
        public GroundCloseDocumentsReply groundCloseWithDocuments(GroundCloseWithDocumentsRequest GroundCloseWithDocumentsRequest)
        {
            groundCloseWithDocumentsRequest1 inValue = new groundCloseWithDocumentsRequest1();
            inValue.GroundCloseWithDocumentsRequest = GroundCloseWithDocumentsRequest;
            groundCloseWithDocumentsResponse retVal = ((IClosePortType)(this)).groundCloseWithDocuments(inValue);
            return retVal.GroundCloseDocumentsReply;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        groundCloseWithDocumentsResponse IClosePortType.reprintGroundCloseDocuments(reprintGroundCloseDocumentsRequest1 request)
        {
            return base.Channel.reprintGroundCloseDocuments(request);
        }
        
        public GroundCloseDocumentsReply reprintGroundCloseDocuments(ReprintGroundCloseDocumentsRequest ReprintGroundCloseDocumentsRequest)
        {
            reprintGroundCloseDocumentsRequest1 inValue = new reprintGroundCloseDocumentsRequest1();
            inValue.ReprintGroundCloseDocumentsRequest = ReprintGroundCloseDocumentsRequest;
            groundCloseWithDocumentsResponse retVal = ((IClosePortType)(this)).reprintGroundCloseDocuments(inValue);
            return retVal.GroundCloseDocumentsReply;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        groundCloseReportsReprintResponse IClosePortType.groundCloseReportsReprint(groundCloseReportsReprintRequest1 request)
        {
            return base.Channel.groundCloseReportsReprint(request);
        }
        
        public GroundCloseReportsReprintReply groundCloseReportsReprint(GroundCloseReportsReprintRequest GroundCloseReportsReprintRequest)
        {
            groundCloseReportsReprintRequest1 inValue = new groundCloseReportsReprintRequest1();
            inValue.GroundCloseReportsReprintRequest = GroundCloseReportsReprintRequest;
            groundCloseReportsReprintResponse retVal = ((IClosePortType)(this)).groundCloseReportsReprint(inValue);
            return retVal.GroundCloseReportsReprintReply;
        }
    }
}

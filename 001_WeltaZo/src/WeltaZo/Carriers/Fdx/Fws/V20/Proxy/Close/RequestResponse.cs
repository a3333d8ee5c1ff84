namespace WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Close
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class reprintGroundCloseDocumentsRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://fedex.com/ws/close/v5", Order=0)]
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Close.ReprintGroundCloseDocumentsRequest ReprintGroundCloseDocumentsRequest;
        
        public reprintGroundCloseDocumentsRequest1()
        {
        }
        
        public reprintGroundCloseDocumentsRequest1(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Close.ReprintGroundCloseDocumentsRequest ReprintGroundCloseDocumentsRequest)
        {
            this.ReprintGroundCloseDocumentsRequest = ReprintGroundCloseDocumentsRequest;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class groundCloseReportsReprintRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://fedex.com/ws/close/v5", Order=0)]
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Close.GroundCloseReportsReprintRequest GroundCloseReportsReprintRequest;
        
        public groundCloseReportsReprintRequest1()
        {
        }
        
        public groundCloseReportsReprintRequest1(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Close.GroundCloseReportsReprintRequest GroundCloseReportsReprintRequest)
        {
            this.GroundCloseReportsReprintRequest = GroundCloseReportsReprintRequest;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class groundCloseReportsReprintResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://fedex.com/ws/close/v5", Order=0)]
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Close.GroundCloseReportsReprintReply GroundCloseReportsReprintReply;
        
        public groundCloseReportsReprintResponse()
        {
        }
        
        public groundCloseReportsReprintResponse(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Close.GroundCloseReportsReprintReply GroundCloseReportsReprintReply)
        {
            this.GroundCloseReportsReprintReply = GroundCloseReportsReprintReply;
        }
    }
}

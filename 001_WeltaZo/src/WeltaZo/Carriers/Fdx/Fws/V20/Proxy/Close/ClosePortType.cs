namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://fedex.com/ws/close/v5", ConfigurationName = "WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.IClosePortType")]
    public interface IClosePortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/close/v5/closeWithDocuments", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        closeWithDocumentsResponse closeWithDocuments(closeWithDocumentsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/close/v5/smartPostClose", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        smartPostCloseResponse smartPostClose(smartPostCloseRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/close/v5/groundClose", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        groundCloseResponse groundClose(groundCloseRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/close/v5/groundCloseWithDocuments", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        groundCloseWithDocumentsResponse groundCloseWithDocuments(groundCloseWithDocumentsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/close/v5/reprintGroundCloseDocuments", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        groundCloseWithDocumentsResponse reprintGroundCloseDocuments(reprintGroundCloseDocumentsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/close/v5/groundCloseReportsReprint", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        groundCloseReportsReprintResponse groundCloseReportsReprint(groundCloseReportsReprintRequest1 request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class groundCloseWithDocumentsRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/close/v5", Order = 0)]
        public GroundCloseWithDocumentsRequest GroundCloseWithDocumentsRequest;

        public groundCloseWithDocumentsRequest1()
        {
        }

        public groundCloseWithDocumentsRequest1(GroundCloseWithDocumentsRequest GroundCloseWithDocumentsRequest)
        {
            this.GroundCloseWithDocumentsRequest = GroundCloseWithDocumentsRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class groundCloseWithDocumentsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/close/v5", Order = 0)]
        public GroundCloseDocumentsReply GroundCloseDocumentsReply;

        public groundCloseWithDocumentsResponse()
        {
        }

        public groundCloseWithDocumentsResponse(GroundCloseDocumentsReply GroundCloseDocumentsReply)
        {
            this.GroundCloseDocumentsReply = GroundCloseDocumentsReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class smartPostCloseResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/close/v5", Order = 0)]
        public SmartPostCloseReply SmartPostCloseReply;

        public smartPostCloseResponse()
        {
        }

        public smartPostCloseResponse(SmartPostCloseReply SmartPostCloseReply)
        {
            this.SmartPostCloseReply = SmartPostCloseReply;
        }
    }
}

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://fedex.com/ws/rate/v31", ConfigurationName = "WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RatePortType")]
    public interface RatePortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/rate/v31/getRates", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        getRatesResponse getRates(getRatesRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/rate/v31/getRates", ReplyAction = "*")]
        System.Threading.Tasks.Task<getRatesResponse> getRatesAsync(getRatesRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class getRatesRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/rate/v31", Order = 0)]
        public RateRequest RateRequest;

        public getRatesRequest()
        {
        }

        public getRatesRequest(RateRequest RateRequest)
        {
            this.RateRequest = RateRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class getRatesResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/rate/v31", Order = 0)]
        public RateReply RateReply;

        public getRatesResponse()
        {
        }

        public getRatesResponse(RateReply RateReply)
        {
            this.RateReply = RateReply;
        }
    }
}

namespace WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://fedex.com/ws/openship/v18", ConfigurationName = "WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.OpenShipPortType")]
    public interface OpenShipPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/openship/v18/createOpenShipment", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        createOpenShipmentResponse createOpenShipment(createOpenShipment1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/openship/v18/addPackagesToOpenShipment", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        addPackagesToOpenShipmentResponse addPackagesToOpenShipment(addPackagesToOpenShipment1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/openship/v18/confirmOpenShipment", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        confirmOpenShipmentResponse confirmOpenShipment(confirmOpenShipment1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/openship/v18/getConfirmOpenShipmentResults", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        getConfirmOpenShipmentResultsResponse getConfirmOpenShipmentResults(getConfirmOpenShipmentResults1 request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class createOpenShipment1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/openship/v18", Order = 0)]
        public CreateOpenShipmentRequest CreateOpenShipmentRequest;

        public createOpenShipment1()
        {
        }

        public createOpenShipment1(CreateOpenShipmentRequest CreateOpenShipmentRequest)
        {
            this.CreateOpenShipmentRequest = CreateOpenShipmentRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class createOpenShipmentResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/openship/v18", Order = 0)]
        public CreateOpenShipmentReply CreateOpenShipmentReply;

        public createOpenShipmentResponse()
        {
        }

        public createOpenShipmentResponse(CreateOpenShipmentReply CreateOpenShipmentReply)
        {
            this.CreateOpenShipmentReply = CreateOpenShipmentReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class addPackagesToOpenShipment1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/openship/v18", Order = 0)]
        public AddPackagesToOpenShipmentRequest AddPackagesToOpenShipmentRequest;

        public addPackagesToOpenShipment1()
        {
        }

        public addPackagesToOpenShipment1(AddPackagesToOpenShipmentRequest AddPackagesToOpenShipmentRequest)
        {
            this.AddPackagesToOpenShipmentRequest = AddPackagesToOpenShipmentRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class addPackagesToOpenShipmentResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/openship/v18", Order = 0)]
        public AddPackagesToOpenShipmentReply AddPackagesToOpenShipmentReply;

        public addPackagesToOpenShipmentResponse()
        {
        }

        public addPackagesToOpenShipmentResponse(AddPackagesToOpenShipmentReply AddPackagesToOpenShipmentReply)
        {
            this.AddPackagesToOpenShipmentReply = AddPackagesToOpenShipmentReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class confirmOpenShipment1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/openship/v18", Order = 0)]
        public ConfirmOpenShipmentRequest ConfirmOpenShipmentRequest;

        public confirmOpenShipment1()
        {
        }

        public confirmOpenShipment1(ConfirmOpenShipmentRequest ConfirmOpenShipmentRequest)
        {
            this.ConfirmOpenShipmentRequest = ConfirmOpenShipmentRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class confirmOpenShipmentResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/openship/v18", Order = 0)]
        public ConfirmOpenShipmentReply ConfirmOpenShipmentReply;

        public confirmOpenShipmentResponse()
        {
        }

        public confirmOpenShipmentResponse(ConfirmOpenShipmentReply ConfirmOpenShipmentReply)
        {
            this.ConfirmOpenShipmentReply = ConfirmOpenShipmentReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class getConfirmOpenShipmentResults1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/openship/v18", Order = 0)]
        public GetConfirmOpenShipmentResultsRequest GetConfirmOpenShipmentResultsRequest;

        public getConfirmOpenShipmentResults1()
        {
        }

        public getConfirmOpenShipmentResults1(GetConfirmOpenShipmentResultsRequest GetConfirmOpenShipmentResultsRequest)
        {
            this.GetConfirmOpenShipmentResultsRequest = GetConfirmOpenShipmentResultsRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class getConfirmOpenShipmentResultsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/openship/v18", Order = 0)]
        public GetConfirmOpenShipmentResultsReply GetConfirmOpenShipmentResultsReply;

        public getConfirmOpenShipmentResultsResponse()
        {
        }

        public getConfirmOpenShipmentResultsResponse(GetConfirmOpenShipmentResultsReply GetConfirmOpenShipmentResultsReply)
        {
            this.GetConfirmOpenShipmentResultsReply = GetConfirmOpenShipmentResultsReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OpenShipPortTypeClient : System.ServiceModel.ClientBase<OpenShipPortType>, OpenShipPortType
    {
        public OpenShipPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        createOpenShipmentResponse OpenShipPortType.createOpenShipment(createOpenShipment1 request)
        {
            return base.Channel.createOpenShipment(request);
        }

        public CreateOpenShipmentReply createOpenShipment(CreateOpenShipmentRequest CreateOpenShipmentRequest)
        {
            createOpenShipment1 inValue = new createOpenShipment1();
            inValue.CreateOpenShipmentRequest = CreateOpenShipmentRequest;
            createOpenShipmentResponse retVal = ((OpenShipPortType)(this)).createOpenShipment(inValue);
            return retVal.CreateOpenShipmentReply;
        }

        addPackagesToOpenShipmentResponse OpenShipPortType.addPackagesToOpenShipment(addPackagesToOpenShipment1 request)
        {
            return base.Channel.addPackagesToOpenShipment(request);
        }

        public AddPackagesToOpenShipmentReply addPackagesToOpenShipment(AddPackagesToOpenShipmentRequest AddPackagesToOpenShipmentRequest)
        {
            addPackagesToOpenShipment1 inValue = new addPackagesToOpenShipment1();
            inValue.AddPackagesToOpenShipmentRequest = AddPackagesToOpenShipmentRequest;
            addPackagesToOpenShipmentResponse retVal = ((OpenShipPortType)(this)).addPackagesToOpenShipment(inValue);
            return retVal.AddPackagesToOpenShipmentReply;
        }

        confirmOpenShipmentResponse OpenShipPortType.confirmOpenShipment(confirmOpenShipment1 request)
        {
            return base.Channel.confirmOpenShipment(request);
        }

        public ConfirmOpenShipmentReply confirmOpenShipment(ConfirmOpenShipmentRequest ConfirmOpenShipmentRequest)
        {
            confirmOpenShipment1 inValue = new confirmOpenShipment1();
            inValue.ConfirmOpenShipmentRequest = ConfirmOpenShipmentRequest;
            confirmOpenShipmentResponse retVal = ((OpenShipPortType)(this)).confirmOpenShipment(inValue);
            return retVal.ConfirmOpenShipmentReply;
        }

        getConfirmOpenShipmentResultsResponse OpenShipPortType.getConfirmOpenShipmentResults(getConfirmOpenShipmentResults1 request)
        {
            return base.Channel.getConfirmOpenShipmentResults(request);
        }

        public GetConfirmOpenShipmentResultsReply getConfirmOpenShipmentResults(GetConfirmOpenShipmentResultsRequest GetConfirmOpenShipmentResultsRequest)
        {
            getConfirmOpenShipmentResults1 inValue = new getConfirmOpenShipmentResults1();
            inValue.GetConfirmOpenShipmentResultsRequest = GetConfirmOpenShipmentResultsRequest;
            getConfirmOpenShipmentResultsResponse retVal = ((OpenShipPortType)(this)).getConfirmOpenShipmentResults(inValue);
            return retVal.GetConfirmOpenShipmentResultsReply;
        }
    }
}

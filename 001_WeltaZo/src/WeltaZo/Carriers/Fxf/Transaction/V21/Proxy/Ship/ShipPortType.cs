namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://fedex.com/ws/ship/v28", ConfigurationName = "WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipPortType")]
    public interface ShipPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/ship/v28/processTag", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        processTagResponse processTag(processTagRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/ship/v28/processTag", ReplyAction = "*")]
        System.Threading.Tasks.Task<processTagResponse> processTagAsync(processTagRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/ship/v28/processShipment", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        processShipmentResponse processShipment(processShipmentRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/ship/v28/processShipment", ReplyAction = "*")]
        System.Threading.Tasks.Task<processShipmentResponse> processShipmentAsync(processShipmentRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/ship/v28/deleteTag", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        deleteTagResponse deleteTag(deleteTagRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/ship/v28/deleteTag", ReplyAction = "*")]
        System.Threading.Tasks.Task<deleteTagResponse> deleteTagAsync(deleteTagRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/ship/v28/deleteShipment", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        deleteTagResponse deleteShipment(deleteShipmentRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/ship/v28/deleteShipment", ReplyAction = "*")]
        System.Threading.Tasks.Task<deleteTagResponse> deleteShipmentAsync(deleteShipmentRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/ship/v28/validateShipment", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        deleteTagResponse validateShipment(validateShipmentRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://fedex.com/ws/ship/v28/validateShipment", ReplyAction = "*")]
        System.Threading.Tasks.Task<deleteTagResponse> validateShipmentAsync(validateShipmentRequest1 request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class deleteShipmentRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/ship/v28", Order = 0)]
        public DeleteShipmentRequest DeleteShipmentRequest;

        public deleteShipmentRequest1()
        {
        }

        public deleteShipmentRequest1(DeleteShipmentRequest DeleteShipmentRequest)
        {
            this.DeleteShipmentRequest = DeleteShipmentRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class deleteTagRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/ship/v28", Order = 0)]
        public DeleteTagRequest DeleteTagRequest;

        public deleteTagRequest1()
        {
        }

        public deleteTagRequest1(DeleteTagRequest DeleteTagRequest)
        {
            this.DeleteTagRequest = DeleteTagRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class deleteTagResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/ship/v28", Order = 0)]
        public ShipmentReply ShipmentReply;

        public deleteTagResponse()
        {
        }

        public deleteTagResponse(ShipmentReply ShipmentReply)
        {
            this.ShipmentReply = ShipmentReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class processShipmentRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/ship/v28", Order = 0)]
        public ProcessShipmentRequest ProcessShipmentRequest;

        public processShipmentRequest1()
        {
        }

        public processShipmentRequest1(ProcessShipmentRequest ProcessShipmentRequest)
        {
            this.ProcessShipmentRequest = ProcessShipmentRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class processShipmentResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/ship/v28", Order = 0)]
        public ProcessShipmentReply ProcessShipmentReply;

        public processShipmentResponse()
        {
        }

        public processShipmentResponse(ProcessShipmentReply ProcessShipmentReply)
        {
            this.ProcessShipmentReply = ProcessShipmentReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class processTagRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/ship/v28", Order = 0)]
        public ProcessTagRequest ProcessTagRequest;

        public processTagRequest1()
        {
        }

        public processTagRequest1(ProcessTagRequest ProcessTagRequest)
        {
            this.ProcessTagRequest = ProcessTagRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class processTagResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/ship/v28", Order = 0)]
        public ProcessTagReply ProcessTagReply;

        public processTagResponse()
        {
        }

        public processTagResponse(ProcessTagReply ProcessTagReply)
        {
            this.ProcessTagReply = ProcessTagReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class validateShipmentRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/ship/v28", Order = 0)]
        public ValidateShipmentRequest ValidateShipmentRequest;

        public validateShipmentRequest1()
        {
        }

        public validateShipmentRequest1(ValidateShipmentRequest ValidateShipmentRequest)
        {
            this.ValidateShipmentRequest = ValidateShipmentRequest;
        }
    }
}

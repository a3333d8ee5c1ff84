namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class registerWebUserRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/registration/v7", Order = 0)]
        public RegisterWebUserRequest RegisterWebUserRequest;

        public registerWebUserRequest1()
        {
        }

        public registerWebUserRequest1(RegisterWebUserRequest RegisterWebUserRequest)
        {
            this.RegisterWebUserRequest = RegisterWebUserRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class registerWebUserResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/registration/v7", Order = 0)]
        public RegisterWebUserReply RegisterWebUserReply;

        public registerWebUserResponse()
        {
        }

        public registerWebUserResponse(RegisterWebUserReply RegisterWebUserReply)
        {
            this.RegisterWebUserReply = RegisterWebUserReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class subscriptionRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/registration/v7", Order = 0)]
        public SubscriptionRequest SubscriptionRequest;

        public subscriptionRequest1()
        {
        }

        public subscriptionRequest1(SubscriptionRequest SubscriptionRequest)
        {
            this.SubscriptionRequest = SubscriptionRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class subscriptionResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/registration/v7", Order = 0)]
        public SubscriptionReply SubscriptionReply;

        public subscriptionResponse()
        {
        }

        public subscriptionResponse(SubscriptionReply SubscriptionReply)
        {
            this.SubscriptionReply = SubscriptionReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class versionCaptureRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/registration/v7", Order = 0)]
        public VersionCaptureRequest VersionCaptureRequest;

        public versionCaptureRequest1()
        {
        }

        public versionCaptureRequest1(VersionCaptureRequest VersionCaptureRequest)
        {
            this.VersionCaptureRequest = VersionCaptureRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class versionCaptureResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/registration/v7", Order = 0)]
        public VersionCaptureReply VersionCaptureReply;

        public versionCaptureResponse()
        {
        }

        public versionCaptureResponse(VersionCaptureReply VersionCaptureReply)
        {
            this.VersionCaptureReply = VersionCaptureReply;
        }
    }
}

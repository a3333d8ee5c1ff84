namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://fedex.com/ws/registration/v7", ConfigurationName="IRegistrationPortType")]
    public interface IRegistrationPortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://fedex.com/ws/registration/v7/registerWebUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration.registerWebUserResponse registerWebUser(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration.registerWebUserRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://fedex.com/ws/registration/v7/versionCapture", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration.versionCaptureResponse versionCapture(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration.versionCaptureRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://fedex.com/ws/registration/v7/subscription", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration.subscriptionResponse subscription(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration.subscriptionRequest1 request);
    }
}

namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Account {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://services.lso.com/AccountService/v1_6", ConfigurationName="IAccountServiceSoap")]
    public interface IAccountServiceSoap
    {
        [System.ServiceModel.OperationContractAttribute(Action="https://services.lso.com/AccountService/v1_6/VerifyAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceResponse))]
        VerifyAccountResponse VerifyAccount(VerifyAccountRequest request);
    }
}

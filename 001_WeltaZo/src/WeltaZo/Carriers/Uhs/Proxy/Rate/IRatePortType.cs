namespace WeltaZo.Carriers.Uhs.Proxy.Rate
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.dalsalor.com/WSDL/XOLTWS/Rate/v1.1", ConfigurationName="IRatePortType")]
    public interface IRatePortType
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://onlinetools.dalsalor.com/webservices/RateBinding/v1.1", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(WeltaZo.Carriers.Uhs.Proxy.Rate.ErrorDetail[]), Action="http://onlinetools.dalsalor.com/webservices/RateBinding/v1.1", Name="Errors", Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WeltaZo.Carriers.Uhs.Proxy.Rate.RateResponse1 ProcessRate(WeltaZo.Carriers.Uhs.Proxy.Rate.RateRequest1 request);
    }
}

namespace WeltaZo.Carriers.Upg.FreightRate
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.dalsalor.com/WSDL/XOLTWS/FreightRate/v1.0", ConfigurationName="IFreightRatePortType")]
    public interface IFreightRatePortType
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://onlinetools.dalsalor.com/webservices/FreightRateBinding/v1.0", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(WeltaZo.Carriers.Upg.ErrorDetail[]), Action="http://onlinetools.dalsalor.com/webservices/FreightRateBinding/v1.0", Name="Errors", Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WeltaZo.Carriers.Upg.FreightRate.RateResponse ProcessFreightRate(WeltaZo.Carriers.Upg.FreightRate.RateRequest request);
    }
}

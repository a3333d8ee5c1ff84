namespace WeltaZo.Carriers.Uhs.Proxy.Void
{
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.dalsalor.com/WSDL/XOLTWS/Void/v1.1", ConfigurationName="IVoidPortType")]
    public interface IVoidPortType
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://onlinetools.dalsalor.com/webservices/VoidBinding/v1.1", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(WeltaZo.Carriers.Uhs.Proxy.Void.ErrorDetail[]), Action="http://onlinetools.dalsalor.com/webservices/VoidBinding/v1.1", Name="Errors", Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WeltaZo.Carriers.Uhs.Proxy.Void.VoidShipmentResponse1 ProcessVoid(WeltaZo.Carriers.Uhs.Proxy.Void.VoidShipmentRequest1 request);
    }
}

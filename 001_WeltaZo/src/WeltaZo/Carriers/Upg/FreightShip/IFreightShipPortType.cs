namespace WeltaZo.Carriers.Upg.FreightShip
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.dalsalor.com/WSDL/XOLTWS/FreightShip/v1.0", ConfigurationName="IFreightShipPortType")]
    public interface IFreightShipPortType
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://onlinetools.dalsalor.com/webservices/FreightShipBinding/v1.0", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(WeltaZo.Carriers.Upg.ErrorDetail[]), Action="http://onlinetools.dalsalor.com/webservices/FreightShipBinding/v1.0", Name="Errors", Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        WeltaZo.Carriers.Upg.FreightShip.ShipResponse ProcessShipment(WeltaZo.Carriers.Upg.FreightShip.ShipRequest request);
    }
}

namespace WeltaZo.Carriers.Uhs.Proxy.Ship
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.dalsalor.com/WSDL/XOLTWS/Ship/v1.0", ConfigurationName="IShipPortType")]
    public interface IShipPortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://onlinetools.dalsalor.com/webservices/ShipBinding/v1.0", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(WeltaZo.Carriers.Uhs.Proxy.Ship.ErrorDetail[]), Action="http://onlinetools.dalsalor.com/webservices/ShipBinding/v1.0", Name="Errors", Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WeltaZo.Carriers.Uhs.Proxy.Ship.CompanyInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WeltaZo.Carriers.Uhs.Proxy.Ship.ShipmentServiceOptionsType))]
        WeltaZo.Carriers.Uhs.Proxy.Ship.ShipmentResponse1 ProcessShipment(WeltaZo.Carriers.Uhs.Proxy.Ship.ShipmentRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://onlinetools.dalsalor.com/webservices/ShipBinding/v1.0", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(WeltaZo.Carriers.Uhs.Proxy.Ship.ErrorDetail[]), Action="http://onlinetools.dalsalor.com/webservices/ShipBinding/v1.0", Name="Errors", Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WeltaZo.Carriers.Uhs.Proxy.Ship.CompanyInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WeltaZo.Carriers.Uhs.Proxy.Ship.ShipmentServiceOptionsType))]
        WeltaZo.Carriers.Uhs.Proxy.Ship.ShipConfirmResponse1 ProcessShipConfirm(WeltaZo.Carriers.Uhs.Proxy.Ship.ShipConfirmRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://onlinetools.dalsalor.com/webservices/ShipBinding/v1.0", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(WeltaZo.Carriers.Uhs.Proxy.Ship.ErrorDetail[]), Action="http://onlinetools.dalsalor.com/webservices/ShipBinding/v1.0", Name="Errors", Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WeltaZo.Carriers.Uhs.Proxy.Ship.CompanyInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WeltaZo.Carriers.Uhs.Proxy.Ship.ShipmentServiceOptionsType))]
        WeltaZo.Carriers.Uhs.Proxy.Ship.ShipAcceptResponse1 ProcessShipAccept(WeltaZo.Carriers.Uhs.Proxy.Ship.ShipAcceptRequest1 request);
    }
}

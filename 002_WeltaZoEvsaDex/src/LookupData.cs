using System;

namespace WeltaZo.EvsaDex
{
    public interface IPbsServiceAgent : IDisposable
    {
        ShipResponseData GetShippingInfo(ShipRequestData data);

        CompleteResponseData GetShipComplete(CompleteRequestData data);

        DeclineResponseData GetShipDecline(DeclineRequestData data);
    }

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.techrx.com/trexone/pbs.wsdl", ConfigurationName = "IShipMainifestPortType")]
    public interface IShipMainifestPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "PBS#ShipRequestOperation", ReplyAction = "*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedString))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        ShipRequestOperationResponse ShipRequestOperation(ShipRequestOperationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "PBS#ShipCompleteOperation", ReplyAction = "*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedString))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        ShipCompleteOperationResponse ShipCompleteOperation(ShipCompleteOperationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "PBS#ShipDeclineOperation", ReplyAction = "*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedString))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        ShipDeclineOperationResponse ShipDeclineOperation(ShipDeclineOperationRequest request);
    }
}

using System.CodeDom.Compiler;
using System.ServiceModel;

namespace WeltaZo.Plugins.Services.DalsalorDangerousGoods.Notification
{
	[GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[ServiceContractAttribute(Namespace = "http://www.dalsalor.com/WSDL/XOLTWS/PreNotification/v1.0", ConfigurationName = "IPreNotificationPortType")]
	public interface IPreNotificationPortType
	{

		// CODEGEN: Generating message contract since the operation ProcessPreNotification is neither RPC nor document wrapped.
		[OperationContract(Action = "http://onlinetools.dalsalor.com/webservices/PreNotificationBinding/v1.0", ReplyAction = "*")]
		[FaultContract(typeof(ErrorDetail[]), Action = "http://onlinetools.dalsalor.com/webservices/PreNotificationBinding/v1.0", Name = "Errors", Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
		[XmlSerializerFormat(SupportFaults = true)]
		PreNotificationResponse1 ProcessPreNotification(PreNotificationRequest1 request);
	}
}

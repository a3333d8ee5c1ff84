using System.CodeDom.Compiler;
using System.ServiceModel;

namespace WeltaZo.Plugins.Services.DalsalorDangerousGoods.Validation
{
	[GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[ServiceContractAttribute(Namespace = "http://www.dalsalor.com/WSDL/XOLTWS/DangerousGoodsUtility/v1.0", ConfigurationName = "IDangerousGoodsUtilityPortType")]
	public interface IDangerousGoodsUtilityPortType
	{

		// CODEGEN: Generating message contract since the operation ProcessAcceptanceAuditPreCheck is neither RPC nor document wrapped.
		[OperationContract(Action = "http://onlinetools.dalsalor.com/webservices/DangerousGoodsUtilityBinding/v1.0", ReplyAction = "*")]
		[FaultContractAttribute(typeof(ErrorDetail[]), Action = "http://onlinetools.dalsalor.com/webservices/DangerousGoodsUtilityBinding/v1.0", Name = "Errors", Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
		[XmlSerializerFormat(SupportFaults = true)]
		AcceptanceAuditPreCheckResponse1 ProcessAcceptanceAuditPreCheck(AcceptanceAuditPreCheckRequest1 request);

		// CODEGEN: Generating message contract since the operation ProcessChemicalReferenceData is neither RPC nor document wrapped.
		[OperationContractAttribute(Action = "http://onlinetools.dalsalor.com/webservices/DangerousGoodsUtilityBinding/v1.0", ReplyAction = "*")]
		[FaultContractAttribute(typeof(ErrorDetail[]), Action = "http://onlinetools.dalsalor.com/webservices/DangerousGoodsUtilityBinding/v1.0", Name = "Errors", Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
		[XmlSerializerFormat(SupportFaults = true)]
		ChemicalReferenceDataResponse1 ProcessChemicalReferenceData(ChemicalReferenceDataRequest1 request);
	}
}

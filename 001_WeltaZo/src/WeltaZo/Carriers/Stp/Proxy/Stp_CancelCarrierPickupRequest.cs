namespace WeltaZo.Carriers.Stp.Proxy
{
	using System.Xml.Serialization;
	using System.Diagnostics;
	using System.Web.Services;
	using System.ComponentModel;
	using System.ServiceModel;


	[System.ServiceModel.MessageContractAttribute(WrapperName="CancelCarrierPickup", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public partial class CancelCarrierPickupRequest
	{
		
		[System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public object Item;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public string ConfirmationNumber;
		
		[System.ComponentModel.DefaultValueAttribute(WeltaZo.Carriers.Stp.Proxy.Carrier.USPS)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
		public Carrier Carrier;
		
		[System.ComponentModel.DefaultValueAttribute(CarrierPickupType.Default)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
		public CarrierPickupType PickupType;
		
		public CancelCarrierPickupRequest()
		{
		}
		
		public CancelCarrierPickupRequest(object Item, string ConfirmationNumber, Carrier Carrier, CarrierPickupType PickupType)
		{
			this.Item = Item;
			this.ConfirmationNumber = ConfirmationNumber;
			this.Carrier = Carrier;
			this.PickupType = PickupType;
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ServiceModel.MessageContractAttribute(WrapperName="CancelCarrierPickupResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	public partial class CancelCarrierPickupResponse
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public string Authenticator;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public string PickupStatus;
		
		public CancelCarrierPickupResponse()
		{
		}
		
		public CancelCarrierPickupResponse(string Authenticator, string PickupStatus)
		{
			this.Authenticator = Authenticator;
			this.PickupStatus = PickupStatus;
		}
	}
}

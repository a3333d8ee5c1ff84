namespace WeltaZo.Carriers.Stp.Proxy
{
	using System.Xml.Serialization;
	using System.Diagnostics;
	using System.Web.Services;
	using System.ComponentModel;
	using System.ServiceModel;


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ServiceModel.MessageContractAttribute(WrapperName="ModifyCarrierPickup", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	public partial class ModifyCarrierPickupRequest
	{
		
		[System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public object Item;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public CarrierPickupContactInformation ContactInformation;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
		public CarrierPickupPackageInformation PackageInformation;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
		public string ConfirmationNumber;
		
		[System.ComponentModel.DefaultValueAttribute(WeltaZo.Carriers.Stp.Proxy.Carrier.USPS)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
		public Carrier Carrier;
		
		[System.ComponentModel.DefaultValueAttribute(CarrierPickupType.Default)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
		public CarrierPickupType PickupType;
		
		public ModifyCarrierPickupRequest()
		{
		}
		
		public ModifyCarrierPickupRequest(object Item, CarrierPickupContactInformation ContactInformation, CarrierPickupPackageInformation PackageInformation, string ConfirmationNumber, Carrier Carrier, CarrierPickupType PickupType)
		{
			this.Item = Item;
			this.ContactInformation = ContactInformation;
			this.PackageInformation = PackageInformation;
			this.ConfirmationNumber = ConfirmationNumber;
			this.Carrier = Carrier;
			this.PickupType = PickupType;
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ServiceModel.MessageContractAttribute(WrapperName="ModifyCarrierPickupResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	public partial class ModifyCarrierPickupResponse
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public string Authenticator;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public string PickupDate;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
		public string PickUpDayOfWeek;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
		public string ConfirmationNumber;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
		public string PickupStatus;
		
		public ModifyCarrierPickupResponse()
		{
		}
		
		public ModifyCarrierPickupResponse(string Authenticator, string PickupDate, string PickUpDayOfWeek, string ConfirmationNumber, string PickupStatus)
		{
			this.Authenticator = Authenticator;
			this.PickupDate = PickupDate;
			this.PickUpDayOfWeek = PickUpDayOfWeek;
			this.ConfirmationNumber = ConfirmationNumber;
			this.PickupStatus = PickupStatus;
		}
	}
}

namespace WeltaZo.Carriers.Stp.Proxy
{
	using System.Xml.Serialization;
	using System.Diagnostics;
	using System.Web.Services;
	using System.ComponentModel;
	using System.ServiceModel;


	[System.ServiceModel.MessageContractAttribute(WrapperName="ScheduleCarrierPickup", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public partial class ScheduleCarrierPickupRequest
	{
		
		[System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public object Item;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public CarrierPickupContactInformationV2 ContactInformation;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
		public CarrierPickupAddressV3 Address;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
		public CarrierPickupPackageInformation PackageInformation;
		
		[System.ComponentModel.DefaultValueAttribute(WeltaZo.Carriers.Stp.Proxy.Carrier.USPS)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
		public Carrier Carrier;
		
		[System.ComponentModel.DefaultValueAttribute("")]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
		public string PickupTimeEarliest;
		
		[System.ComponentModel.DefaultValueAttribute("")]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
		public string PickupTimeLatest;
		
		[System.ComponentModel.DefaultValueAttribute(CarrierPickupType.Default)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=7)]
		public CarrierPickupType PickupType;
		
		public ScheduleCarrierPickupRequest()
		{
		}
		
		public ScheduleCarrierPickupRequest(object Item, CarrierPickupContactInformationV2 ContactInformation, CarrierPickupAddressV3 Address, CarrierPickupPackageInformation PackageInformation, Carrier Carrier, string PickupTimeEarliest, string PickupTimeLatest, CarrierPickupType PickupType)
		{
			this.Item = Item;
			this.ContactInformation = ContactInformation;
			this.Address = Address;
			this.PackageInformation = PackageInformation;
			this.Carrier = Carrier;
			this.PickupTimeEarliest = PickupTimeEarliest;
			this.PickupTimeLatest = PickupTimeLatest;
			this.PickupType = PickupType;
		}
	}

	[System.ServiceModel.MessageContractAttribute(WrapperName="ScheduleCarrierPickupResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public partial class ScheduleCarrierPickupResponse
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public string Authenticator;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public string PickupDate;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
		public string PickUpDayOfWeek;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
		public string ConfirmationNumber;
		
		[System.ComponentModel.DefaultValueAttribute("")]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
		public string PickupTimeEarliest;
		
		[System.ComponentModel.DefaultValueAttribute("")]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
		public string PickupTimeLatest;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
		public decimal EstimatedAmount;
		
		public ScheduleCarrierPickupResponse()
		{
		}
		
		public ScheduleCarrierPickupResponse(string Authenticator, string PickupDate, string PickUpDayOfWeek, string ConfirmationNumber, string PickupTimeEarliest, string PickupTimeLatest, decimal EstimatedAmount)
		{
			this.Authenticator = Authenticator;
			this.PickupDate = PickupDate;
			this.PickUpDayOfWeek = PickUpDayOfWeek;
			this.ConfirmationNumber = ConfirmationNumber;
			this.PickupTimeEarliest = PickupTimeEarliest;
			this.PickupTimeLatest = PickupTimeLatest;
			this.EstimatedAmount = EstimatedAmount;
		}
	}
}

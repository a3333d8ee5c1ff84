namespace WeltaZo.Carriers.Stp.Proxy
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using System.Web.Services;
	using System.ComponentModel;
	using System.ServiceModel;


	[System.ServiceModel.MessageContractAttribute(WrapperName="CheckCarrierPickupAvailability", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public partial class CheckCarrierPickupAvailabilityRequest
	{
		
		[System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
		[System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public object Item;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		[System.ComponentModel.DefaultValueAttribute(typeof(System.DateTime), "0001-01-01")]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public System.DateTime Date;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
		public CarrierPickupAddress Address;
		
		[System.ComponentModel.DefaultValueAttribute(WeltaZo.Carriers.Stp.Proxy.Carrier.USPS)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
		public Carrier Carrier;
		
		public CheckCarrierPickupAvailabilityRequest()
		{
		}
		
		public CheckCarrierPickupAvailabilityRequest(object Item, System.DateTime Date, CarrierPickupAddress Address, Carrier Carrier)
		{
			this.Item = Item;
			this.Date = Date;
			this.Address = Address;
			this.Carrier = Carrier;
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ServiceModel.MessageContractAttribute(WrapperName="CheckCarrierPickupAvailabilityResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	public partial class CheckCarrierPickupAvailabilityResponse
	{
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public string Authenticator;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public string PickupDate;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
		public string PickUpDayOfWeek;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
		public decimal EstimatedAmount;
		
		public CheckCarrierPickupAvailabilityResponse()
		{
		}
		
		public CheckCarrierPickupAvailabilityResponse(string Authenticator, string PickupDate, string PickUpDayOfWeek, decimal EstimatedAmount)
		{
			this.Authenticator = Authenticator;
			this.PickupDate = PickupDate;
			this.PickUpDayOfWeek = PickUpDayOfWeek;
			this.EstimatedAmount = EstimatedAmount;
		}
	}
}

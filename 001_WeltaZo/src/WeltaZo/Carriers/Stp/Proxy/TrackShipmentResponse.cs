namespace WeltaZo.Carriers.Stp.Proxy
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using System.Web.Services;
	using System.ServiceModel;


	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ServiceModel.MessageContractAttribute(WrapperName="TrackShipmentResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	public partial class TrackShipmentResponse
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public string Authenticator;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public TrackingEvent[] TrackingEvents;
		
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
		public System.Nullable<System.DateTime> GuaranteedDeliveryDate;
		
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
		public System.Nullable<System.DateTime> ExpectedDeliveryDate;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
		public string ServiceDescription;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
		public string Carrier;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
		public DestinationInfo DestinationInfo;
		
		public TrackShipmentResponse()
		{
		}
		
		public TrackShipmentResponse(string Authenticator, TrackingEvent[] TrackingEvents, System.Nullable<System.DateTime> GuaranteedDeliveryDate, System.Nullable<System.DateTime> ExpectedDeliveryDate, string ServiceDescription, string Carrier, DestinationInfo DestinationInfo)
		{
			this.Authenticator = Authenticator;
			this.TrackingEvents = TrackingEvents;
			this.GuaranteedDeliveryDate = GuaranteedDeliveryDate;
			this.ExpectedDeliveryDate = ExpectedDeliveryDate;
			this.ServiceDescription = ServiceDescription;
			this.Carrier = Carrier;
			this.DestinationInfo = DestinationInfo;
		}
	}
}

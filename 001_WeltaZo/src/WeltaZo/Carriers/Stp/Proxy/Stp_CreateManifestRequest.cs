namespace WeltaZo.Carriers.Stp.Proxy
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using System.Web.Services;
	using System.ComponentModel;
	using System.ServiceModel;


	[System.ServiceModel.MessageContractAttribute(WrapperName="CreateManifest", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public partial class CreateManifestRequest
	{
		
		[System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
		[System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public object Item;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public string IntegratorTxID;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
		public System.Guid[] StampsTxIds;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
		public string[] TrackingNumbers;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
		public System.Nullable<System.DateTime> ShipDate;
		
		[System.ComponentModel.DefaultValueAttribute("Normal")]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
		public string PrintLayout;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
		public Address FromAddress;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=7)]
		public ImageType ImageType;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=8)]
		public bool PrintInstructions;
		
		[System.ComponentModel.DefaultValueAttribute(WeltaZo.Carriers.Stp.Proxy.ManifestType.ScanForm)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=9)]
		public ManifestType ManifestType;
		
		[System.ComponentModel.DefaultValueAttribute(0)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=10)]
		public int NumberOfLabels;
		
		public CreateManifestRequest()
		{
		}
		
		public CreateManifestRequest(object Item, string IntegratorTxID, System.Guid[] StampsTxIds, string[] TrackingNumbers, System.Nullable<System.DateTime> ShipDate, string PrintLayout, Address FromAddress, ImageType ImageType, bool PrintInstructions, ManifestType ManifestType, int NumberOfLabels)
		{
			this.Item = Item;
			this.IntegratorTxID = IntegratorTxID;
			this.StampsTxIds = StampsTxIds;
			this.TrackingNumbers = TrackingNumbers;
			this.ShipDate = ShipDate;
			this.PrintLayout = PrintLayout;
			this.FromAddress = FromAddress;
			this.ImageType = ImageType;
			this.PrintInstructions = PrintInstructions;
			this.ManifestType = ManifestType;
			this.NumberOfLabels = NumberOfLabels;
		}
	}

	[System.ServiceModel.MessageContractAttribute(WrapperName="CreateManifestResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public partial class CreateManifestResponse
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public string Authenticator;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public string IntegratorTxID;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
		public EndOfDayManifest[] EndOfDayManifests;
		
		public CreateManifestResponse()
		{
		}
		
		public CreateManifestResponse(string Authenticator, string IntegratorTxID, EndOfDayManifest[] EndOfDayManifests)
		{
			this.Authenticator = Authenticator;
			this.IntegratorTxID = IntegratorTxID;
			this.EndOfDayManifests = EndOfDayManifests;
		}
	}
}

namespace WeltaZo.Carriers.Stp.Proxy
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using System.Web.Services;
	using System.ComponentModel;
	using System.ServiceModel;


	[System.ServiceModel.MessageContractAttribute(WrapperName="DeleteNotificationSetting", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public partial class DeleteNotificationSettingRequest
	{
		
		[System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
		[System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public object Item;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public System.Guid NotificationSettingId;
		
		public DeleteNotificationSettingRequest()
		{
		}
		
		public DeleteNotificationSettingRequest(object Item, System.Guid NotificationSettingId)
		{
			this.Item = Item;
			this.NotificationSettingId = NotificationSettingId;
		}
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(WrapperName="DeleteNotificationSettingResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public partial class DeleteNotificationSettingResponse
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public string Authenticator;
		
		public DeleteNotificationSettingResponse()
		{
		}
		
		public DeleteNotificationSettingResponse(string Authenticator)
		{
			this.Authenticator = Authenticator;
		}
	}
}

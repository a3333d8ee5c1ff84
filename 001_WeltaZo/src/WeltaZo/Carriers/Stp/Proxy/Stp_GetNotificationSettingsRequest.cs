namespace WeltaZo.Carriers.Stp.Proxy
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using System.Web.Services;
	using System.ServiceModel;


	[System.ServiceModel.MessageContractAttribute(WrapperName="GetNotificationSettings", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public partial class GetNotificationSettingsRequest
	{
		
		[System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
		[System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public object Item;
		
		public GetNotificationSettingsRequest()
		{
		}
		
		public GetNotificationSettingsRequest(object Item)
		{
			this.Item = Item;
		}
	}

	[System.ServiceModel.MessageContractAttribute(WrapperName="GetNotificationSettingsResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public partial class GetNotificationSettingsResponse
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
		public string Authenticator;
		
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
		public System.Nullable<System.Guid> DefaultNotificationSettingId;
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
		public NotificationSetting[] NotificationSettings;
		
		public GetNotificationSettingsResponse()
		{
		}
		
		public GetNotificationSettingsResponse(string Authenticator, System.Nullable<System.Guid> DefaultNotificationSettingId, NotificationSetting[] NotificationSettings)
		{
			this.Authenticator = Authenticator;
			this.DefaultNotificationSettingId = DefaultNotificationSettingId;
			this.NotificationSettings = NotificationSettings;
		}
	}
}

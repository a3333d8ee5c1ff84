using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[DesignerCategory("code")]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
public class ServiceSubOptionDetail
{
	public FreightGuaranteeType FreightGuarantee;

	[XmlIgnore]
	public bool FreightGuaranteeSpecified;

	public string SmartPostHubId;

	public SmartPostIndiciaType SmartPostIndicia;

	[XmlIgnore]
	public bool SmartPostIndiciaSpecified;
}

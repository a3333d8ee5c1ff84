using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[DesignerCategory("code")]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[DebuggerStepThrough]
public class Notification
{
	public NotificationSeverityType Severity;

	[XmlIgnore]
	public bool SeveritySpecified;

	public string Source;

	public string Code;

	public string Message;

	public string LocalizedMessage;

	[XmlElement("MessageParameters")]
	public NotificationParameter[] MessageParameters;
}

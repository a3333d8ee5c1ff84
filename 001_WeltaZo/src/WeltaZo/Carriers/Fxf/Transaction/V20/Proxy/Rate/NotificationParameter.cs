using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[DesignerCategory("code")]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[DebuggerStepThrough]
public class NotificationParameter
{
	public string Id;

	public string Value;
}

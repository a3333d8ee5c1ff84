using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class ServiceDescription
{
	public string ServiceType;

	public string Code;

	[XmlElement("Names")]
	public ProductName[] Names;

	public string Description;

	public string AstraDescription;
}

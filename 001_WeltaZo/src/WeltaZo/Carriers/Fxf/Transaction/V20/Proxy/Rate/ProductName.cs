using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class ProductName
{
	public string Type;

	public string Encoding;

	public string Value;
}

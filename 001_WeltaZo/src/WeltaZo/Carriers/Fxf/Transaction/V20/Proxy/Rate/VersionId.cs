using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[DesignerCategory("code")]
public class VersionId
{
	public string ServiceId;

	public int Major;

	public int Intermediate;

	public int Minor;

	public VersionId()
	{
		ServiceId = "crs";
		Major = 28;
		Intermediate = 0;
		Minor = 0;
	}
}

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[GeneratedCode("System.Xml", "4.6.1099.0")]
public class TaxpayerIdentification
{
	public TinType TinType;

	[XmlIgnore]
	public bool TinTypeSpecified;

	public string Number;

	public string Usage;

	public DateTime EffectiveDate;

	[XmlIgnore]
	public bool EffectiveDateSpecified;

	public DateTime ExpirationDate;

	[XmlIgnore]
	public bool ExpirationDateSpecified;
}

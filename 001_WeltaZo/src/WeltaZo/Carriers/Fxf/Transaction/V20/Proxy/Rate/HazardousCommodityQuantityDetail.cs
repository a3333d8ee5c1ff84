using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[DebuggerStepThrough]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[DesignerCategory("code")]
public class HazardousCommodityQuantityDetail
{
	public decimal Amount;

	[XmlIgnore]
	public bool AmountSpecified;

	public string Units;

	public HazardousCommodityQuantityType QuantityType;

	[XmlIgnore]
	public bool QuantityTypeSpecified;
}

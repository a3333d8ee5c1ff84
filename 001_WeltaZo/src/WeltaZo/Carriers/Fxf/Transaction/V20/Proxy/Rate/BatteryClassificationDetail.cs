using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[DesignerCategory("code")]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.6.1099.0")]
public class BatteryClassificationDetail
{
	public BatteryMaterialType Material;

	[XmlIgnore]
	public bool MaterialSpecified;

	public BatteryPackingType Packing;

	[XmlIgnore]
	public bool PackingSpecified;

	public BatteryRegulatorySubType RegulatorySubType;

	[XmlIgnore]
	public bool RegulatorySubTypeSpecified;
}

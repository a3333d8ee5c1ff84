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
public class DangerousGoodsContainer
{
	public HazardousContainerPackingType PackingType;

	[XmlIgnore]
	public bool PackingTypeSpecified;

	public string ContainerType;

	public RadioactiveContainerClassType RadioactiveContainerClass;

	[XmlIgnore]
	public bool RadioactiveContainerClassSpecified;

	[XmlElement(DataType = "nonNegativeInteger")]
	public string NumberOfContainers;

	[XmlElement("HazardousCommodities")]
	public HazardousCommodityContent[] HazardousCommodities;
}

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[DesignerCategory("code")]
public class HazardousCommodityContent
{
	public HazardousCommodityDescription Description;

	public HazardousCommodityQuantityDetail Quantity;

	[XmlElement("InnerReceptacles")]
	public HazardousCommodityInnerReceptacleDetail[] InnerReceptacles;

	public HazardousCommodityOptionDetail Options;

	public RadionuclideDetail RadionuclideDetail;

	public NetExplosiveDetail NetExplosiveDetail;
}

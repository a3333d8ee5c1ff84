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
public class PackageSpecialServicesRequested
{
	[XmlElement("SpecialServiceTypes")]
	public string[] SpecialServiceTypes;

	public CodDetail CodDetail;

	public DangerousGoodsDetail DangerousGoodsDetail;

	[XmlElement("BatteryDetails")]
	public BatteryClassificationDetail[] BatteryDetails;

	public Weight DryIceWeight;

	public SignatureOptionDetail SignatureOptionDetail;

	public PriorityAlertDetail PriorityAlertDetail;

	public AlcoholDetail AlcoholDetail;
}

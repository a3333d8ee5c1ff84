using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[DesignerCategory("code")]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[DebuggerStepThrough]
public class DangerousGoodsDetail
{
	public HazardousCommodityRegulationType Regulation;

	[XmlIgnore]
	public bool RegulationSpecified;

	public DangerousGoodsAccessibilityType Accessibility;

	[XmlIgnore]
	public bool AccessibilitySpecified;

	public bool CargoAircraftOnly;

	[XmlIgnore]
	public bool CargoAircraftOnlySpecified;

	[XmlElement("Options")]
	public HazardousCommodityOptionType[] Options;

	public DangerousGoodsPackingOptionType PackingOption;

	[XmlIgnore]
	public bool PackingOptionSpecified;

	public string ReferenceId;

	[XmlElement("Containers")]
	public DangerousGoodsContainer[] Containers;

	public HazardousCommodityPackagingDetail Packaging;

	public DangerousGoodsSignatory Signatory;

	public string EmergencyContactNumber;

	public string Offeror;

	public Contact InfectiousSubstanceResponsibleContact;

	public string AdditionalHandling;

	public RadioactivityDetail RadioactivityDetail;
}

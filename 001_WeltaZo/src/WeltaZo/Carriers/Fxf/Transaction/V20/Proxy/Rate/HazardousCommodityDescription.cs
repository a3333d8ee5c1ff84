using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[DesignerCategory("code")]
[DebuggerStepThrough]
public class HazardousCommodityDescription
{
	public string Id;

	[XmlElement(DataType = "nonNegativeInteger")]
	public string SequenceNumber;

	public HazardousCommodityPackingGroupType PackingGroup;

	[XmlIgnore]
	public bool PackingGroupSpecified;

	public HazardousCommodityPackingDetail PackingDetails;

	public bool ReportableQuantity;

	[XmlIgnore]
	public bool ReportableQuantitySpecified;

	public string ProperShippingName;

	public string TechnicalName;

	public decimal Percentage;

	[XmlIgnore]
	public bool PercentageSpecified;

	public string HazardClass;

	[XmlElement("SubsidiaryClasses")]
	public string[] SubsidiaryClasses;

	public string LabelText;

	[XmlElement("ProcessingOptions")]
	public HazardousCommodityDescriptionProcessingOptionType[] ProcessingOptions;

	public string Authorization;
}

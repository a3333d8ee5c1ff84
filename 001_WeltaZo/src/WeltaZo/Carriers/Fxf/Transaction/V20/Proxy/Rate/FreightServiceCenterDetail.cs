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
public class FreightServiceCenterDetail
{
	public string InterlineCarrierCode;

	public string InterlineCarrierName;

	public int AdditionalDays;

	[XmlIgnore]
	public bool AdditionalDaysSpecified;

	public string LocalService;

	public Distance LocalDistance;

	[XmlElement(DataType = "duration")]
	public string LocalDuration;

	public FreightServiceSchedulingType LocalServiceScheduling;

	[XmlIgnore]
	public bool LocalServiceSchedulingSpecified;

	[XmlElement("LimitedServiceDays")]
	public DayOfWeekType[] LimitedServiceDays;

	public string GatewayLocationId;

	public string Location;

	public ContactAndAddress ContactAndAddress;
}

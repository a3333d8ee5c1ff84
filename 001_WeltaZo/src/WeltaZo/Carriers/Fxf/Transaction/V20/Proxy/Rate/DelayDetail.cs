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
public class DelayDetail
{
	[XmlElement(DataType = "date")]
	public DateTime Date;

	[XmlIgnore]
	public bool DateSpecified;

	public DayOfWeekType DayOfWeek;

	[XmlIgnore]
	public bool DayOfWeekSpecified;

	public DelayLevelType Level;

	[XmlIgnore]
	public bool LevelSpecified;

	public DelayPointType Point;

	[XmlIgnore]
	public bool PointSpecified;

	public CommitmentDelayType Type;

	[XmlIgnore]
	public bool TypeSpecified;

	public string Description;
}

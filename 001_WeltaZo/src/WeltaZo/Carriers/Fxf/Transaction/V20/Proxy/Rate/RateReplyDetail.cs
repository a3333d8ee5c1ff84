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
public class RateReplyDetail
{
	public string ServiceType;

	public ServiceDescription ServiceDescription;

	public string PackagingType;

	[XmlElement("AppliedOptions")]
	public ServiceOptionType[] AppliedOptions;

	public ServiceSubOptionDetail AppliedSubOptions;

	public string DeliveryStation;

	public DayOfWeekType DeliveryDayOfWeek;

	[XmlIgnore]
	public bool DeliveryDayOfWeekSpecified;

	public DateTime DeliveryTimestamp;

	[XmlIgnore]
	public bool DeliveryTimestampSpecified;

	[XmlElement("CommitDetails")]
	public CommitDetail[] CommitDetails;

	public string DestinationAirportId;

	public bool IneligibleForMoneyBackGuarantee;

	[XmlIgnore]
	public bool IneligibleForMoneyBackGuaranteeSpecified;

	public string OriginServiceArea;

	public string DestinationServiceArea;

	public TransitTimeType TransitTime;

	[XmlIgnore]
	public bool TransitTimeSpecified;

	public TransitTimeType MaximumTransitTime;

	[XmlIgnore]
	public bool MaximumTransitTimeSpecified;

	public SignatureOptionType SignatureOption;

	[XmlIgnore]
	public bool SignatureOptionSpecified;

	public ReturnedRateType ActualRateType;

	[XmlIgnore]
	public bool ActualRateTypeSpecified;

	[XmlElement("RatedShipmentDetails")]
	public RatedShipmentDetail[] RatedShipmentDetails;
}

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[GeneratedCode("System.Xml", "4.6.1099.0")]
public class CommitDetail
{
	public string CommodityName;

	public string ServiceType;

	public ServiceDescription ServiceDescription;

	[XmlElement("AppliedOptions")]
	public ServiceOptionType[] AppliedOptions;

	public ServiceSubOptionDetail AppliedSubOptions;

	public SignatureOptionDetail DerivedShipmentSignatureOption;

	[XmlElement("DerivedPackageSignatureOptions")]
	public SignatureOptionDetail[] DerivedPackageSignatureOptions;

	public CleansedAddressAndLocationDetail DerivedOriginDetail;

	public CleansedAddressAndLocationDetail DerivedDestinationDetail;

	public DateTime CommitTimestamp;

	[XmlIgnore]
	public bool CommitTimestampSpecified;

	public DayOfWeekType DayOfWeek;

	[XmlIgnore]
	public bool DayOfWeekSpecified;

	public TransitTimeType TransitTime;

	[XmlIgnore]
	public bool TransitTimeSpecified;

	public TransitTimeType MaximumTransitTime;

	[XmlIgnore]
	public bool MaximumTransitTimeSpecified;

	public string DestinationServiceArea;

	public Address BrokerAddress;

	public string BrokerLocationId;

	public DateTime BrokerCommitTimestamp;

	[XmlIgnore]
	public bool BrokerCommitTimestampSpecified;

	public DayOfWeekType BrokerCommitDayOfWeek;

	[XmlIgnore]
	public bool BrokerCommitDayOfWeekSpecified;

	[XmlElement(DataType = "nonNegativeInteger")]
	public string BrokerToDestinationDays;

	[XmlElement(DataType = "date")]
	public DateTime ProofOfDeliveryDate;

	[XmlIgnore]
	public bool ProofOfDeliveryDateSpecified;

	public DayOfWeekType ProofOfDeliveryDayOfWeek;

	[XmlIgnore]
	public bool ProofOfDeliveryDayOfWeekSpecified;

	[XmlElement("CommitMessages")]
	public Notification[] CommitMessages;

	[XmlElement("DeliveryMessages")]
	public string[] DeliveryMessages;

	[XmlElement("DelayDetails")]
	public DelayDetail[] DelayDetails;

	public InternationalDocumentContentType DocumentContent;

	[XmlIgnore]
	public bool DocumentContentSpecified;

	[XmlElement("RequiredDocuments")]
	public RequiredShippingDocumentType[] RequiredDocuments;

	public FreightCommitDetail FreightCommitDetail;
}

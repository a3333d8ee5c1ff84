using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[DebuggerStepThrough]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[DesignerCategory("code")]
public class CodDetail
{
	public Money CodCollectionAmount;

	public CodAddTransportationChargesDetail AddTransportationChargesDetail;

	public CodCollectionType CollectionType;

	[XmlIgnore]
	public bool CollectionTypeSpecified;

	public Party CodRecipient;

	public ContactAndAddress FinancialInstitutionContactAndAddress;

	public string RemitToName;

	public CodReturnReferenceIndicatorType ReferenceIndicator;

	[XmlIgnore]
	public bool ReferenceIndicatorSpecified;

	public TrackingId ReturnTrackingId;
}

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[DesignerCategory("code")]
[DebuggerStepThrough]
public class FreightCommitDetail
{
	public FreightServiceCenterDetail OriginDetail;

	public FreightServiceCenterDetail DestinationDetail;

	public Distance TotalDistance;
}

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[DesignerCategory("code")]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
[DebuggerStepThrough]
public class CleansedAddressAndLocationDetail
{
	public string CountryCode;

	public string StateOrProvinceCode;

	public string PostalCode;

	public string ServiceArea;

	public string LocationId;

	public int LocationNumber;

	[XmlIgnore]
	public bool LocationNumberSpecified;

	public string AirportId;
}

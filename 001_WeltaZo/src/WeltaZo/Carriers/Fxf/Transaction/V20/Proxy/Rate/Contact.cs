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
public class Contact
{
	public string ContactId;

	public string PersonName;

	public string Title;

	public string CompanyName;

	public string PhoneNumber;

	public string PhoneExtension;

	public string TollFreePhoneNumber;

	public string PagerNumber;

	public string FaxNumber;

	public string EMailAddress;
}

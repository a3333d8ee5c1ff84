using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;

[Serializable]
[GeneratedCode("System.Xml", "4.6.1099.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
public class TransactionDetail
{
	public string CustomerTransactionId;

	public Localization Localization;
}

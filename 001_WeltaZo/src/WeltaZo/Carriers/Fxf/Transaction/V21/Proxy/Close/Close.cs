using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close
{
	[GeneratedCode("System.Xml", "4.7.3221.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://fedex.com/ws/close/v5")]
	[Serializable]
	public class CloseWithDocumentsReply
	{
		public NotificationSeverityType HighestSeverity;

		[XmlElement("Notifications")]
		public Notification[] Notifications;

		public TransactionDetail TransactionDetail;

		public VersionId Version;

		[XmlElement("Documents")]
		public CloseDocument[] Documents;
	}

	[GeneratedCode("System.Xml", "4.7.3221.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://fedex.com/ws/close/v5")]
	[Serializable]
	public class CloseSmartPostDetail
	{
		public string HubId;
		public string CustomerId;
		public string CustomerManifestId;
		public string DestinationCountryCode;
		public CarrierCodeType PickupCarrier;

		[XmlIgnore]
		public bool PickupCarrierSpecified;
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(IsWrapped=false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class closeWithDocumentsRequest1
	{
		[MessageBodyMember(Namespace="http://fedex.com/ws/close/v5", Order=0)]
		public CloseWithDocumentsRequest CloseWithDocumentsRequest;

		public closeWithDocumentsRequest1()
		{
		}
		public closeWithDocumentsRequest1(CloseWithDocumentsRequest CloseWithDocumentsRequest)
		{
			this.CloseWithDocumentsRequest = CloseWithDocumentsRequest;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(IsWrapped=false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class closeWithDocumentsResponse
	{
		[MessageBodyMember(Namespace="http://fedex.com/ws/close/v5", Order=0)]
		public CloseWithDocumentsReply CloseWithDocumentsReply;

		public closeWithDocumentsResponse()
		{
		}
		public closeWithDocumentsResponse(CloseWithDocumentsReply CloseWithDocumentsReply)
		{
			this.CloseWithDocumentsReply = CloseWithDocumentsReply;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(IsWrapped=false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class smartPostCloseRequest1
	{
		[MessageBodyMember(Namespace="http://fedex.com/ws/close/v5", Order=0)]
		public SmartPostCloseRequest SmartPostCloseRequest;

		public smartPostCloseRequest1()
		{
		}
		public smartPostCloseRequest1(SmartPostCloseRequest SmartPostCloseRequest)
		{
			this.SmartPostCloseRequest = SmartPostCloseRequest;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(IsWrapped=false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class groundCloseRequest1
	{
		[MessageBodyMember(Namespace="http://fedex.com/ws/close/v5", Order=0)]
		public GroundCloseRequest GroundCloseRequest;

		public groundCloseRequest1()
		{
		}
		public groundCloseRequest1(GroundCloseRequest GroundCloseRequest)
		{
			this.GroundCloseRequest = GroundCloseRequest;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(IsWrapped=false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class groundCloseResponse
	{
		[MessageBodyMember(Namespace="http://fedex.com/ws/close/v5", Order=0)]
		public GroundCloseReply GroundCloseReply;

		public groundCloseResponse()
		{
		}
		public groundCloseResponse(GroundCloseReply GroundCloseReply)
		{
			this.GroundCloseReply = GroundCloseReply;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(IsWrapped=false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class reprintGroundCloseDocumentsRequest1
	{
		[MessageBodyMember(Namespace="http://fedex.com/ws/close/v5", Order=0)]
		public ReprintGroundCloseDocumentsRequest ReprintGroundCloseDocumentsRequest;

		public reprintGroundCloseDocumentsRequest1()
		{
		}
		public reprintGroundCloseDocumentsRequest1(ReprintGroundCloseDocumentsRequest ReprintGroundCloseDocumentsRequest)
		{
			this.ReprintGroundCloseDocumentsRequest = ReprintGroundCloseDocumentsRequest;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(IsWrapped=false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class groundCloseReportsReprintRequest1
	{
		[MessageBodyMember(Namespace="http://fedex.com/ws/close/v5", Order=0)]
		public GroundCloseReportsReprintRequest GroundCloseReportsReprintRequest;

		public groundCloseReportsReprintRequest1()
		{
		}
		public groundCloseReportsReprintRequest1(GroundCloseReportsReprintRequest GroundCloseReportsReprintRequest)
		{
			this.GroundCloseReportsReprintRequest = GroundCloseReportsReprintRequest;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(IsWrapped=false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class groundCloseReportsReprintResponse
	{
		[MessageBodyMember(Namespace="http://fedex.com/ws/close/v5", Order=0)]
		public GroundCloseReportsReprintReply GroundCloseReportsReprintReply;

		public groundCloseReportsReprintResponse()
		{
		}
		public groundCloseReportsReprintResponse(GroundCloseReportsReprintReply GroundCloseReportsReprintReply)
		{
			this.GroundCloseReportsReprintReply = GroundCloseReportsReprintReply;
		}
	}
}

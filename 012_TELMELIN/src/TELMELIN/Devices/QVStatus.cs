using System.CodeDom.Compiler;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace TELMELIN.Devices
{

	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://renriren.com/WebServices/QubeVu")]
	[XmlRoot(Namespace = "http://renriren.com/WebServices/QubeVu", IsNullable = true)]
	public class QVStatus : QVServiceResponse
	{
		private string dateTimeField;

		private CapturedData capturedDataField;

		private string crcField;

		private string captureIdField;

		private string statusField;

		private string extendedStatusField;

		private int outOfBoundsField;

		public string DateTime
		{
			get
			{
				return dateTimeField;
			}
			set
			{
				dateTimeField = value;
			}
		}

		public CapturedData CapturedData
		{
			get
			{
				return capturedDataField;
			}
			set
			{
				capturedDataField = value;
			}
		}

		public string Crc
		{
			get
			{
				return crcField;
			}
			set
			{
				crcField = value;
			}
		}

		[XmlAttribute]
		public string CaptureId
		{
			get
			{
				return captureIdField;
			}
			set
			{
				captureIdField = value;
			}
		}

		[XmlAttribute]
		public string Status
		{
			get
			{
				return statusField;
			}
			set
			{
				statusField = value;
			}
		}

		[XmlAttribute]
		public string ExtendedStatus
		{
			get
			{
				return extendedStatusField;
			}
			set
			{
				extendedStatusField = value;
			}
		}

		[XmlAttribute]
		public int OutOfBounds
		{
			get
			{
				return outOfBoundsField;
			}
			set
			{
				outOfBoundsField = value;
			}
		}
	}
}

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
	public class CaptureDefinitionDetail
	{
		private int timeoutMsecsField;

		private bool timeoutMsecsFieldSpecified;

		private LowResCamCapture[] lowResImagesField;

		private HighResCamCapture[] highResImagesField;

		private ItemTypeEnum noDimItemsField;

		private string nameField;

		public int TimeoutMsecs
		{
			get
			{
				return timeoutMsecsField;
			}
			set
			{
				timeoutMsecsField = value;
			}
		}

		[XmlIgnore]
		public bool TimeoutMsecsSpecified
		{
			get
			{
				return timeoutMsecsFieldSpecified;
			}
			set
			{
				timeoutMsecsFieldSpecified = value;
			}
		}

		public LowResCamCapture[] LowResImages
		{
			get
			{
				return lowResImagesField;
			}
			set
			{
				lowResImagesField = value;
			}
		}

		public HighResCamCapture[] HighResImages
		{
			get
			{
				return highResImagesField;
			}
			set
			{
				highResImagesField = value;
			}
		}

		public ItemTypeEnum NoDimItems
		{
			get
			{
				return noDimItemsField;
			}
			set
			{
				noDimItemsField = value;
			}
		}

		[XmlAttribute]
		public string Name
		{
			get
			{
				return nameField;
			}
			set
			{
				nameField = value;
			}
		}
	}
}
